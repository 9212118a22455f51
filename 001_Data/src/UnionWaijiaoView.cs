/*
 * Runs the union diplomacy screen. On load it binds the widgets, sets the texts, wires the help
 * and search buttons, and caps the search input length from config entry 184. It starts with the
 * list hidden and the "no diplomacy" tip shown. displayWaijiaoList rebuilds the rows from
 * UnionWaijiaoCtr's model each time it runs. A search sends the typed name to the controller, and
 * resUnionIdWithName handles the returned id. Back resets the model, pops the view and then runs
 * CloseCallback.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Data.Beans;

/// <summary>
/// 联盟外交
/// </summary>

public class UnionWaijiaoView : UIView {
    /// <summary>
    /// 联盟外交
    /// </summary>
	public Transform ui_UnionWaijiaoView;
    /// <summary>
    /// 背景
    /// </summary>
    public Transform ui_ImageBg;
    /// <summary>
    /// title
    /// </summary>
    public Text ui_TitleText;
    /// <summary>
    /// 返回
    /// </summary>
    public Button ui_BackButton;
    /// <summary>
    /// Help Btn
    /// </summary>
    public Button ui_HelpBtn;
    /// <summary>
    /// 当前没有联盟外交
    /// </summary>
    public Text ui_NOWaijiaoTipText;
    /// <summary>
    /// 搜索框
    /// </summary>
    public InputField ui_InputFieldSearch;
    /// <summary>
    /// 搜索
    /// </summary>
    public Button ui_SearchBtn;
    /// <summary>
    /// 搜索
    /// </summary>
    public Text ui_SearchBtnTxt;
    /// <summary>
    /// List Panel
    /// </summary>
    public Transform ui_ListPanel;
    /// <summary>
    /// 联盟等级
    /// </summary>
    public Text ui_titleTxt1;
    /// <summary>
    /// 联盟名称
    /// </summary>
    public Text ui_titleTxt2;
    /// <summary>
    /// 联盟盟主
    /// </summary>
    public Text ui_titleTxt3;
    /// <summary>
    /// 联盟成员
    /// </summary>
    public Text ui_titleTxt4;
    /// <summary>
    /// 外交
    /// </summary>
    public Text ui_titleTxt5;
    /// <summary>
    /// 操作
    /// </summary>
    public Text ui_titleTxt6;
    /// <summary>
    /// 自定义cell 联盟外交
    /// </summary>
    public Transform ui_WaijiaoCell;
    /// <summary>
    /// 联盟外交列表内容
    /// </summary>
    public Transform ui_WaijiaoListContent;

    /// <summary>
    /// Reset to null on every load, so a value set before OnLoadCompleted is discarded. It is read
    /// only when the pop completes.
    /// </summary>
    public UnityAction CloseCallback;

    public override void OnLoadCompleted() {
        base.OnLoadCompleted();
        AutoSetGoProperty(this);
        SingletonEx<UnionWaijiaoCtr>.Singleton.view = this;
        RootObject.SetActive(true);
        ui_UnionWaijiaoView.gameObject.getComponent<Canvas>().worldCamera = SingletonEx<CommonCtr>.Singleton.view.ui_Camera_MainUI;
        ZUIFixScreen.init(ui_ImageBg);
        // 标题
        ui_TitleText.text = BeanFactory.getLanguageContent(20118);
        // back
        ui_BackButton.onClick.AddListener(Back);
        // Shows a text tip with no buttons, using the two language ids passed to
        // showTextTipWithNOBtn.
        ui_HelpBtn.onClick.AddListener(onhelp);
        CloseCallback = null;
        // 当前没有联盟外交
        ui_NOWaijiaoTipText.text = BeanFactory.getLanguageContent(20119);
        // 搜索
        ui_SearchBtnTxt.text = BeanFactory.getLanguageContent(20120);
        ui_SearchBtn.onClick.AddListener(onSerachUnion);
        // 联盟等级
        ui_titleTxt1.text = BeanFactory.getLanguageContent(20045);
        // 联盟名称
        ui_titleTxt2.text = BeanFactory.getLanguageContent(20046);
        // 联盟盟主
        ui_titleTxt3.text = BeanFactory.getLanguageContent(20047);
        // 联盟成员
        ui_titleTxt4.text = BeanFactory.getLanguageContent(20048);
        // 外交
        ui_titleTxt5.text = BeanFactory.getLanguageContent(10053);
        // 操作
        ui_titleTxt6.text = BeanFactory.getLanguageContent(20121);
        // 请输入要修改的名字，不支持数字、汉字和字母以外的字符
        ui_InputFieldSearch.placeholder.GetComponent<Text>().text = BeanFactory.getLanguageContent(20304);
        //输入限制
        InputfieldComp ctr = new InputfieldComp();
        ctr.DoStart(ui_InputFieldSearch.gameObject);
        // The maximum input length comes from config entry 184, cast from its value to int.
        ctr.limitLength = (int)BeanFactory.getAnythingBean(184).value;

        // The list stays hidden until displayWaijiaoList finds entries.
        ui_ListPanel.gameObject.SetActive(false);
        ui_NOWaijiaoTipText.gameObject.SetActive(true);
        ui_WaijiaoCell.gameObject.SetActive(false);
        openWithAni();
    }
    

    public void displayWaijiaoList() {
        // DestroyImmediate removes the child at once, so stepping the index back keeps removing
        // child 0 until none remain.
        for (int i = 0; i < ui_WaijiaoListContent.childCount; i++) {
            GameObject.DestroyImmediate(ui_WaijiaoListContent.GetChild(i).gameObject);
            i--;
        }
        // An empty or missing list leaves no rows and shows the tip text instead.
        if (SingletonEx<UnionWaijiaoCtr>.Singleton.Model.infoList == null || SingletonEx<UnionWaijiaoCtr>.Singleton.Model.infoList.Count == 0) {
            ui_ListPanel.gameObject.SetActive(false);
            ui_NOWaijiaoTipText.gameObject.SetActive(true);
            Debug.LogError("没有外交列表数据");
            return;
        }else {
            ui_ListPanel.gameObject.SetActive(true);
            ui_NOWaijiaoTipText.gameObject.SetActive(false);
        }

        // Rows are not kept in any collection, so the only way to refresh them is another full
        // rebuild.
        foreach (var item in SingletonEx<UnionWaijiaoCtr>.Singleton.Model.infoList) {//显示为GameObject格式
            var floor = GameObject.Instantiate(ui_WaijiaoCell.gameObject) as GameObject;
            floor.SetActive(true);
            floor.transform.SetParent(ui_WaijiaoListContent);
            floor.transform.localScale = Vector3.one;
            floor.transform.localPosition = Vector3.zero;
            WaijiaoCellComponet comp = new WaijiaoCellComponet();
            comp.DoStart(floor, item);
        }
    }
    public void onhelp() {
        SingletonEx<CommonCtr>.Singleton.showTextTipWithNOBtn(19815009, 19815006);
    }
    private void openWithAni() {
        ToolsEx.showViewWithAni(ui_UnionWaijiaoView.gameObject);
    }
    public override void Back() {
        base.Back();
        // A fresh model clears the cached diplomacy data before the view is popped.
        SingletonEx<UnionWaijiaoCtr>.Singleton.Model = new UnionWaijiaoModel();
        // CloseCallback is read when the pop completes, so the value it holds at that moment is
        // the one that runs.
        SingletonTemplate<UIMgr>.Singleton.PopView(true, () => {
            if (CloseCallback != null) {
                CloseCallback();
            }
        });
    }
    private void onSerachUnion() {
        // Only empty text is ignored. Text made of spaces is still sent.
        if (string.IsNullOrEmpty(ui_InputFieldSearch.text)) {
            return;
        }
        SingletonEx<UnionWaijiaoCtr>.Singleton.reqUnionWithName(ui_InputFieldSearch.text);
    }

    public void resUnionIdWithName(long unionId) {
        // A zero or negative id means no union was found, and a notice shows for 2 seconds.
        if (unionId <= 0) {
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(20023, 2f, true);
            return;
        }
        // Searching for the player's own union shows a different notice and opens nothing.
        if (unionId == SingletonEx<DataMgr>.Singleton.user.myUnion.unionId) {
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(20024, 2f, true);
            return;
        }
        SingletonEx<UnionWaijiaoCtr>.Singleton.openOtherUnionmain(unionId);
    }
}
