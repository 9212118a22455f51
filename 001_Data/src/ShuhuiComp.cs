/*
 * Runs the resource redemption dialog. displayView starts the deadline countdown, computes the
 * required total limitNum and rebuilds four ShuhuiResComp sliders, filling exchangeDateList and
 * shuhuiResList in the same order. refreshView sums the sliders and copies each amount into the
 * matching ExchangeData. It also tells every other slider how much the rest already use, so no
 * slider can push the total past limitNum. The OK button is ungreyed once the total reaches
 * limitNum. Confirming sends the exchange list through reqShuhui, and onShuhuiSuc closes the
 * dialog and stops its timer.
 */
using UnityEngine;
using System.Collections.Generic;
using Message;
using UnityEngine.UI;
using UnityEngine.Events;

public class ShuhuiComp : ComponentEx {

    public Button ui_FrameClose;

    public Text ui_titleText;

    public Button ui_okButton;

    public Text ui_TimeText;

    public Button ui_closeButton;

    public Text ui_contentText;

    public Button ui_ShuhuiTipBtn;

    public Transform ui_SliderCellPanel;

    public Transform ui_ResListPanel;

    public Transform ui_ConfirmShuhuiPanel;

    ConfirmShuhuiComp confirmShuhuiComp;

    GameObject curGo;

    int curNum;

    int limitNum;

    List<ShuhuiResComp> shuhuiResList;

    public List<ExchangeData> exchangeDateList;

    /// <summary>
    /// Id of the deadline countdown timer; stopped by onClose and again before each displayView
    /// starts a new one.
    /// </summary>
    long shuhuiTimeId;

    /// <summary>
    /// Seconds left until the redemption deadline, decremented by displayTime.
    /// </summary>
    long remainTime;




    public void DoStart(GameObject go) {
        AutoSetGoProperty(this, go);

        curGo = go;

        ui_FrameClose.onClick.RemoveAllListeners();
        ui_FrameClose.onClick.AddListener(onClose);

        ui_closeButton.onClick.RemoveAllListeners();
        ui_closeButton.onClick.AddListener(onClose);

        ui_ShuhuiTipBtn.onClick.RemoveAllListeners();
        ui_ShuhuiTipBtn.onClick.AddListener(onTip);

        ui_okButton.onClick.RemoveAllListeners();
        ui_okButton.onClick.AddListener(onShuhui);

        ui_okButton.transform.FindChild("Text").GetComponent<Text>().text = BeanFactory.getLanguageContent(10332);

        ui_titleText.text = BeanFactory.getLanguageContent(10331);


        shuhuiResList = new List<ShuhuiResComp>();

        exchangeDateList = new List<ExchangeData>();

        // Built once here; its cost cells are rebuilt on every confirmation.
        confirmShuhuiComp = new ConfirmShuhuiComp();
        confirmShuhuiComp.DoStart(ui_ConfirmShuhuiPanel.gameObject);

        //默认灰
        ToolsExEVDATO.ImageGreyToggle(ui_okButton.gameObject.GetComponent<Image>(), true);
    }


    void onClose() {
        SingletonBase<TimeInfoMgr>.Singleton.StopTimer(shuhuiTimeId);
        curGo.SetActive(false);
    }

    void onShuhui() {
        // Opens the confirmation only when the chosen total reaches limitNum; otherwise only a
        // notice is shown.
        if(curNum >= limitNum) {
            confirmShuhuiComp.displayView(shuhuiResList);
            SingletonEx<CommonCtr>.Singleton.showThirdView(ui_ConfirmShuhuiPanel, BeanFactory.getLanguageContent(10066)).setType(PopupBtnType.DoubleBtn).setOk(null, onConfirm);
        }
        else {
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(19801095), 2, true);
        }
    }

    void onConfirm() {
        SingletonEx<ReqCtr>.Singleton.reqShuhui(EnumShuhuiType.resource, exchangeDateList);
    }

    void onTip() {
        SingletonEx<CommonCtr>.Singleton.showTextTipWithNOBtn(19815009, 19815030);
    }


    public void onShuhuiSuc() {
        onClose();
    }

    public void displayView() {
        curGo.SetActive(true);

        // Stops any earlier countdown, so reopening the dialog does not run two timers.
        SingletonBase<TimeInfoMgr>.Singleton.StopTimer(shuhuiTimeId);
        if (SingletonEx<DataMgr>.Singleton.user.redeemDeadline - TimeUtils.currentMilliseconds(false) > 0) {
            // Converts milliseconds to whole seconds; for example, 90061000 ms gives 90061 s.
            remainTime = (SingletonEx<DataMgr>.Singleton.user.redeemDeadline - TimeUtils.currentMilliseconds(false)) / 1000;

            shuhuiTimeId = SingletonBase<TimeInfoMgr>.Singleton.AddTimer(1f, displayTime, -1, string.Empty);
        }
        else {
            ui_TimeText.text = BeanFactory.getLanguageContent(10337) + "<color=white>00:00:00</color>";
        }

        // DestroyImmediate removes the child at once, so the i-- keeps deleting index 0 until the
        // panel is empty.
        for (int i = 0; i < ui_ResListPanel.childCount; i++) {
            GameObject.DestroyImmediate(ui_ResListPanel.GetChild(i).gameObject);
            i--;
        }
        curNum = 0;
        // Config entry 90 is read in parts per 10000: a warehouse of 100000 and a value of 2000
        // give limitNum 20000.
        limitNum = (int)(SingletonEx<DataMgr>.Singleton.user.warehouse * (BeanFactory.getAnythingBean(90).value / 10000f));

        exchangeDateList.Clear();
        shuhuiResList.Clear();

        // Index i fixes the resource (0 steel, 1 crystal, 2 H, 3 water), and the same index links
        // each slider to its ExchangeData.
        for (int i = 0; i < 4; i++) {
            GameObject cell = GameObject.Instantiate(ui_SliderCellPanel.gameObject);
            cell.transform.SetParent(ui_ResListPanel);
            cell.transform.localPosition = Vector3.zero;
            cell.transform.localScale = Vector3.one;
            cell.SetActive(true);

            ShuhuiResComp resComp = new ShuhuiResComp();


            ExchangeData data = new ExchangeData();
            data.num = 0;


            if(i == 0) {
                resComp.DoStart(cell, EnumResourceType.steel, curNum, limitNum);
                data.type = EnumResourceType.steel;
            }
            else if (i == 1) {
                resComp.DoStart(cell, EnumResourceType.crystal, curNum, limitNum);
                data.type = EnumResourceType.crystal;
            }
            else if (i == 2) {
                resComp.DoStart(cell, EnumResourceType.H, curNum, limitNum);
                data.type = EnumResourceType.H;
            }
            else if (i == 3) {
                resComp.DoStart(cell, EnumResourceType.water, curNum, limitNum);
                data.type = EnumResourceType.water;
            }

            exchangeDateList.Add(data);
            shuhuiResList.Add(resComp);
        }

        ui_contentText.text = BeanFactory.getLanguageContent(10333) + "  <color=white>" + curNum + "</color>/" + limitNum;

    }

    public void refreshView(EnumResourceType type) {

        int curNumTemp = 0;
        // Both lists were built in lockstep, so index i pairs each slider with the request entry
        // it fills.
        for (int i = 0; i < shuhuiResList.Count; i++) {
            exchangeDateList[i].num = shuhuiResList[i].curResNum;
            curNumTemp += shuhuiResList[i].curResNum;
        }
        curNum = curNumTemp;

        for (int i = 0; i < shuhuiResList.Count; i++) {
            // The slider of the given type is skipped. Each other slider gets curNum minus its own
            // amount. Example: with steel at 300 and crystal changed to 200, curNum is 500, steel
            // gets 200, and H and water get 500.
            if(shuhuiResList[i].curType != type) {
                shuhuiResList[i].refreshResTo(curNum - shuhuiResList[i].curResNum);
            }
        }

        if (curNum >= limitNum) {

            //多资源需要改变提交按钮点亮
            ToolsExEVDATO.ImageGreyToggle(ui_okButton.gameObject.GetComponent<Image>(), false);
        }
        else {
            ToolsExEVDATO.ImageGreyToggle(ui_okButton.gameObject.GetComponent<Image>(), true);
        }

        ui_contentText.text = BeanFactory.getLanguageContent(10333) + "  <color=white>" + curNum + "</color>/" + limitNum;

    }

    void displayTime() {
        // The value is decremented before the check, so the first tick shows one second less than
        // displayView computed.
        remainTime--;
        if (ui_TimeText == null) {
            SingletonBase<TimeInfoMgr>.Singleton.StopTimer(shuhuiTimeId);
            return;
        }
        if (remainTime > 0) {
            ui_TimeText.text = BeanFactory.getLanguageContent(10335) + ": <color=white>" + ToolsEx.CoverttoCountdownWithDay((int)remainTime)+ "</color>";
        }
        else {
            ui_TimeText.text = BeanFactory.getLanguageContent(10337) + "<color=white>00:00:00</color>";
            SingletonBase<TimeInfoMgr>.Singleton.StopTimer(shuhuiTimeId);
        }
    }
}
