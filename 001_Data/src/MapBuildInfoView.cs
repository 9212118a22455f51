/*
 * Drives the screen for one map building of two kinds, either the confirm-before-building view or
 * the detail view of an existing city with its upgrade, dismantle and speed-up controls.
 * OnLoadCompleted registers the view with MapBuildInfoCtr, loads the current build event and calls
 * refreshView. refreshView leads to displayView, which first resolves the current and next build
 * beans and the status, then fills each panel in turn. The resource panel sets two satisfaction
 * flags that the upgrade button, its time text and onShengji read afterwards. While an upgrade or
 * dismantle is running, a one-second TimeInfoMgr timer counts down and reprices the token cost
 * until it expires or reset stops it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Data.Beans;
using Message;
using UnityEngine.Events;
/*
 * 农场建造界面
 * 2016/6/13
 * */
//建筑建造
public class MapBuildInfoView : UIView
{
    //建造状态
    public BuildStatusType statusType = BuildStatusType.invalid;

    #region ui
    public Transform ui_buildSureView;  //建造提示界面
    public InputField ui_nameInputField;//建造命名输入框
    public Text ui_Placeholder;
    public InputfieldComp nameInputComp;

    public Text ui_hintText;//输入框上方提示文本
    public Text ui_coordText;//坐标文本
    public List<TimeCellComponent> timeCells;
    /// <summary>
    /// The setter's only effect is storing the value in statusType; onShengji switches on that
    /// field to choose what the main button does.
    /// </summary>
    public BuildStatusType StatusType
    {
        get
        {
            return statusType;
        }

        set
        {
            statusType = value;
            switch (statusType)
            {
                case BuildStatusType.invalid:
                    break;
                case BuildStatusType.normal:
                    break;
                case BuildStatusType.create:
                    break;
                case BuildStatusType.upgrade:
                    break;
                case BuildStatusType.dismantle:
                    break;
                case BuildStatusType.giveUp:
                    break;
            }
        }
    }

    /// <summary>
    /// True only when a bean is loaded and its level has reached levelCap, so a null bean counts as
    /// not maxed. At max level the requirement panel and the upgrade button are hidden.
    /// </summary>
    private bool isMaxLv { get { return curBuildBean != null && curBuildBean.level >= curBuildBean.levelCap; } }

    //页签
    public Text ui_TitleText;
    //路径
    public Transform ui_MapBuildInfoView;
    public Transform ui_TopPanel;
    public Transform ui_BuildingNumBg;
    public Text ui_BuildingNumText;
    public Transform ui_DownLineImage;
    //建筑模型展示
    public ZUISmoothWithMouse ui_BuildModelImage;   // 3D人物展示UI载体
    public RawImage ui_modelRawImage;        //对人物图片的渲染
    public Camera ui_modelCamera;
    public Transform ui_modelPos;
    //建筑详细
    //gongecheng-列表
    public Transform ui_BuildingInfoListView;
    public Transform ui_BuildingInfoPanel;
    //gongecheng-建筑详细标题
    public Transform ui_BuildingDesTitleBg;
    public Text ui_BuildingDestTitle;
    //gongecheng-建筑详细内容
    public Transform ui_BuildingDesBg;
    public Text ui_BuildingDes;

    //升级后的效果
    public Transform ui_BuildingEffect1Panel;
    public Transform ui_BuildingEffect2Panel;
    public Transform ui_ShengjixuqiuTitleBg;
    public Text ui_ShengjixuqiuTitle;
    //gongecheng-升级需求单元
    //gongecheng-升级条件列表
    public Transform ui_ShengjitiaojianBg;
    public Transform ui_TiaojianCell;
    public Transform ui_tiaojianListView;
    public Transform ui_tiaojianPanel;

    //左列部分 页签 建筑升级的提示
    public Transform ui_buildTipTitleBg;
    public Text ui_buildTipTitleBgText;
    public Transform ui_buildTipContentBg;
    public Text ui_buildTipCellText;

    public Transform ui_ShengjiInfo;
    public Transform ui_TimeCell;
    public Transform ui_RemainTimeListView;

    public Transform ui_RemainTimePanel;
    public Text ui_TimeText;
    public Transform ui_lockTip;
    public Text ui_lockCondition;
    public Transform ui_MoneyIcon;
    public Text ui_MoneyNum;
    public Button ui_ShengjiButton;
    public Text ui_ShengjiText;

    public Transform ui_UpgradingPanel;
    public Button ui_CancelButton;
    //gongecheng-取消升级文本
    public Text ui_CancelText;
    public Text ui_UpgradeDes;
    public Image ui_ImageNext;
    public Text ui_CurLvText;
    public Text ui_NextLvText;

    public Button ui_dismantleButton;
    public Text ui_dismantleButtonText;
    public Button ui_CancelDismantleBtn;
    public Text ui_CancelDismantleBtnText;
    #endregion
    /// <summary>
    /// Handle of the countdown timer; it is stopped before any new timer is started and again in
    /// reset, so only one countdown updates this view.
    /// </summary>
    private long timeId;
    /// <summary>
    /// Seconds already elapsed in the running event; updateTime adds one per tick.
    /// </summary>
    private int throughTime;
    /// <summary>
    /// Milliseconds left until the event's endTime, taken when showRemainTime ran.
    /// </summary>
    private long remainTime;
    /// <summary>
    /// Full event length in milliseconds, endTime minus startTime.
    /// </summary>
    private long totalTime;
    /// <summary>
    /// Token cost to finish now, recomputed by displayMoney on each tick.
    /// </summary>
    private int num;

    /// <summary>
    /// Shared cost table filled by getResInfos, keyed by resource type. It is created once in
    /// OnLoadCompleted and cleared and refilled on each refresh.
    /// </summary>
    private Dictionary<resType, int> limitRes;
    /// <summary>
    /// False when any non-energy requirement shown in the list is not met; set by
    /// displayResCondition.
    /// </summary>
    private bool resIsSatisfy = true;
    //灵气是否未满足
    private bool zhenglingSatify = true;
    private t_buildBean curBuildBean;
    private t_buildBean nextBuildBean;
    private MapBuildEvent curEvt;
    public Button ui_BackButton;

    public MapBuildInfoModel model;
    public Transform ui_dismantleSureView;//拆除提示界面
    public Text ui_dismantleSureText;//拆除提示界面文本
    public Text ui_dismantleTipText;//拆除提示界面提示文本（综合概率恢复资源）
    /// <summary>
    /// Run once by the PopView callback in Back and then cleared.
    /// </summary>
    private UnityAction closeCallback;
    //输入框输入字数限制，-1：不检查字数
    private int inputLimitLength = 12;
    #region
    public override void OnLoadCompleted()
    {
        base.OnLoadCompleted();

        //相机处理
        AutoSetGoProperty(this);
        // Registers this view on the controller before any refresh, so controller callbacks can
        // reach it.
        SingletonEx<MapBuildInfoCtr>.Singleton.view = this;
        ui_MapBuildInfoView.gameObject.getComponent<Canvas>().worldCamera = SingletonEx<CommonCtr>.Singleton.view.ui_Camera_MainUI;
        RootObject.SetActive(true);
        
        // limitRes and timeCells must exist before refreshView, because displayResCondition and
        // showRemainTime write into them.
        limitRes = new Dictionary<resType, int>();
        timeCells = new List<TimeCellComponent>();
        model = SingletonEx<MapBuildInfoCtr>.Singleton.Model;

        closeCallback = null;
        // Looks up any running build event for this star and coordinate; it stays null when
        // nothing is in progress, which leads to the normal status.
        curEvt = SingletonEx<DataMgr>.Singleton.getMapBuildEvt(model.starId, model.coord);

        var anyBean = BeanFactory.getAnythingBean(177);
        if (anyBean != null)
        {
            inputLimitLength = anyBean.value;
        }

        ZUIFixScreen.init(ui_DownLineImage);
        // Called with the event just loaded, because refreshView replaces curEvt with whatever it
        // is given.
        refreshView(curEvt);        //开始时，刷新界面
        openWithAni();
    }

    /// <summary>
    /// 刷新界面
    /// </summary>
    /// <param name="evt"></param>
    public void refreshView(MapBuildEvent evt = null)
    {
        // With no argument this clears curEvt. setStatusType relies on that: when an event has
        // ended it calls refreshView() with no argument, and on that second pass the null event
        // gives the normal status.
        curEvt = evt;

        ui_buildSureView.gameObject.SetActive(false);

        // The model is read again on every refresh, so the controller's data may change between
        // refreshes.
        model = SingletonEx<MapBuildInfoCtr>.Singleton.Model;

        ui_CancelText.text = BeanFactory.getLanguageContent(10060);

        ui_BuildingDestTitle.text = BeanFactory.getLanguageContent(30016);

        ui_dismantleButtonText.text = BeanFactory.getLanguageContent(30020);

        ui_CancelDismantleBtnText.text = BeanFactory.getLanguageContent(10181);

        ui_dismantleTipText.text = BeanFactory.getLanguageContent(30128);
        //输入框上方提示文本
        ui_hintText.text = BeanFactory.getLanguageContent(30126);
        //输入框提示文本
        ui_Placeholder.text = BeanFactory.getLanguageContent(19801176);

        // Stays 0 for build types other than the two handled here, so language entry 0 becomes the
        // format string.
        int coordTranslateId = 0;
        if (model.buildType == MapBuildType.FenCheng)
        {
            coordTranslateId = 30125;
        }
        else if (model.buildType == MapBuildType.YaoSai)
        {
            coordTranslateId = 30124;
        }
        ui_coordText.text = string.Format(BeanFactory.getLanguageContent(coordTranslateId), model.coord.ToString());

        // The input component is created only once and then rebound by DoStart on every refresh
        // with the current length limit.
        if (nameInputComp == null)
        {
            nameInputComp = new InputfieldComp();
        }

        nameInputComp.DoStart(ui_nameInputField.gameObject, ui_Placeholder, false);
        nameInputComp.limitLength = inputLimitLength;

        displayView();
    }
    //界面删除
    public override void OnDestroy()
    {
        base.OnDestroy();

        reset();

    }
    //获取本身的数据
    private void updateData()
    {
        //获取本身的数据
        setBuildInfo();
        setStatusType();
    }
    //展示界面所有内容
    private void displayView()
    {
        // Must run first: every display step below reads curBuildBean, nextBuildBean or the status
        // that updateData sets.
        updateData();

        displayBuildModel();

        displayLvAndImage();

        displayBuildDetails();

        displayUpgradeEffect();

        displayHintTipView();

        // Runs before displayShengjiInfo because it sets resIsSatisfy and zhenglingSatify, which
        // gray out the button.
        displayResCondition();

        displayShengjiInfo();

        // Re-lays out the outer list last, after every panel inside it has changed size or
        // visibility.
        reDisplayBuildInfoListView();

    }
    //显示所有信息的时候，做刷新界面的操作
    private void reDisplayBuildInfoListView()
    {
        // Saves the scroll offset, rebuilds and repositions the children, then restores the
        // offset, so a refresh does not jump the list. Vertical scrolling is then turned off.
        UIScrollRectEx listView = ui_BuildingInfoListView.gameObject.GetComponent<UIScrollRectEx>();
        float offset = listView.GetOffset();
        listView.ReListChildern();
        listView.Reposition(false, true);
        listView.GotoOffset(offset);
        ui_BuildingInfoListView.gameObject.GetComponent<ScrollRect>().vertical = false;
    }
    //获取建筑等级和图片时
    private void displayLvAndImage()
    {
        MapBuildInfoHandleType handleType = model.handleType;
        switch (handleType)
        {
            // The create view hides the level counter, because no built level exists yet.
            case MapBuildInfoHandleType.create:
                {
                    ui_BuildingNumBg.gameObject.SetActive(false);
                    ui_TitleText.text = curBuildBean.name;
                    break;
                }
            case MapBuildInfoHandleType.detailInfo:
                {
                    ui_TitleText.text = curBuildBean.name;
                    ui_BuildingNumBg.gameObject.SetActive(true);
                    // Shows the current level in white over the cap, e.g. level 3 with cap 10
                    // gives "<color=white>3</color>/10".
                    ui_BuildingNumText.text = "<color=white>" + curBuildBean.level.ToString() + "</color>/" + curBuildBean.levelCap.ToString();
                    break;
                }
            default:
                break;
        }
    }
    /// <summary>
    /// 显示建筑的三维模型
    /// </summary>
    private void displayBuildModel()
    {
        // DestroyImmediate detaches the child at once, so childCount drops; i-- keeps the index at
        // 0 so each pass removes the new first child until none is left.
        for (int i = 0; i < ui_modelPos.childCount; i++)
        {
            DestroyImmediate(ui_modelPos.GetChild(i).gameObject);
            i--;
        }
        // The target is cleared up front, so an empty or failed model load leaves nothing
        // displayed.
        ui_BuildModelImage.Target = null;
        if (curBuildBean != null)
        {
            if (string.IsNullOrEmpty(curBuildBean.model))
            {
                return;
            }
            // The 406x504 render texture is created only on the first model shown and is then
            // shared by the raw image and the model camera.
            if (ui_modelRawImage.texture == null)
            {
                //立方体
                var texture = RenderTexture.GetTemporary(406, 504, 1, RenderTextureFormat.ARGB32, RenderTextureReadWrite.sRGB);
                texture.name = "buildRender";
                ui_modelRawImage.texture = texture;
                ui_modelCamera.targetTexture = texture;
            }

            GameObject model = SingletonTemplate<Res>.Singleton.InstantiateModel(curBuildBean.model);
            if (model == null)
            {
                return;
            }
            model.transform.SetParent(ui_modelPos, false);
            // getBuildBean gives FenCheng id 130000 and YaoSai id 140000, so FenCheng beans at or
            // below 130000 get scale 190 and higher ids get scale 400.
            if (curBuildBean.t_id <= 130000)        //分城
            {
                model.transform.localScale = new Vector3(190f, 190f, 190f);
            }
            else
            {
                model.transform.localScale = new Vector3(400f, 400f, 400f);
            }
        }
    }
    //显示建筑详细英文
    private void displayBuildDetails()
    {
        // Expects setBuildInfo to have loaded curBuildBean.
        ui_BuildingDes.text = curBuildBean.desc;
    }
    //显示左侧提示信息
    public void displayHintTipView()
    {
        // The hint text is shown only when creating; the text box is resized to fit its content,
        // then its list is re-laid out.
        if (model.handleType == MapBuildInfoHandleType.create)
        {
            isShowHintTipView(true);
            ui_buildTipTitleBgText.text = BeanFactory.getLanguageContent(30017);
            if (curBuildBean != null)
            {
                ui_buildTipCellText.text = curBuildBean.attention;
            }
            ZUITools.FixTextBoundsToItsContent(ui_buildTipCellText, false, true, 0);
            UIScrollRectEx reListView = ui_buildTipContentBg.gameObject.GetComponent<UIScrollRectEx>();
            reDisplayList(reListView);
        }
        else
        {
            isShowHintTipView(false);
        }
    }
    //重新刷新列表
    public void reDisplayList(UIScrollRectEx sysList)
    {
        // Keeps the scroll position across a re-layout: read the offset, rebuild, reposition, then
        // jump back to it.
        float offset = sysList.GetOffset();
        sysList.ReListChildern();
        sysList.Reposition(false, true);
        sysList.GotoOffset(offset);
    }

    //是否要显示左侧提示信息
    public void isShowHintTipView(bool isShow)
    {
        ui_buildTipTitleBg.gameObject.SetActive(isShow);
        ui_buildTipContentBg.gameObject.SetActive(isShow);
    }
    //升级后的效果
    private void displayUpgradeEffect()
    {
        // Effects are shown only for an existing building; each panel appears only when its
        // description is not empty, and a new BuildingEffectComp binds the two numbers to it.
        if (model.handleType == MapBuildInfoHandleType.create)
        {
            isShowUpgradeEffectView(false);
        }
        else
        {
            isShowUpgradeEffectView(true);
            if (curBuildBean.functionDesc1.isNullOrEmpty())
            {
                ui_BuildingEffect1Panel.gameObject.SetActive(false);
            }
            else
            {
                ui_BuildingEffect1Panel.gameObject.SetActive(true);
                BuildingEffectComp comp1 = new BuildingEffectComp();
                comp1.DoStart(ui_BuildingEffect1Panel.gameObject, curBuildBean.functionDesc1, curBuildBean.numberDesc11, curBuildBean.numberDesc12);
            }
            if (curBuildBean.functionDesc2.isNullOrEmpty())
            {
                ui_BuildingEffect2Panel.gameObject.SetActive(false);
            }
            else
            {
                ui_BuildingEffect2Panel.gameObject.SetActive(true);
                BuildingEffectComp comp2 = new BuildingEffectComp();
                comp2.DoStart(ui_BuildingEffect2Panel.gameObject, curBuildBean.functionDesc2, curBuildBean.numberDesc21, curBuildBean.numberDesc22);
            }
        }
    }
    //是否要显示升级效果
    private void isShowUpgradeEffectView(bool isShow)
    {
        ui_BuildingEffect1Panel.gameObject.SetActive(isShow);
        ui_BuildingEffect2Panel.gameObject.SetActive(isShow);
    }

    //主展示 - 升级需求
    private void displayResCondition()
    {
        // At max level the section is hidden and the method returns before the flags are reset, so
        // resIsSatisfy and zhenglingSatify keep their previous values.
        if (isMaxLv)
        {
            isShowResCondition(false);
            return;
        }
        else
        {
            isShowResCondition(true);
        }
        MapBuildInfoHandleType handleType = model.handleType;
        // Stays -1 for the website handle type and the default case.
        int tranKey = -1;
        switch (handleType)
        {
            case MapBuildInfoHandleType.create:
                tranKey = 10034;
                break;
            case MapBuildInfoHandleType.detailInfo:
                tranKey = 30018;
                break;
            case MapBuildInfoHandleType.website:
                break;
            default:
                break;
        }
        ui_ShengjixuqiuTitle.text = BeanFactory.getLanguageContent(tranKey);

        // An existing building shows the cost of its next level, elementType+1. In create mode
        // nextBuildBean is null, so the cost of the building itself is shown.
        t_buildBean tmpBuildBean = null;
        if (nextBuildBean != null)
        {
            tmpBuildBean = nextBuildBean;
        }
        else
        {
            tmpBuildBean = curBuildBean;
        }
        getResInfos(tmpBuildBean);
        List<resType> resTypes = new List<resType>(limitRes.Keys);

        int i = 0;
        for (i = 0; i < ui_tiaojianPanel.childCount; i++)
        {
            DestroyImmediate(ui_tiaojianPanel.GetChild(i).gameObject);
            i--;
        }
        // Both flags start true, so only the cells built in this pass can make them false.
        resIsSatisfy = true;
        zhenglingSatify = true;
        foreach (resType res in limitRes.Keys)
        {
            // Only negative amounts are skipped; a zero cost still gets a cell.
            if (limitRes[res] >= 0)
            {
                GameObject csc = UnityEngine.Object.Instantiate<GameObject>(ui_TiaojianCell.gameObject);
                csc.SetActive(true);
                csc.transform.SetParent(ui_tiaojianPanel);
                csc.transform.localScale = Vector3.one;
                csc.transform.localPosition = Vector3.zero;
                UpgradeNeedrResCellComp comp = new UpgradeNeedrResCellComp();
                comp.DoStart(csc);
                comp.updateData(res, limitRes[res]);
                // Energy is tested apart from the other resources so the two flags stay separate.
                if (!comp.isEnough && res != resType.energy)
                {
                    resIsSatisfy = false;//判断纯部分的资源是否正确
                }
                if (!comp.isEnough && res == resType.energy)
                {
                    zhenglingSatify = false;//判断灵气的资源是否达到正确
                }
            }
        }
        UIScrollRectEx listView = ui_tiaojianListView.gameObject.GetComponent<UIScrollRectEx>();

        reDisplayList(listView);

        // Horizontal scrolling is turned off and the mask disabled after the re-layout, so cells
        // are not clipped.
        ui_tiaojianListView.gameObject.GetComponent<ScrollRect>().horizontal = false;
        ui_tiaojianListView.gameObject.GetComponent<Mask>().enabled = false;

    }
    //获取某个建筑的条件
    public Dictionary<resType, int> getResInfos(t_buildBean bean)
    {
        // Clears the shared dictionary first; a null bean returns it empty, so no requirement
        // cells are built. The returned object is the field itself, not a copy.
        limitRes.Clear();
        if (bean != null)
        {
            limitRes[resType.titanium] = bean.titanium;
            limitRes[resType.crystal] = bean.crystal;
            limitRes[resType.H2] = bean.H2;
            limitRes[resType.water] = bean.water;
            limitRes[resType.energy] = bean.energy;
        }
        return limitRes;
    }
    //是否显示需求项
    private void isShowResCondition(bool isShow)
    {
        ui_ShengjixuqiuTitleBg.gameObject.SetActive(isShow);
        ui_ShengjitiaojianBg.gameObject.SetActive(isShow);
    }
    //主展示 - 显示升级内容
    private void displayShengjiInfo()
    {
        // Stops any countdown left from a previous refresh before this method decides whether to
        // start a new one in showRemainTime.
        SingletonBase<TimeInfoMgr>.Singleton.StopTimer(timeId);

        // Hides every child of the upgrade area; the branches below turn back on only what they
        // need, e.g. setShengJiButtonText activates the button.
        isShowShengjiContent(false);

        //如果资源满足条件，则生效，否则不生效
        if (resIsSatisfy && zhenglingSatify)
        {
            ui_ShengjiButton.gameObject.setToGray(false);
        }
        else
        {
            ui_ShengjiButton.gameObject.setToGray(true);
        }
        switch (model.handleType)
        {
            case MapBuildInfoHandleType.create:
                setShengJiButtonText(30019);
                setTimeText(curBuildBean.time);
                break;
            case MapBuildInfoHandleType.detailInfo:
                // A running event replaces the cost view with the countdown; with no event the
                // requirement list and dismantle button are shown.
                if (curEvt != null)
                {
                    showRemainTime();
                }
                else
                {
                    //如果已经升级到最高级,隐藏按钮
                    if (isMaxLv)
                    {
                        ui_ShengjiButton.gameObject.SetActive(false);
                        // At max level nextBuildBean's time is not used; a fixed language text
                        // takes its place.
                        setTimeText(BeanFactory.getLanguageContent(10035));
                    }
                    else
                    {
                        setShengJiButtonText(10058);
                        setTimeText(nextBuildBean.time);
                    }

                    ui_dismantleButton.gameObject.SetActive(true);
                    ui_UpgradingPanel.gameObject.SetActive(false);
                    ui_CancelButton.gameObject.SetActive(false);
                    ui_tiaojianListView.gameObject.SetActive(true);
                }
                break;
        }
    }

    //设置升级按钮的文本信息
    private void setShengJiButtonText(int id)
    {
        ui_ShengjiButton.gameObject.SetActive(true);
        ui_ShengjiText.text = BeanFactory.getLanguageContent(id);
    }

    //设置升级按钮下方时间信息
    private void setTimeText(int time)
    {
        string tStr = string.Empty;
        // The label is white in create mode or when all requirements are met, otherwise red. The
        // countdown text that follows is not wrapped in a color tag.
        if (model.handleType == MapBuildInfoHandleType.create) {

            tStr = ColorUtility.ToHtmlStringRGBA(Color.white);

        } else if (resIsSatisfy && zhenglingSatify) {
            tStr = ColorUtility.ToHtmlStringRGBA(Color.white);
        } else {
            tStr = ColorUtility.ToHtmlStringRGBA(ColorEx.redNormal);

        }
        // time goes through CoverttoCountdown; showRemainTime passes milliseconds here, but it
        // overwrites the text right after.
        string txt = string.Format("<color=#{0}>" + BeanFactory.getLanguageContent(10033) + " </color>", tStr) + time.CoverttoCountdown();
        setTimeText(txt);
    }

    //设置升级按钮下方时间信息
    private void setTimeText(string txt)
    {
        // An empty string hides the time text. Otherwise the whole text is set to blueNormal, and
        // any color tags inside it override that for their own span.
        if (txt.isNullOrEmpty())
        {
            ui_TimeText.gameObject.SetActive(false);
        }
        else
        {
            ui_TimeText.gameObject.SetActive(true);
            ui_TimeText.text = txt;
            ui_TimeText.color = ColorEx.blueNormal;
        }
    }
    //显示具体升级内容
    private void isShowShengjiContent(bool isShow)
    {
        // The child count is read once before the loop; only active state changes, so the count
        // stays the same.
        for (int i = ui_ShengjiInfo.childCount, j = 0; j < i; j++)
        {
            Transform childObj = ui_ShengjiInfo.GetChild(j);
            childObj.gameObject.SetActive(isShow);
        }
    }
    //显示还剩余多久（升级完成）
    private void showRemainTime()
    {
        if (curEvt == null)
        {
            return;
        }
        // The token icon is shown again only for an upgrade; a dismantle swaps the cancel button
        // for the cancel-dismantle button.
        ui_MoneyIcon.gameObject.SetActive(false);

        ui_CancelButton.gameObject.SetActive(true);

        if (curEvt.type == MapBuildEvtType.upgrade)
        {
            ui_CurLvText.gameObject.SetActive(true);
            ui_ImageNext.gameObject.SetActive(true);
            ui_UpgradeDes.text = BeanFactory.getLanguageContent(20233);     //正在升级至
            ui_CurLvText.text = "Lv. " + curBuildBean.level;
            if (nextBuildBean != null)
            {
                ui_NextLvText.text = "Lv. " + nextBuildBean.level;
            }

            setShengJiButtonText(10059);    //立即升级
            ui_MoneyIcon.gameObject.SetActive(true);
        }
        else if (curEvt.type == MapBuildEvtType.dismantle)
        {
            ui_CurLvText.gameObject.SetActive(false);
            ui_ImageNext.gameObject.SetActive(false);
            ui_UpgradeDes.text = BeanFactory.getLanguageContent(20107);     //正在拆除
            ui_NextLvText.text = BeanFactory.getLanguageContent(30064);
            ui_CancelButton.gameObject.SetActive(false);
            ui_CancelDismantleBtn.gameObject.SetActive(true);
        }

        ui_UpgradingPanel.gameObject.SetActive(true);
        ui_tiaojianListView.gameObject.SetActive(false);

        ui_RemainTimeListView.gameObject.SetActive(true);
        ui_MoneyNum.text = string.Empty;
        long baseTime = 0;
        // Worked example: startTime 0, endTime 600000 and 400000 ms left give totalTime 600000 and
        // remainTime 400000. throughTime is (600000-400000)/1000 = 200 s, and baseTime is 60000 ms
        // per cell.
        totalTime = curEvt.endTime - curEvt.startTime;
        remainTime = curEvt.endTime - TimeUtils.currentMilliseconds();
        throughTime = (int)(totalTime - remainTime) / 1000;
        baseTime = totalTime / 10;
        // Old cells' timers are stopped before the list is cleared, so the dropped components stop
        // updating.
        for (int k = 0; k < timeCells.Count; k++)
        {
            timeCells[k].stopTimer();
        }
        timeCells.Clear();
        int i = 0;
        for (i = 0; i < ui_RemainTimePanel.childCount; i++)
        {
            DestroyImmediate(ui_RemainTimePanel.GetChild(i).gameObject);
            i--;
        }

        // Ten cells each cover a tenth of the event; cell i starts at baseTime*i and is given the
        // elapsed seconds to fill itself.
        for (i = 0; i < 10; i++)
        {
            GameObject csc = UnityEngine.Object.Instantiate<GameObject>(ui_TimeCell.gameObject);
            csc.SetActive(true);
            csc.transform.SetParent(ui_RemainTimePanel);
            csc.transform.localScale = Vector3.one;
            csc.transform.localPosition = Vector3.zero;
            TimeCellComponent tcc = new TimeCellComponent();
            tcc.DoStart(csc.transform, baseTime * i, baseTime, throughTime);

            timeCells.Add(tcc);
        }
        SingletonBase<TimeInfoMgr>.Singleton.StopTimer(timeId);
        setTimeText((int)remainTime);
        // Seconds left are totalTime/1000 minus throughTime, e.g. 600 - 200 = 400 in the example
        // above.
        ui_TimeText.text = "<color=white>" + BeanFactory.getLanguageContent(10033) + "</color>  " + ((int)(totalTime / 1000 - throughTime)).CoverttoCountdown();

        // Ticks every second; the third argument is the remaining time in seconds, and the handle
        // is kept so reset and the next refresh can stop it.
        timeId = SingletonBase<TimeInfoMgr>.Singleton.AddTimer(1f, updateTime, (int)remainTime / 1000, string.Empty);
        displayMoney();

        UIScrollRectEx reListView = ui_RemainTimeListView.gameObject.GetComponent<UIScrollRectEx>();
        reDisplayList(reListView);

    }
    /// <summary>
    /// Each tick adds one elapsed second. Once past the total it shows zeros and stops its own
    /// timer; otherwise it shows the new remaining seconds. In both cases it reprices the speed-up.
    /// </summary>
    private void updateTime()
    {
        throughTime++;
        if (throughTime > totalTime / 1000)
        {
            ui_TimeText.text = "<color=white>" + BeanFactory.getLanguageContent(10033) + "</color>  " + "00:00:00";
            SingletonBase<TimeInfoMgr>.Singleton.StopTimer(timeId);
        }
        else
        {
            ui_TimeText.text = "<color=white>" + BeanFactory.getLanguageContent(10033) + "</color>  " + ((int)(totalTime / 1000 - throughTime)).CoverttoCountdown();
        }

        displayMoney();
    }
    //刷新加速用的钻石量
    private void displayMoney()
    {
        // Cost comes from the remaining seconds through getUpgradeNeedMoney. When it exceeds the
        // user's tokens the number turns red and the button image goes grey.
        int cutSec = 0;
        cutSec = (int)(totalTime / 1000 - throughTime);
        num = cutSec.getUpgradeNeedMoney();
        if (num > SingletonEx<DataMgr>.Singleton.user.token)
        {
            ui_MoneyNum.text = "<color=red>" + num.ToString() + "</color>";
            ui_ShengjiButton.gameObject.GetComponent<Image>().ImageGreyToggle(true);
        }
        else
        {
            ui_MoneyNum.text = num.ToString();
            ui_ShengjiButton.gameObject.GetComponent<Image>().ImageGreyToggle(false);
        }
    }
    //创建某个建筑所用
    private t_buildBean getBuildBean(MapBuildType type) 
    {
        // Types other than FenCheng and YaoSai look up id -1.
        int id = -1;
        switch (type)
        {
            case MapBuildType.FenCheng:
                id = 130000;
                break;
            case MapBuildType.YaoSai:
                id = 140000;
                break;
            default:
                break;
        }
        return BeanFactory.getBuildBean(id);
    }
    //设置本身的信息(ok)
    public void setBuildInfo()
    {
        // Create mode has no next level. In detail mode the next level is the bean with id
        // elementType+1. If the city is null, both beans keep the values from the previous
        // refresh.
        var model = SingletonEx<MapBuildInfoCtr>.Singleton.Model;

        MapBuildInfoHandleType handleType = model.handleType;
        switch (handleType)
        {
            case MapBuildInfoHandleType.create:
                curBuildBean = getBuildBean(model.buildType);
                nextBuildBean = null;
                break;
            case MapBuildInfoHandleType.detailInfo:
                int starId = model.starId;
                Vector2 coord = model.coord;
                City city = model.city;
                if (city != null)
                {
                    curBuildBean = BeanFactory.getBuildBean(city.elementType);
                    nextBuildBean = BeanFactory.getBuildBean(city.elementType + 1);
                }
                break;
            default:
                break;
        }
    }
    //设置状态(ok)
    public void setStatusType()
    {
        // Create maps to invalid, the status onShengji reads as a new build.
        MapBuildInfoHandleType handleType = SingletonEx<MapBuildInfoCtr>.Singleton.Model.handleType;
        switch (handleType)
        {
            case MapBuildInfoHandleType.create:
                //创建
                StatusType = BuildStatusType.invalid;
                break;
            case MapBuildInfoHandleType.detailInfo:
                //升级状态中
                if (curEvt == null)
                {//界面刷新时，不会重新赋值当前事件，此时curEvt为空
                    // With no event the building is idle and onShengji treats the button as
                    // upgrade.
                    StatusType = BuildStatusType.normal;
                }
                else
                {
                    if (curEvt.type == MapBuildEvtType.end)
                    {
                        //升级结束时，刷新整个界面
                        refreshView();
                    }
                    else
                    {
                        // Relies on MapBuildEvtType and BuildStatusType sharing numeric values for
                        // upgrade, dismantle and giveUp.
                        StatusType = (BuildStatusType)curEvt.type;
                    }
                }
                break;
            default:
                break;
        }
    }


    #endregion
    public override void AddListener()
    {
        base.AddListener();
        // Removes the handlers before adding them, so calling AddListener again does not attach
        // duplicates.
        removeListeners();
        ui_BackButton.onClick.AddListener(Back);
        ui_ShengjiButton.onClick.AddListener(onShengji);
        ui_CancelButton.onClick.AddListener(cancelUpgrade);
        ui_dismantleButton.onClick.AddListener(onDismantle);
        // The cancel-dismantle button shares cancelUpgrade; both send handlecancel.
        ui_CancelDismantleBtn.onClick.AddListener(cancelUpgrade);
    }

    private void removeListeners()
    {
        ui_BackButton.onClick.RemoveListener(Back);
        ui_ShengjiButton.onClick.RemoveListener(onShengji);
        ui_CancelButton.onClick.RemoveListener(cancelUpgrade);
        ui_dismantleButton.onClick.RemoveListener(onDismantle);
        ui_CancelDismantleBtn.onClick.RemoveListener(cancelUpgrade);
    }

    private void onShengji()
    {
        // The main button's action depends on the status set in setStatusType.
        switch (statusType)
        {
            case BuildStatusType.invalid:
                //其他建筑升级时，不是无效状态
                if (!resIsSatisfy)
                {
                    SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(10355),2f,true);//其他资源不足
                    return;
                }
                //其他建筑升级时，不是无效状态
                if (!zhenglingSatify)
                {
                    SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(20055),2f,true);//灵气不足
                    return;
                }
                showBuildSureView();
                break;
            case BuildStatusType.normal:
                // The resource checks and the upgrade request run only when the city level is 5 or
                // below; above that the click does nothing here.
                if(SingletonEx<MapBuildInfoCtr>.Singleton.Model.city.level <= 5)
                {
                    if (!resIsSatisfy)
                    {
                        SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(10356),2f,true);//其他资源不足
                        return;
                    }
                    if (!zhenglingSatify)
                    {
                        SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(20055),2f,true);//灵气不足
                        return;
                    }
                    upgradeBuild();
                }
                break;
            case BuildStatusType.create:
                break;
            case BuildStatusType.upgrade:
                // While upgrading, the same button pays tokens to finish at once.
                onCompleteUpgradeBuild(); 
                break;
            case BuildStatusType.dismantle:
                cancelDismantle();
                break;
            case BuildStatusType.giveUp:
                cancelGiveUp();
                break;
            default:
                break;
        }
    }
    //放弃升级
    public void cancelUpgrade()
    {
        // Sends handlecancel with no name; cancelGiveUp and cancelDismantle send the same request.
        SingletonEx<MapBuildInfoCtr>.Singleton.buildHandle(MapBuildHandleType.handlecancel, string.Empty);
    }
    //放弃建造
    public void cancelGiveUp()
    {
        SingletonEx<MapBuildInfoCtr>.Singleton.buildHandle(MapBuildHandleType.handlecancel, string.Empty);
    }
    //完成升级
    public void onCompleteUpgradeBuild()
    {
        if (curEvt != null)
        {
            // The price is recomputed from endTime at click time, not taken from the displayed
            // num, and the request is sent only if ToolsEx.ShowIsCanUseToken allows that amount.
            int tmpNum = ((int)curEvt.endTime.getRemainTime()).getUpgradeNeedMoney();
            if (ToolsEx.ShowIsCanUseToken(tmpNum, null))
            {
                SingletonEx<MapBuildInfoCtr>.Singleton.buildHandle(MapBuildHandleType.handleComplete, string.Empty);
            }
        }
    }

    //升级建筑
    public void upgradeBuild()
    {
        SingletonEx<MapBuildInfoCtr>.Singleton.buildHandle(MapBuildHandleType.handleupgrade, string.Empty);
    }
    //打开动画
    private void openWithAni()
    {
        ToolsEx.showViewWithAni(ui_MapBuildInfoView.gameObject);
    }
    public override void Back()
    {
        base.Back();
        fadeView(true);
        // Removes listeners and stops the countdown before the view is popped, so no tick runs on
        // a closed view.
        reset();
        SingletonEx<CommonCtr>.Singleton.hideAllPopUpView();
        // The callback runs closeCallback at most once and then clears it.
        SingletonTemplate<UIMgr>.Singleton.PopView(true, () =>
        {
            if (closeCallback != null)
            {
                closeCallback();
                closeCallback = null;
            }
        });
    }

    private void onBackToRootView()
    {
        // Closes this view first, then asks the building interface controller to go back as well.
        Back();
        SingletonEx<BuildingInterfaceCtr>.Singleton.onBack();
    }

    //重置
    private void reset()
    {
        // Shared by Back and OnDestroy; stopping the timer again is harmless because the same
        // handle is passed each time.
        removeListeners();
        SingletonBase<TimeInfoMgr>.Singleton.StopTimer(timeId);
    }
    public void onDismantle()
    {
        showDismantleSureView();
    }
    #region 二级界面
    //显示建筑确认建造界面
    private void showBuildSureView()
    {
        string txt = BeanFactory.getLanguageContent(30012); 
        // okBuild runs on confirm; the cancel callback does nothing, so declining only closes the
        // popup.
        SingletonEx<CommonCtr>.Singleton.ShowThirdView<Transform>(txt, ui_buildSureView.transform, PopupBtnType.DoubleBtn, null,okBuild, null, cancelBuildCallBack,null);
    }
    public void cancelBuildCallBack()
    {
    }
    //建造建筑
    public void okBuild()
    {
        TileTypeEnum tileType = TileTypeEnum.invalid;

        switch (model.buildType)
        {
            case MapBuildType.FenCheng:
                tileType = TileTypeEnum.FenJiDi;
                break;
            case MapBuildType.YaoSai:
                tileType = TileTypeEnum.BingZhan;
                break;
            default:
                break;
        }

        // The default name is the bean name plus the count of cities of that tile type plus one,
        // e.g. two existing cities give name+"3". A typed name replaces it.
        int cityIndex = SingletonEx<DataMgr>.Singleton.getCityByType(tileType).Count + 1;

        //根据输入的名字和生成的标志符，合成一个city名字
        string cityName = curBuildBean.name + cityIndex.ToString();
        if (!string.IsNullOrEmpty(ui_nameInputField.text))
        {
            cityName = ui_nameInputField.text;
        }

        SingletonEx<MapBuildInfoCtr>.Singleton.buildHandle(MapBuildHandleType.handlebuild, cityName);
        AudioAssetManager.Singleton.PlaySoundById(2, 2, false);
        //建完后，关闭，并关闭二级界面
        SingletonEx<CommonCtr>.Singleton.hidePopUpView();
        SingletonTemplate<UIMgr>.Singleton.PopView(false);
    }

    #endregion

    #region 拆除二级界面
    //显示建筑确认拆除界面
    private void showDismantleSureView()
    {
        string txt = BeanFactory.getLanguageContent(10066);
        SingletonEx<CommonCtr>.Singleton.ShowThirdView<Transform>(txt, ui_dismantleSureView.transform, PopupBtnType.DoubleBtn, null,okDismantle,null, null, null);
    }

    //取消拆除
    public void cancelDismantle()
    {
        SingletonEx<MapBuildInfoCtr>.Singleton.buildHandle(MapBuildHandleType.handlecancel, string.Empty);
    }
    //确定拆除
    public void okDismantle()
    {
        // Sends the dismantle request and closes the confirm popup; the view stays open.
        SingletonEx<MapBuildInfoCtr>.Singleton.buildHandle(MapBuildHandleType.handledismantle, string.Empty);

        SingletonEx<CommonCtr>.Singleton.hidePopUpView();
    }
    #endregion
    private void fadeView(bool isFade)
    {
        if (isFade)
        {
        }

    }

}
