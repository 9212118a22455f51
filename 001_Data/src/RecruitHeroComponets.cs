/*
 * Builds the recruit screen's per-item widgets. ZhaomuHeroMode wraps a c_HeroData created either
 * from a hero instance id or from a hero config id, and sets isFJ to true only on the config-id
 * path. BagCellComponet binds one RecruitInfo to its card-bag button, looks up its t_recruitBean,
 * and draws a tip text chosen by the bean type. For the timed types it also runs a countdown
 * through TimeInfoMgr. Clicking a bag reports its UId to RecruitHeroCtr.OneBagSelected;
 * setSelectedBg, given the selected id, toggles each cell's highlight and redraws its tip.
 * RecruitHeroCellComponent shows one recruited hero card, greying it when isFJ is set and
 * requesting a quality effect for rank 4 or 5.
 */
using Message;
using Data.Beans;
using System.Timers;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

/// <summary>
/// 抽卡用hero显示用数据
/// </summary>
public class ZhaomuHeroMode
{
    public long heroId;
    public c_HeroData cHeroData;
    /// <summary>
    /// False when built from an instance id, and true when built from a config id or by
    /// setHeroFjinfo; RecruitHeroCellComponent greys the card and shows its flag text when this is
    /// set.
    /// </summary>
    public bool isFJ;
    /// <summary>
    /// Instance-id path: heroId keeps the given id and the c_HeroData is initialised through
    /// initUId.
    /// </summary>
    public ZhaomuHeroMode(long heroId)
    {
        this.heroId = heroId;
        cHeroData = new c_HeroData();
        cHeroData.initUId(heroId);
        isFJ = false;
    }

    /// <summary>
    /// Config-id path: heroId is set to 0 and the c_HeroData is initialised through initCId, so
    /// heroId alone cannot identify the card.
    /// </summary>
    public ZhaomuHeroMode(int herpCid)
    {
        this.heroId = 0;
        cHeroData = new c_HeroData();
        cHeroData.initCId(herpCid);
        isFJ = true;
    }
    /// <summary>
    /// Converts an existing entry to the config-id form in place, giving the same state as the int
    /// constructor; cHeroData is replaced, so a reference held to the previous c_HeroData no longer
    /// tracks this entry.
    /// </summary>
    public void setHeroFjinfo(int herpCid)
    {
        heroId = 0;
        cHeroData = new c_HeroData();
        cHeroData.initCId(herpCid);
        isFJ = true;
    }
}

//招募卡包组件
public class BagCellComponet : ComponentEx
{
    public Image ui_SelectedBg;
    public Button ui_bagBg;
    public Image ui_bagTitleBg;
    public Text ui_BagTipTxt;
    public Text ui_bagName;
    public Text ui_bagHeroLev;
    public Image ui_IconImage;

    public RecruitInfo info;
    private t_recruitBean bean;
    /// <summary>
    /// Handle returned by TimeInfoMgr.AddTimer; showTip stops it before starting a new one, so
    /// repeated redraws do not stack timers.
    /// </summary>
    private long timerId; //计时器
    /// <summary>
    /// Seconds left, taken from info.endTime in showTip and decremented once per countdownCb call.
    /// </summary>
    private int timeSpan; //时间差，单位秒
    private bool isSelect;//是否被选中

    /// <summary>
    /// When the recruit config is missing, it logs, hides go and returns before the click listener
    /// is added, so the cell can never be selected. For a locked bag, the icon is hidden and the
    /// empty frame sprite is used.
    /// </summary>
    public void DoStart(GameObject go, RecruitInfo data)
    {
        this.AutoSetGoProperty(this, go);
        info = data;
        isSelect = false;
        bean = BeanFactory.getRecruitBeanById(info.bagCId);
        if (bean == null)
        {
            Debug.LogError(" 找不到配置，数据错误");
            go.SetActive(false);
            return;
        }
        ui_SelectedBg.gameObject.SetActive(false);
        SingletonTemplate<Res>.Singleton.SetImageSprite(ui_IconImage, info.isUnLock ? bean.pic : "zhaomu_renying");
        ui_IconImage.gameObject.SetActive(info.isUnLock ? true : false);
        SingletonTemplate<Res>.Singleton.SetImageSprite(ui_bagBg.GetComponent<Image>(),  info.isUnLock ? "zhaomu_kapai1" : "zhaomu_kongpai");
        ui_bagBg.GetComponent<Image>().SetNativeSize();//使卡牌大小与底龛匹配不会被拉伸压缩
        ui_bagBg.onClick.AddListener(selectClick);
        ui_bagName.text = bean.name;
        ui_bagHeroLev.text = bean.grade;
        // The first draw runs with isSelect false, so it uses the unselected colours.
        showTip();
    }


    /// <summary>
    /// Redraws the name and grade colours and the tip for the current isSelect, always stopping the
    /// previous timer first. Type 1 and type 4 count down to info.endTime. Type 1 shows an expired
    /// text once the time has passed, while type 4 goes blank. Type 3 shows the daily count when
    /// unlocked, or the building requirement when locked. Type 2 is blank, and any other type logs
    /// an error.
    /// </summary>
    public void showTip()
    {
        ui_bagName.color = isSelect ? UnityEngine.Color.white : ColorEx.buleTextNormal;
        ui_bagHeroLev.color = isSelect ? ColorEx.yellowNormal : ColorEx.buleTextNormal;
        SingletonBase<TimeInfoMgr>.Singleton.StopTimer(timerId);
        ui_BagTipTxt.text = string.Empty;
        if (bean.type == 1)
        {
            timeSpan = (int)ToolsEx.getRemainTime(info.endTime);
            if (timeSpan > 0)
            {
                ui_BagTipTxt.color = isSelect ? UnityEngine.Color.white : ColorEx.buleTextNormal;
                // When unselected, only the countdown value is wrapped in a colour tag; when
                // selected, the whole text is white.
                ui_BagTipTxt.text = string.Format(BeanFactory.getLanguageContent(20141), isSelect ? ToolsEx.CoverttoCountdown(timeSpan) : "<color=#8dd0ff>" + ToolsEx.CoverttoCountdown(timeSpan) + "</color>");
                // AddTimer receives 1 and timeSpan, and countdownCb is its callback; the returned
                // id is kept so the next showTip or the final tick can stop it.
                timerId = SingletonBase<TimeInfoMgr>.Singleton.AddTimer(1, countdownCb, timeSpan);
            }
            else
            {
                //time over
                ui_BagTipTxt.text = "<color=#8dd0ff>" + BeanFactory.getLanguageContent(20258) + "</color>";
            }
        }
        else if (bean.type == 2)
        {
            ui_BagTipTxt.text = string.Empty;
        }
        else if (bean.type == 3)
        {
            if (info.isUnLock)
            {
                int id = 20332;//剩余
                // For example, with remainCount 3 and bean.daily 5 the remaining-count text gets
                // "3/5"; when the count is 0, the exhausted text id is used with "0/5".
                if (info.remainCount == 0)
                {
                    id = 20331;//今日次数已耗尽
                }
                string timestr = string.Format(BeanFactory.getLanguageContent(id), info.remainCount + "/" + bean.daily);
                ui_BagTipTxt.text = string.Format(BeanFactory.getLanguageContent(20140), timestr);
            }
            else
            {
                ui_BagTipTxt.text = getUnlockbuildStr();
            }
        }
        else if (bean.type == 4)
        {
            timeSpan = (int)ToolsEx.getRemainTime(info.endTime);
            if (timeSpan > 0)
            {
                ui_BagTipTxt.color = isSelect ? UnityEngine.Color.white : ColorEx.buleTextNormal;
                ui_BagTipTxt.text = string.Format(BeanFactory.getLanguageContent(20142), isSelect ? ToolsEx.CoverttoCountdown(timeSpan) : "<color=#8dd0ff>" + ToolsEx.CoverttoCountdown(timeSpan) + "</color>");
                timerId = SingletonBase<TimeInfoMgr>.Singleton.AddTimer(1, countdownCb, timeSpan);
            }
            else
            {
                ui_BagTipTxt.text = string.Empty;
            }
        }
        else
        {
            ui_BagTipTxt.text = string.Empty;
            Debug.LogError("卡包类型出错！！");
        }
    }

    //倒计时回调
    private void countdownCb()
    {
        // Decrements before checking, so the tick that reaches 0 shows the end state rather than a
        // zero countdown.
        timeSpan--;
        if (timeSpan <= 0)
        {
            if (ui_BagTipTxt != null && bean != null)
            {
                if (bean.type == 1)
                {
                    //time over
                    ui_BagTipTxt.text = "<color=#8dd0ff>" + BeanFactory.getLanguageContent(20258) + "</color>";
                    // If this expired bag is currently highlighted, selectClick reports it to
                    // RecruitHeroCtr again so the view re-applies the selection.
                    if (ui_SelectedBg.gameObject.activeSelf)
                    {
                        selectClick();
                    }
                }
                else if (bean.type == 4)
                {
                }
            }
            // Stops the timer when the countdown ends, for every bag type.
            SingletonBase<TimeInfoMgr>.Singleton.StopTimer(timerId);
        }
        else
        {
            if (ui_BagTipTxt != null && bean != null)
            {
                if (bean.type == 1)
                {
                    ui_BagTipTxt.color = isSelect ? UnityEngine.Color.white : ColorEx.buleTextNormal;
                    ui_BagTipTxt.text = string.Format(BeanFactory.getLanguageContent(20141), isSelect ? ToolsEx.CoverttoCountdown(timeSpan) : "<color=#8dd0ff>" + ToolsEx.CoverttoCountdown(timeSpan) + "</color>");
                }
                else if (bean.type == 4)
                {
                    ui_BagTipTxt.color = isSelect ? UnityEngine.Color.white : ColorEx.buleTextNormal;
                    ui_BagTipTxt.text = string.Format(BeanFactory.getLanguageContent(20142), isSelect ? ToolsEx.CoverttoCountdown(timeSpan) : "<color=#8dd0ff>" + ToolsEx.CoverttoCountdown(timeSpan) + "</color>");
                }
            }
            else
            {
                // Stops ticking when the tip text or the config is gone.
                SingletonBase<TimeInfoMgr>.Singleton.StopTimer(timerId);
            }
        }
    }

    //获取解锁bag需要构建信息
    private string getUnlockbuildStr()
    {
        // Parses bean.unlock as two '+'-separated parts. Only the form "1+<integer>" is handled,
        // looking up that building and formatting its name and level. Empty, "0", other forms,
        // unparsable ids or a missing building all give an empty string. For example, "1+12" gives
        // building 12's text and "2+12" gives "".
        string result = string.Empty;
        if (!string.IsNullOrEmpty(bean.unlock) && bean.unlock != "0")
        {
            var strs = StringExtension.split(bean.unlock, '+');
            int buildId = 0;
            if (strs.Length == 2 && strs[0] == "1" && int.TryParse(strs[1], out buildId))
            {
                t_buildingBean build = BeanFactory.getBuildingInfoBean(buildId);
                if (build != null)
                {
                    result = string.Format(BeanFactory.getLanguageContent(20143), build.name, build.level);
                }
            }
        }
        return result;
    }

    //点击选择的回调
    public void selectClick()
    {
        // A locked bag still reports the selection after the notice, so it can be highlighted like
        // an unlocked one.
        if (!info.isUnLock)
        {
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(10069), 2);//卡包未解锁
        }
        SingletonEx<RecruitHeroCtr>.Singleton.OneBagSelected(info.UId);
    }

    /// <summary>
    /// Called with the selected bag id. The matching cell switches to the selected sprites and
    /// returns true; every other cell reverts to the unselected sprites and returns false. Both
    /// paths call showTip, so the countdown restarts with the new colours.
    /// </summary>
    public bool setSelectedBg(long bagId)
    {
        if (bagId == info.UId)
        {
            ui_SelectedBg.gameObject.SetActive(true);
            SingletonTemplate<Res>.Singleton.SetImageSprite(ui_bagBg.GetComponent<Image>(), info.isUnLock ? "zhaomu_kapai2" : "zhaomu_kapai3");
            ui_bagBg.GetComponent<Image>().SetNativeSize();//使卡牌大小与底龛匹配不会被拉伸压缩
            isSelect = true;
            showTip();
            return true;
        }
        else
        {
           ui_SelectedBg.gameObject.SetActive(false);
           SingletonTemplate<Res>.Singleton.SetImageSprite(ui_bagBg.GetComponent<Image>(),  info.isUnLock ? "zhaomu_kapai1" : "zhaomu_kongpai");
           ui_bagBg.GetComponent<Image>().SetNativeSize();//使卡牌大小与底龛匹配不会被拉伸压缩
            isSelect = false;
            showTip();
        }
        return false;
    }
   
}

//从服务器获得的----招募到的hero数据容器
public class RecruitHeroCellComponent : ComponentEx
{
    public Transform ui_HeroCardItem;
    public Text ui_FenjieTxt;//已经分解标志
    public Image ui_HightLevHeroBg;//高等级ssr卡框
    public RawImage ui_PinzhiRawImage; //品质特效预设

    /// <summary>
    /// Created once in DoStart and reused by replayView, so replayView needs DoStart to have run
    /// first.
    /// </summary>
    HeroCardCellComponent heroCardComp;
    public ZhaomuHeroMode _data;

    /// <summary>
    /// When isFJ is set, the card's images and texts are greyed and the flag text is shown. Both
    /// highlight objects start hidden. Rank 4 and rank 5 ask RecruitHeroCtr to put the rank effect
    /// on ui_PinzhiRawImage, which happens only while the view is open, and then show it;
    /// ui_HightLevHeroBg stays hidden here.
    /// </summary>
    public void DoStart(GameObject go, ZhaomuHeroMode data)
    {
        _data = data;
        this.AutoSetGoProperty(this, go);
        heroCardComp = new HeroCardCellComponent();
        heroCardComp.DoStart(ui_HeroCardItem.gameObject, data.cHeroData);
        ui_FenjieTxt.gameObject.SetActive(data.isFJ);
        ui_HeroCardItem.gameObject.setToGrayIncludeChilds<Image>(data.isFJ);
        ui_HeroCardItem.gameObject.setTextToGrayIncludeChilds(data.isFJ);
        //判断是否是ssr 
        ui_PinzhiRawImage.gameObject.SetActive(false);
        ui_HightLevHeroBg.gameObject.SetActive(false);
        if (data.cHeroData.heroConfig.rank == 4)
        {
            SingletonEx<RecruitHeroCtr>.Singleton.showHeroCardEffect(data.cHeroData.heroConfig.rank, ui_PinzhiRawImage);
            ui_PinzhiRawImage.gameObject.SetActive(true);
        }
        else if (data.cHeroData.heroConfig.rank == 5)
        {
            SingletonEx<RecruitHeroCtr>.Singleton.showHeroCardEffect(data.cHeroData.heroConfig.rank, ui_PinzhiRawImage);
            ui_PinzhiRawImage.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// 单次招募时的cell变大变小动画
    /// </summary>
    public void changeScale()
    {
        // Grows to 1.1 over 0.5 s and then returns to 1 over 0.5 s, about one second in total.
        ui_HeroCardItem
            .DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.5f)
            .OnComplete(() =>
                        {
                            ui_HeroCardItem.DOScale(new Vector3(1f, 1f, 1f), 0.5f);
                        });
    }
    //更新数据和图标
    public void replayView(ZhaomuHeroMode data)
    {
        // Refreshes only the stored data and the inner card widget; the grey state, flag and rank
        // effect set in DoStart are left as they were.
        _data = data;
        heroCardComp.UpdateData(data.cHeroData);
    }
}
