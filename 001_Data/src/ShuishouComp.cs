/*
 * Drives a tax-collection panel. DoStart binds the UI and calls displayView, which checks whether
 * the main city's building 602 is at level 1 or higher. If it is, displayView rebuilds six
 * ShuishouCellComp rows from DataMgr's taxViewInfo and works out whether the next collection is
 * free, costs tokens, or is finished. It does this from the list count and a two-hour window since
 * LastTaxTime. Two TimeInfoMgr timers, held in timeId and flashTimeId, drive a one-second
 * countdown and a repeating flash. refreshView re-runs the same pass, and DestoryComp stops both
 * timers.
 */
using Message;
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ShuishouComp : ComponentEx
{
    /// <summary>
    /// 左侧面板
    /// </summary>
    public Transform ui_ShuishouLeftPanel;

    /// <summary>
    /// 解除锁定征收
    /// </summary>
    public Text ui_LockTaxText;

    /// <summary>
    /// 征收 按钮
    /// </summary>
    public Button ui_ZhengshouButton;

    /// <summary>
    /// Must carry a CanvasGroup. displayZhengshouBtn resets its alpha and zhengshouFlash fades it.
    /// </summary>
    public Transform ui_Canzhengshou;

    /// <summary>
    /// 征收text
    /// </summary>
    public Text ui_ZhengshouText;

    /// <summary>
    /// 立即征收
    /// </summary>
    public Image ui_LijiZhengshou;

    /// <summary>
    /// token
    /// </summary>
    public Text ui_LijiText;

    /// <summary>
    /// 立即征收
    /// </summary>
    public Text ui_LijiCostText;


    /// <summary>
    /// 征收状态
    /// </summary>
    public Text ui_ZhengshouStatusText;

    /// <summary>
    /// 图片
    /// </summary>
    public Transform ui_TipImage;

    /// <summary>
    /// 倒计时时间
    /// </summary>
    public Text ui_TimeText;

    /// <summary>
    /// 征收条目
    /// </summary>
    public Transform ui_ShuishouCell;

    /// <summary>
    /// Each displayView pass clones ui_ShuishouCell into ui_ShuishouListContent after emptying that
    /// content.
    /// </summary>
    public Transform ui_ShuishouListView;
    public Transform ui_ShuishouListContent;

    /// <summary>
    /// 建造征收建筑
    /// </summary>
    public Text ui_AddCityBuildingText;

    /// <summary>
    /// 加成数值
    /// </summary>
    public Text ui_CityAddNumText;

    /// <summary>
    /// 要塞加成
    /// </summary>
    public Text ui_AddYaosaiBuildingText;

    /// <summary>
    /// 要塞加成数值
    /// </summary>
    public Text ui_YaosaiAddNumText;

    /// <summary>
    /// 提示
    /// </summary>
    public Text ui_ShuishouTipText;

    /// <summary>
    /// 计时id
    /// </summary>
    private long timeId;

    /// <summary>
    /// 时间
    /// </summary>
    private long remainTime;

    /// <summary>
    /// Set by displayView. When true, onZhengshou sends the request without checking the token
    /// balance.
    /// </summary>
    private bool isFree;

    private long flashTimeId;


    /// <summary>
    /// Must run before any other member, because AutoSetGoProperty fills the ui_ fields from go.
    /// </summary>
    public void DoStart(GameObject go)
    {
        AutoSetGoProperty(this, go);

        ui_LockTaxText.text          = BeanFactory.getLanguageContent(19801188);
        ui_AddCityBuildingText.text  = BeanFactory.getLanguageContent(10194);
        ui_AddYaosaiBuildingText.text= BeanFactory.getLanguageContent(10195);
        ui_ShuishouTipText.text      = BeanFactory.getLanguageContent(10202);
        ui_ZhengshouText.text        = BeanFactory.getLanguageContent(10193);

        // Removing the listener first stops repeated DoStart calls from stacking handlers, which
        // would send several requests per click.
        ui_ZhengshouButton.onClick.RemoveListener(onZhengshou);
        ui_ZhengshouButton.onClick.AddListener(onZhengshou);

        displayView();
    }
    

    public void DestoryComp()
    {
        SingletonBase<TimeInfoMgr>.Singleton.StopTimer(timeId);
        SingletonBase<TimeInfoMgr>.Singleton.StopTimer(flashTimeId);
    }

    /// <summary>
    /// A paid request is only sent when the user's token is at least the value of bean 116, the
    /// same cost shown in ui_LijiText. Otherwise a two-second notice is shown.
    /// </summary>
    void onZhengshou()
    {
        if(isFree)
        {
            SingletonEx<InteriorCtr>.Singleton.reqTax();
        }else if(SingletonEx<DataMgr>.Singleton.user.token >= BeanFactory.getAnythingBean(116).value)
        {
            SingletonEx<InteriorCtr>.Singleton.reqTax();
        }else
        {
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(10229), 2f, true);
        }
    }

    void displayView()
    {
        // 征税建筑是否已经解除封印 
        Message.City curCity = SingletonEx<DataMgr>.Singleton.getMainCity();
        bool isBuildLv = SingletonEx<DataMgr>.Singleton.getBuildLev(curCity.uId, 602) >= 1;
        // 显示征收list
        ui_LockTaxText.gameObject.SetActive(!isBuildLv);
        ui_ShuishouListView.gameObject.SetActive(isBuildLv);
        ui_ShuishouLeftPanel.gameObject.SetActive(isBuildLv);
        // The countdown is stopped before the locked early return, so a timer from an earlier pass
        // cannot keep running while the panel is locked.
        SingletonBase<TimeInfoMgr>.Singleton.StopTimer(timeId);
        if(!isBuildLv)
        {
            return;
        }
        // 显示征税list
        Message.TaxViewInfo taxViewInfo = SingletonEx<DataMgr>.Singleton.taxViewInfo;
        //clear
        for (int i = 0; i < ui_ShuishouListContent.childCount; ++i)
        {
            // DestroyImmediate removes the child at once, so childCount shrinks. The --i keeps the
            // loop on index 0. For example, with 3 children each pass destroys child 0 until none
            // remain.
            GameObject.DestroyImmediate(ui_ShuishouListContent.GetChild(i).gameObject);
            --i;
        }
        // Always six rows. Slots past the end of taxInfoList get a null TaxInfo. For example, with
        // 2 entries, indices 0 and 1 receive data.
        for (int index=0; index< 6; index++)
        {
            GameObject go = GameObject.Instantiate<GameObject>(ui_ShuishouCell.gameObject);
            go.transform.SetParent(ui_ShuishouListContent);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            ShuishouCellComp comp = new ShuishouCellComp();
            if(taxViewInfo.taxInfoList.Count >= (index+1))
            {
                comp.DoStart(go, index, taxViewInfo.taxInfoList[index]);
            }else
            {
                comp.DoStart(go, index, null);
            }
            go.SetActive(true);
        }

        ui_CityAddNumText.text = "+" + taxViewInfo.curTaxCityNum;
        ui_YaosaiAddNumText.text = "+" + taxViewInfo.curTaxNPCNum;


        // 征收逻辑
        bool isTaxFinish = false;
        isFree = false;
        bool isShowTime = false;
        // Count 0 is free. Counts 1–2 are free once 7,200,000 ms (two hours) have passed since
        // LastTaxTime; otherwise they show a countdown and a token cost. Counts 3–5 always cost
        // tokens. A count of 6 or more marks collection as finished and hides the button.
        if (taxViewInfo.taxInfoList.Count <= 0)
        {
            isFree = true; 
        }else if (taxViewInfo.taxInfoList.Count > 0 && taxViewInfo.taxInfoList.Count < 3)
        {
            // Despite its name, leftTime holds the milliseconds elapsed since LastTaxTime, not the
            // time remaining.
            long leftTime = TimeUtils.currentMilliseconds(false) - taxViewInfo.LastTaxTime ;
            if (leftTime >= 7200000L)
            {
                isFree = true; 
            }else
            {
                isShowTime = true;
                ui_ZhengshouStatusText.text = BeanFactory.getLanguageContent(20266);
                if (SingletonEx<DataMgr>.Singleton.user.token >= BeanFactory.getAnythingBean(116).value)
                {
                    ui_LijiText.text = BeanFactory.getAnythingBean(116).value + "";
                    ui_LijiCostText.text = BeanFactory.getLanguageContent(30111);
                }
                else
                {
                    // Red text marks a token balance below the cost. onZhengshou blocks the
                    // request in that case.
                    ui_LijiText.text = "<color=#FF0707>" + BeanFactory.getAnythingBean(116).value + "</color>";
                    ui_LijiCostText.text = "<color=#FF0707>" + BeanFactory.getLanguageContent(30111) + "</color>";
                }
                // Gives the seconds remaining in the two-hour window. For example, 1,800,000 ms
                // elapsed gives (7,200,000 − 1,800,000) / 1000 = 5400.
                remainTime = (7200000L - TimeUtils.currentMilliseconds(false) + taxViewInfo.LastTaxTime) / 1000;
                SingletonBase<TimeInfoMgr>.Singleton.StopTimer(timeId);
                ui_TimeText.text = ToolsEx.ConverttoData((int)remainTime);
                // Ticks every second, up to remainTime times. updateTime counts the field down.
                timeId = SingletonBase<TimeInfoMgr>.Singleton.AddTimer(1f, updateTime,(int)remainTime,string.Empty);
            }
        }else if(taxViewInfo.taxInfoList.Count >= 3 && taxViewInfo.taxInfoList.Count < 6)
        {
            // The format argument is the number of collections left. For example, a count of 4
            // gives 6 − 4 = 2.
            ui_ZhengshouStatusText.text = string.Format(BeanFactory.getLanguageContent(10204), 6 - taxViewInfo.taxInfoList.Count);
            if (SingletonEx<DataMgr>.Singleton.user.token >= BeanFactory.getAnythingBean(116).value)
            {
                ui_LijiText.text = BeanFactory.getAnythingBean(116).value + "  ";
                ui_LijiCostText.text = BeanFactory.getLanguageContent(10205);
            }
            else
            {
                ui_LijiText.text = "<color=#FF0707>" + BeanFactory.getAnythingBean(116).value + "</color>";
                ui_LijiCostText.text = "<color=#FF0707>" + BeanFactory.getLanguageContent(10205) + "</color>";
            }
        }else
        {
            ui_ZhengshouStatusText.text = "<color=#FF0707>" + BeanFactory.getLanguageContent(10203) + "</color>";
            isTaxFinish = true;
        }
        // A free collection shows only the plain collect text. Otherwise the cost, status, and tip
        // icon appear.
        ui_LijiZhengshou.gameObject.SetActive(!isFree);
        ui_ZhengshouText.gameObject.SetActive(isFree);
        ui_TipImage.gameObject.SetActive(!isFree);
        ui_ZhengshouStatusText.gameObject.SetActive(!isFree);

        displayZhengshouBtn();

        ui_ZhengshouButton.gameObject.SetActive(!isTaxFinish);
        ui_TimeText.gameObject.SetActive(isShowTime);

        // The status text is resized to its content and centred at x = 0. The tip image is then
        // placed just to its left at −(tipWidth + textWidth) / 2. For example, widths 40 and 200
        // give −120.
        ZUITools.FixTextBoundsToItsContent(ui_ZhengshouStatusText,true);
        ui_ZhengshouStatusText.transform.localPosition = new Vector3(0, ui_ZhengshouStatusText.transform.localPosition.y, 0);
        ui_TipImage.localPosition = new Vector3(-ui_TipImage.gameObject.GetComponent<RectTransform>().sizeDelta.x*0.5f - ui_ZhengshouStatusText.gameObject.GetComponent<RectTransform>().sizeDelta.x*0.5f, ui_TipImage.localPosition.y, 0);
    }

    void displayZhengshouBtn()
    {
        // Alpha starts at 0 so the overlay stays invisible between flashes, and whenever the
        // collection is not free.
        ui_Canzhengshou.gameObject.GetComponent<CanvasGroup>().alpha = 0;
        SingletonBase<TimeInfoMgr>.Singleton.StopTimer(flashTimeId);
        if (isFree)
        {
            ui_Canzhengshou.gameObject.SetActive(true);
            // Repeats every 6 seconds with a count of −1. Each flash uses 2 seconds of fades,
            // leaving 4 seconds idle.
            flashTimeId = SingletonBase<TimeInfoMgr>.Singleton.AddTimer_LoopNoStartWait(6f, zhengshouFlash, -1);
        }
        else
        {
            ui_Canzhengshou.gameObject.SetActive(false);
        }
    }

    private void zhengshouFlash()
    {
        // Unity's == reports destroyed objects as null. The loop stops itself once the overlay is
        // gone.
        if (ui_Canzhengshou == null)
        {
            SingletonBase<TimeInfoMgr>.Singleton.StopTimer(flashTimeId);
            return;
        }
        // Four chained 0.5-second fades give two blinks that end at alpha 0.
        ui_Canzhengshou.gameObject.GetComponent<CanvasGroup>().DOFade(1, 0.5f).OnComplete(()=>
        {
            ui_Canzhengshou.gameObject.GetComponent<CanvasGroup>().DOFade(0, 0.5f).OnComplete(()=>
            {
                ui_Canzhengshou.gameObject.GetComponent<CanvasGroup>().DOFade(1, 0.5f).OnComplete(()=>
                {
                    ui_Canzhengshou.gameObject.GetComponent<CanvasGroup>().DOFade(0, 0.5f);
                });
            });
        });
    }

    void updateTime()
    {
        // Decremented before the null check. A destroyed label still uses up one count.
        remainTime--;
        if (ui_TimeText == null)
        {
            SingletonBase<TimeInfoMgr>.Singleton.StopTimer(timeId);
            return;
        }
        // At zero the label shows 00:00:00 and the timer stops. The free state appears only after
        // displayView runs again.
        if (remainTime > 0)
        {
            ui_TimeText.text = ToolsEx.ConverttoData((int)remainTime);
        }
        else
        {
            SingletonBase<TimeInfoMgr>.Singleton.StopTimer(timeId);
            ui_TimeText.text = "00:00:00";
        }
    }

    /// <summary>
    /// Rebuilds the whole panel from the current taxViewInfo, including rows, cost, and both
    /// timers.
    /// </summary>
    public void refreshView()
    {
        displayView();
    }


}

/// <summary>
/// One collection-slot row. A null TaxInfo means that slot has not been collected yet.
/// </summary>
public class ShuishouCellComp : ComponentEx
{
    /// <summary>
    /// 征收第几次
    /// </summary>
    public Text ui_ShuishouIndex;
    /// <summary>
    /// 金币
    /// </summary>
    public Text ui_JibinNum;
    /// <summary>
    /// 状态
    /// </summary>
    public Text ui_StatusText;
    public Image ui_Jinbimage;

    /// <summary>
    /// 时间
    /// </summary>
    public Text ui_TimeText;

    /// <summary>
    /// tax 征收结果
    /// </summary>
    private TaxInfo curTaxInfo;
    /// <summary>
    /// 是否有征收结果
    /// </summary>
    private bool isCollect = false;
    /// <summary>
    /// Zero-based slot index, compared against the collected count in displayCell.
    /// </summary>
    private int idx = 0;

    public void DoStart(GameObject go,int CurIndex,TaxInfo taxInfo)
    {
        AutoSetGoProperty(this, go);

        // The six slots use consecutive language ids starting at 10196.
        ui_ShuishouIndex.text = BeanFactory.getLanguageContent(10196 + CurIndex);
        curTaxInfo = taxInfo;
        idx = CurIndex;
        SingletonTemplate<Res>.Singleton.SetImageSprite(ui_Jinbimage,BeanFactory.getIconNameBeanById(6).pic);
        displayCell();
    }

    private void displayCell()
    {
        if(curTaxInfo == null)
        {
            isCollect = false;
            Message.TaxViewInfo taxViewInfo = SingletonEx<DataMgr>.Singleton.taxViewInfo;
            // With 2 entries, slot 2 is not greater than 2 and turns green as the next collection.
            // Slots 3–5 stay white.
            if (idx > taxViewInfo.taxInfoList.Count)
            {
                ui_StatusText.text = "<color=white>" + BeanFactory.getLanguageContent(10193) + "</color>";
            }else
            {
                ui_StatusText.text = "<color=#00FF06>" + BeanFactory.getLanguageContent(10193) + "</color>";
            }
        }else
        {
            isCollect = true;
            ui_StatusText.text = "<color=#FFD964>" + BeanFactory.getLanguageContent(10192) + "</color>";
            ui_JibinNum.text = curTaxInfo.taxNum + "";
            DateTime dt = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            // Appending "0000" multiplies taxTime by 10,000. This turns milliseconds into
            // 100-nanosecond TimeSpan ticks. For example, 1000 ms gives 10,000,000 ticks, which is
            // one second.
            long lTime = long.Parse(curTaxInfo.taxTime.ToString() + "0000");
            TimeSpan toNow = new TimeSpan(lTime);
            // The offset is added to the Unix epoch converted to local time, so the row shows the
            // local clock time of that collection.
            ui_TimeText.text = dt.Add(toNow).ToString("HH:mm:ss");
        }
        // Empty slots hide the time, coin icon, and amount. Only the status text remains.
        ui_TimeText.gameObject.SetActive(isCollect);
        ui_Jinbimage.gameObject.SetActive(isCollect);
        ui_JibinNum.gameObject.SetActive(isCollect);
    }
}
