/*
 * Drives the city management screen shown over the region map: it shows one of the player's cities
 * at a time, with its resources, durability, troop list, build queue and a redeem button, and lets
 * the player switch cities and open a five-section city overview. All city data comes from
 * `SingletonEx<BuildingInterfaceCtr>.Singleton.Model`, whose `curStarCities` list and `curIndex`
 * are read by nearly every display method, so `curIndex` must be a valid index before any refresh
 * runs. `OnLoadCompleted` registers the view with that controller, builds the city buttons and
 * first troop list, and fades the panels in. Switching cities changes `curIndex`, then rebuilds
 * the troop list in a second GameObject and swaps it in with a slide. `Back` fades the panels out
 * and then calls `closeView`, which pops the view.
 */
using Data.Beans;
using DG.Tweening;
using Message;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class BuildingInterfaceView : UIView
{
    #region 上

    public Transform ui_BuildingInterfaceView;

    public DuilieListComponent queneListCom;

    public Transform ui_PanelDown;
    public MainCityShrinkFunction ui_DownBarBg;
    public Transform ui_DownListPlane;
    public Transform ui_DownListView;
    public Transform ui_DownListPanel;
    /// <summary>
    /// Scroll view that currently shows the selected city's troops; it is a copy of
    /// `ui_TroopsScrollView` created on first use by `displayTroopView`, and it trades places with
    /// `TempTroopsList` after each city-switch slide.
    /// </summary>
    private GameObject CurTroopsList;
    /// <summary>
    /// Off-screen copy of `ui_TroopsScrollView` that receives the next city's troops before sliding
    /// in; once a slide finishes it holds the previous list, parked one panel width to the right.
    /// </summary>
    private GameObject TempTroopsList;
    //当前城市兵种信息
    public Text ui_NaijiuNum;
    public Text ui_BingliNum;
    public Text ui_YubeibingNum;
    public Image ui_NaijiuIcon;
    public Image ui_BingliIcon;
    public Image ui_YubeibingIcon;
    //各种信息底图
    public Transform ui_NaijiuImage;
    public Transform ui_BingliImage;
    public Transform ui_YubeibingImage;
    //兵种
    public Transform ui_TroopItem;
    public Transform ui_TroopsContent;
    public Transform ui_TroopsScrollView;

    public Button ui_AddMoneyButton;
    public Button ui_ZonglanButton;
    public Text ui_GoldText;
    public Text ui_MoneyText;
    public Text ui_ZonglanText;

    public Transform ui_PanelQueue;
    public Image ui_SteelIcon;
    public Image ui_CrystalIcon;
    public Image ui_HydrogenIcon;
    public Image ui_WaterIcon;

    public Transform ui_PanelTop;
    public Text ui_SteelText;
    public Text ui_CrystalText;
    public Text ui_HydrogenText;
    public Text ui_WaterText;
    public Button ui_BackButton;
    public Button ui_ResourceButton;

    /// <summary>
    /// 头像
    /// </summary>
    public Button ui_avatarBg;
    public Button ui_avatarIcon;
    public Transform ui_MissionTip;
    public Text ui_MissionTipNum;
    public Button ui_FrameButton;
    public Text ui_nameText;

    #endregion 上

    #region 中
    public Transform ui_PanelMiddle;
    public Text ui_BuildingName;
    public Text ui_BuildingInfoText;
    public Button ui_NextButton;
    public Button ui_LastButton;
    public Button ui_NameButton;
    public Button ui_ShuomingButton;
    public Button ui_BuildingInfoButton;
    public Button ui_ShuhuiBtn;
    public Text ui_ShuihuiText;
    public Text ui_FreeRestTime;
    public Text ui_DingweiText;
    public Transform ui_CityButton;
    public Transform ui_CitysScrollContent;
    public UIScrollRectEx ui_CitysScrollView;
    #endregion 中

    #region 下

    public Transform ui_PanelCityOverview;
    public Button ui_BackToMainButton;
    public Transform ui_PanelCity;
    public Transform ui_PanelJingji;
    public Transform ui_PanelBudui;
    public Transform ui_PanelBianzhi;
    public Transform ui_PanelChengfang;
    /// <summary>
    /// 城区
    /// </summary>
    public UIScrollRectEx ui_PanelCtyList;

    /// <summary>
    /// 经济
    /// </summary>
    public UIScrollRectEx ui_PanelJingjiList;

    /// <summary>
    /// 部队
    /// </summary>
    public UIScrollRectEx ui_PanelBuduiList;

    /// <summary>
    /// 编制
    /// </summary>
    public UIScrollRectEx ui_PanelBianzhiList;

    /// <summary>
    /// 城防
    /// </summary>
    public UIScrollRectEx ui_PanelChengfangList;

    public Transform ui_PanelCityContent;
    public Text ui_KuojianText;
    public Text ui_MainCityText;
    public Text ui_NaijiuText;

    public Transform ui_PanelJingjiContent;
    public Text ui_JingjiText;
    public Text ui_CangkuText;
    public Text ui_SteelChanliangText;
    public Text ui_CrystalChanliangText;
    public Text ui_HChanliangText;
    public Text ui_WaterChanliangText;
    public Text ui_TaxText;

    public Transform ui_PanelBuduiContent;
    public Text ui_BuduiText;
    public Text ui_BuduiNumText;
    public Text ui_BingliNunText;
    public Text ui_ZhengbingDuilieText;

    public Transform ui_PanelBianzhiContent;
    public Text ui_BianzhiText;
    public Text ui_BianzhiNumText;
    public Text ui_XingqiujiudianLvText;
    public Text ui_XingjijiudianLvText;

    public Transform ui_PanelChengfangContent;
    public Text ui_ChengfangText;
    public Text ui_chengquNaijiuText;
    public Text ui_ShouchengBingliText;

    #endregion 下

    /// <summary>
    /// 当前选择的城市的信息
    /// </summary>
    private CityTroopItem tempCityInfo;

    /// <summary>
    /// Troop list component for the list now on screen; it is replaced on every rebuild, and
    /// `updateTroopListComp` refreshes whichever one was stored last.
    /// </summary>
    private TroopsListComponent curCityTroopListComp;

    /// <summary>
    /// One button component per entry of `curStarCities`, in the same order, so position i in this
    /// list matches city index i in the model.
    /// </summary>
    private List<CityButtonComponent> cityButtonList;

    public Transform ui_ShuhuiPanel;

    /// <summary>
    /// Controller for `ui_ShuhuiPanel`; it is created once in `OnLoadCompleted` and is told about
    /// redeem results through the two `refreshShuhui` overloads.
    /// </summary>
    private ShuhuiComp shuhuiComp;

    /// <summary>
    /// Handle of the running redeem countdown timer, kept so that each redisplay or close can stop
    /// the earlier timer before another one starts.
    /// </summary>
    private long shuhuiTimeId;

    /// <summary>
    /// Seconds left until `redeemDeadline`; `displayTime` lowers it by one on each call.
    /// </summary>
    private long remainTime; 

    /// <summary>
    /// Called once by `closeView` and then cleared, so a callback that is set once runs at most
    /// once per close.
    /// </summary>
    public UnityAction closeCallback;

    //初始化
    public override void OnLoadCompleted()
    {
        // Base setup runs first. `AutoSetGoProperty` is called before any `ui_` field is used, and
        // the view is registered on the controller before the display methods run, because they
        // read the controller's model.
        base.OnLoadCompleted();

        AutoSetGoProperty(this);
        SingletonEx<BuildingInterfaceCtr>.Singleton.view = this;
        SingletonEx<BuildingInterfaceCtr>.Singleton.IsShowing = true;
        RootObject.SetActive(true);
        GameObjectExtension.getComponent<Canvas>(ui_BuildingInterfaceView.gameObject).worldCamera = SingletonEx<CommonCtr>.Singleton.view.ui_Camera_MainUI;
        // The bottom info bar has horizontal scrolling turned off; `displayDownView` resizes it to
        // fit its contents instead.
        ui_DownListView.gameObject.GetComponent<ScrollRect>().horizontal = false;

        ui_MainCityText.text = BeanFactory.getLanguageContent(10239);// "城区";
        ui_JingjiText.text = BeanFactory.getLanguageContent(10240); //"经济";
        ui_BuduiText.text = BeanFactory.getLanguageContent(10241); //"部队";
        ui_BianzhiText.text = BeanFactory.getLanguageContent(10242); //"编制";
        ui_ChengfangText.text = BeanFactory.getLanguageContent(10243); //"城防";

        SingletonTemplate<Res>.Singleton.SetImageSprite(this.ui_SteelIcon, BeanFactory.getIconNameBeanById(1).pic);
        SingletonTemplate<Res>.Singleton.SetImageSprite(this.ui_CrystalIcon, BeanFactory.getIconNameBeanById(2).pic);
        SingletonTemplate<Res>.Singleton.SetImageSprite(this.ui_HydrogenIcon, BeanFactory.getIconNameBeanById(3).pic);
        SingletonTemplate<Res>.Singleton.SetImageSprite(this.ui_WaterIcon, BeanFactory.getIconNameBeanById(4).pic);

        // The redeem panel component is started here, before `displayView`, because
        // `displayShuhui` and `onShuhui` rely on it.
        this.shuhuiComp = new ShuhuiComp();
        this.shuhuiComp.DoStart(this.ui_ShuhuiPanel.gameObject);

        // Order matters here: `displayView` and `displayMiddlePanel` both index `curStarCities`
        // with `curIndex`, and `displayMiddlePanel` creates `CurTroopsList`, which the later
        // city-switch slides need. `tempCityInfo` is assigned only after these calls, and
        // `EnterYaoSai` reads it.
        displayTaskCompNum();
        displayView();
        displayMiddlePanel();
        tempCityInfo = SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curStarCities[SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curIndex];
        SingletonTemplate<Res>.Singleton.SetImageSprite(this.ui_NameButton.image, "chuzheng_tishitiao");
        RegionMapManager.Singleton.ShowInfoTag(false, false);
        // `fadeView(false)` fades the four main panels in over 0.4 seconds and hides
        // `ui_FrameButton` once the fade ends.
        fadeView(false);

    }

    /// <summary>
    /// 打开界面
    /// </summary>
    public override void AddListener()
    {
        // Wires the buttons and subscribes to five global events; each of those five subscriptions
        // is removed again in `OnDestroy`.
        base.AddListener();
        this.ui_BackButton.onClick.AddListener(this.Back);
        this.ui_ResourceButton.onClick.AddListener(this.OnResource);
        this.ui_NameButton.onClick.AddListener(this.OnShuoming);
        this.ui_ShuomingButton.onClick.AddListener(this.OnShuoming);
        this.ui_BuildingInfoButton.onClick.AddListener(this.OnBuildingInfo);
        this.ui_AddMoneyButton.onClick.AddListener(this.OnAddMoney);
        this.ui_ZonglanButton.onClick.AddListener(this.OnZonglan);
        this.ui_BackToMainButton.onClick.AddListener(this.OnbackMain);
        this.ui_avatarBg.onClick.AddListener(this.OnMission);
        this.ui_avatarIcon.onClick.AddListener(this.OnMission);
        this.ui_ShuhuiBtn.onClick.AddListener(this.onShuhui);

        // The overview panel and its back button start hidden; `OnZonglan` shows them and
        // `fadeOverView(true)` hides them again.
        this.ui_BackToMainButton.gameObject.SetActive(false);
        ui_PanelCityOverview.gameObject.SetActive(false);
        SingletonTemplate<GlobalED>.Singleton.ED.addListener(EventConst.E_HeroStatus_Recruit, this.updateRes);
        SingletonTemplate<GlobalED>.Singleton.ED.addListener(EventConst.E_DuilieListChange, this.updateTroopListComp);

        SingletonTemplate<GlobalED>.Singleton.ED.addListener(EventConst.E_TaskCount, this.refreshTaskCompNum);
        SingletonTemplate<GlobalED>.Singleton.ED.addListener(EventConst.E_TroopCountChange, this.updateTroop);
        SingletonTemplate<GlobalED>.Singleton.ED.addListener(EventConst.E_RefreshSelectBg, this.refreshSelectBg);
    }

    //关闭界面
    public override void OnDestroy()
    {
        // Removes the global event subscriptions so that events raised after the view is gone do
        // not call handlers on a destroyed object, then clears the building highlight on the map.
        base.OnDestroy();

        this.ui_BackToMainButton.onClick.RemoveListener(this.OnbackMain);

        SingletonTemplate<GlobalED>.Singleton.ED.removeListener(EventConst.E_HeroStatus_Recruit, this.updateRes);
        SingletonTemplate<GlobalED>.Singleton.ED.removeListener(EventConst.E_DuilieListChange, this.updateTroopListComp);
        SingletonTemplate<GlobalED>.Singleton.ED.removeListener(EventConst.E_TaskCount, this.refreshTaskCompNum);
        SingletonTemplate<GlobalED>.Singleton.ED.removeListener(EventConst.E_TroopCountChange, this.updateTroop);
        SingletonTemplate<GlobalED>.Singleton.ED.removeListener(EventConst.E_RefreshSelectBg, this.refreshSelectBg);
        this.ui_ShuhuiBtn.onClick.RemoveListener(this.onShuhui);
        this.ui_avatarBg.onClick.RemoveListener(this.OnMission);
        this.ui_avatarIcon.onClick.RemoveListener(this.OnMission);
        SingletonEx<RegionMapviewCtr>.Singleton.view.tileMenu.hideBuildSelectBg();
    }

    /// <summary>
    /// Called after a redeem succeeds: it stops the countdown, hides the redeem button, and lets
    /// the redeem panel show its success state only if that panel is open.
    /// </summary>
    public void refreshShuhui()
    {
        SingletonBase<TimeInfoMgr>.Singleton.StopTimer(this.shuhuiTimeId);
        this.ui_ShuhuiBtn.gameObject.SetActive(false);
        if (this.ui_ShuhuiPanel.gameObject.activeSelf)
        {
            this.shuhuiComp.onShuhuiSuc();
        }
    }
    /// <summary>
    /// While `redeemDeadline` is still in the future, this opens the redeem panel. Once it has
    /// passed, it sends a free redeem request at once, with four entries of amount 0 for steel,
    /// crystal, H and water, in that order.
    /// </summary>
    private void onShuhui()
    {
        if (SingletonEx<DataMgr>.Singleton.user.redeemDeadline - TimeUtils.currentMilliseconds(false) > 0)
        {
            this.shuhuiComp.displayView();
        }
        else
        {
            List<ExchangeData> exchangeDataList = new List<ExchangeData>();
            for (int i = 0; i < 4; i++)
            {
                ExchangeData exchangeData = new ExchangeData();
                exchangeData.num = 0;
                if (i == 0)
                {
                    exchangeData.type = EnumResourceType.steel;
                }
                else if (i == 1)
                {
                    exchangeData.type = EnumResourceType.crystal;
                }
                else if (i == 2)
                {
                    exchangeData.type = EnumResourceType.H;
                }
                else if (i == 3)
                {
                    exchangeData.type = EnumResourceType.water;
                }
                exchangeDataList.Add(exchangeData);
            }
            SingletonEx<ReqCtr>.Singleton.reqShuhui(EnumShuhuiType.free, exchangeDataList);
        }
    }

    /// <summary>
    /// Passes a single resource type to the redeem panel so that it updates that resource's entry.
    /// </summary>
    public void refreshShuhui(EnumResourceType type)
    {
        this.shuhuiComp.refreshView(type);
    }

    //打开任务界面
    private void OnMission()
    {
    }

    /// <summary>
    /// Handler for `E_TaskCount`; it ignores the event data and recounts.
    /// </summary>
    private void refreshTaskCompNum(BaseEvent evt)
    {
        displayTaskCompNum();
    }

    /// <summary>
    /// Counts the finished entries in `taskListDic`. With at least one, the count is written into
    /// the tip text; with none, the tip object is hidden.
    /// </summary>
    private void displayTaskCompNum()
    {
        int num = 0;
        foreach (TaskInfo itemtask in SingletonEx<DataMgr>.Singleton.taskListDic.Values)
        {
            if (itemtask.isFinished)
            {
                num++;
            }
        }
        if (num > 0)
        {
            this.ui_MissionTipNum.text = num.ToString();
        }
        else
        {
            this.ui_MissionTip.gameObject.SetActive(false);
        }
    }

    //刷新资源显示
    void updateRes(BaseEvent basevent = null)
    {
        // Handler for `E_HeroStatus_Recruit`; only the top resource bar is redrawn.
        displayUpPanel();
    }

    //刷新当前建筑所属城市兵种信息
    private void updateTroopListComp(BaseEvent basevent = null)
    {
        // Handler for `E_DuilieListChange`: it refreshes the troop list now on screen, redraws the
        // bottom bar, and recomputes `ArmyConfigCtr`'s city troops from the selected city's troop
        // list.
        curCityTroopListComp.refreshTroopList();
        displayDownView();

        SingletonEx<ArmyConfigCtr>.Singleton.Model.curCityTroops = SingletonEx<ArmyConfigCtr>.Singleton.filterCityArmy(SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curStarCities[SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curIndex].troops);
    }

    //刷新兵种信息
    private void updateTroop(BaseEvent evt = null)
    {
        // The rebuild runs only when an event object is passed, so a bare call does nothing. A
        // fresh `CityTroopGroup(-1)` replaces `curStarCities` while `curIndex` stays the same, so
        // the index now points into the new list and must still be in range.
        if (evt != null)
        {
            CityTroopGroup ctg = new CityTroopGroup(-1);
            SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curStarCities = ctg.cityTroop;
            CityTroopItem curCty = SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curStarCities[SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curIndex];
            displayTroopView();
        }
    }

    /// <summary>
    /// After the base back handling, `fadeView(true)` fades out and moves the camera, and its
    /// fade-completion callback performs the actual close.
    /// </summary>
    public override void Back()
    {
        base.Back();
        fadeView(true);
    }

    //资源页面
    private void OnResource()
    {
        Debug.LogError("资源");
    }

    //切换下一个城市
    private void OnNext()
    {
        // Moves on only if another city follows; at the last city the click does nothing.
        if (SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curIndex + 1 < SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curStarCities.Count)
        {
            SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curIndex++;
            MoveTroopList();
        }
    }

    //切换上一个城市
    private void OnLast()
    {
        // Moves back only from index 1 or higher, so at index 0 the click does nothing.
        if (SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curIndex > 0)
        {
            SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curIndex--;
            MoveTroopList();
        }
    }

    /// <summary>
    /// Animated city change: selecting the city that is already current returns early, so no slide
    /// is started. Otherwise it updates the index and `tempCityInfo`, highlights the button, and
    /// slides in the new troop list over one second.
    /// </summary>
    public void refreshCurCity(int curCityIndex)
    {
        if (curCityIndex == SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curIndex)
        {
            return;
        }
        SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curIndex = curCityIndex;
        tempCityInfo = SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curStarCities[SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curIndex];
        displayCurCity(curCityIndex);
        MoveTroopList();
    }

    /// <summary>
    /// Same as `refreshCurCity`, except that it uses `switchCityRefreshData`, which does the list
    /// swap and camera move with zero duration.
    /// </summary>
    public void switchCity(int curCityIndex)
    {
        if (curCityIndex == SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curIndex)
        {
            return;        }
        SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curIndex = curCityIndex;
        tempCityInfo = SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curStarCities[SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curIndex];
        displayCurCity(curCityIndex);
        switchCityRefreshData();
    }

    //刷新城市数据
    public void switchCityRefreshData()
    {
        // The new list is placed one `ui_PanelDown` width to the right of the template's position.
        // For example, with a width of 720 and a template x of 0, it starts at 720. The current
        // list then moves to -720 while the new one moves to x 0, both instantly here.
        Vector3 troopScrooPos = this.ui_TroopsScrollView.transform.localPosition;
        if (this.TempTroopsList == null)
        {
            this.TempTroopsList = GameObject.Instantiate(this.ui_TroopsScrollView.gameObject);
            this.TempTroopsList.transform.SetParent(this.ui_PanelDown);
        }
        this.TempTroopsList.transform.localScale = this.ui_TroopsScrollView.transform.localScale;
        this.TempTroopsList.transform.localPosition = new Vector3(this.ui_PanelDown.gameObject.GetComponent<RectTransform>().rect.width + troopScrooPos.x, troopScrooPos.y, troopScrooPos.z);
        TroopsListComponent comp = new TroopsListComponent();
        comp.DoStart(this.TempTroopsList.transform, this.ui_TroopItem);
        comp.showData(SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curStarCities[SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curIndex]);
        this.curCityTroopListComp = comp;
        this.TempTroopsList.SetActive(true);
        CityTroopItem curCity = SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curStarCities[SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curIndex];

        // If the city's view height differs from the map camera height, that height is used as is.
        // If the two are equal, it is lowered by 3.9; for example, 20 and 20 give 16.1.
        Vector3 viewPos = RegionMapManager.Singleton.PointToViewPos(curCity.city.coord);
        float moveH = viewPos.y != RegionMapManager.Singleton.CurMapCameraH ? viewPos.y : viewPos.y - 3.9f;
        RegionMapManager.Singleton.DoCameraMove(new Vector3(viewPos.x, moveH, viewPos.z), 0f);


        // The swap happens in the completion callback, so until then `CurTroopsList` still refers
        // to the outgoing list. After the swap, the outgoing list becomes `TempTroopsList` and is
        // parked to the right, ready for the next switch.
        CurTroopsList.gameObject.GetComponent<RectTransform>().DOLocalMoveX(-this.ui_PanelDown.gameObject.GetComponent<RectTransform>().rect.width, 0).OnComplete(() =>
        {
            GameObject temp = CurTroopsList;
            CurTroopsList = TempTroopsList;
            TempTroopsList = temp;
            TempTroopsList.transform.localPosition = new Vector3(this.ui_PanelDown.gameObject.GetComponent<RectTransform>().rect.width + troopScrooPos.x, troopScrooPos.y, troopScrooPos.z);
        });
        this.TempTroopsList.gameObject.GetComponent<RectTransform>().DOLocalMoveX(0, 0);

        // The rest of the screen is redrawn for the new `curIndex` after the list swap has been
        // set up.
        displayView();
    }

    //根据部队所在城市id变更当前城市信息
    public void getCurCityIdx(int troopCityId)
    {
        // Matches the city by `city.uId` against the troop's city id and selects it through
        // `refreshCurCity`. If no city matches, nothing changes.
        for (int i = 0; i < SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curStarCities.Count; i++)
        {
            CityTroopItem temp = SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curStarCities[i];
            if (temp.city.uId == troopCityId)
            {
                refreshCurCity(i);
            }
        }
    }


    /// <summary>
    /// Only the button whose position equals the index is marked selected; an index outside the
    /// list leaves every button unselected.
    /// </summary>
    private void displayCurCity(int curCityIndex)
    {
        for (int i = 0; i < this.cityButtonList.Count; i++)
        {
            if (i == curCityIndex)
            {
                this.cityButtonList[i].refreshCitySelectStatus(true);
            }
            else
            {
                this.cityButtonList[i].refreshCitySelectStatus(false);
            }
        }
    }

    //兵种信息动态加载
    private void MoveTroopList()
    {
        // Animated form of `switchCityRefreshData`: the camera moves over 0.5 seconds, and both
        // lists slide over 1 second.
        Vector3 troopScrooPos = this.ui_TroopsScrollView.transform.localPosition;
        if (this.TempTroopsList == null)
        {
            this.TempTroopsList = GameObject.Instantiate(this.ui_TroopsScrollView.gameObject);
            this.TempTroopsList.transform.SetParent(this.ui_PanelDown);
        }
        this.TempTroopsList.transform.localScale = this.ui_TroopsScrollView.transform.localScale;
        this.TempTroopsList.transform.localPosition = new Vector3(this.ui_PanelDown.gameObject.GetComponent<RectTransform>().rect.width + troopScrooPos.x, troopScrooPos.y, troopScrooPos.z);
        TroopsListComponent comp = new TroopsListComponent();
        comp.DoStart(this.TempTroopsList.transform, this.ui_TroopItem);
        comp.showData(SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curStarCities[SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curIndex]);
        this.curCityTroopListComp = comp;
        this.TempTroopsList.SetActive(true);
        CityTroopItem curCity = SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curStarCities[SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curIndex];

        Vector3 viewPos = RegionMapManager.Singleton.PointToViewPos(curCity.city.coord);
        float moveH = viewPos.y != RegionMapManager.Singleton.CurMapCameraH ? viewPos.y : viewPos.y - 3.9f;
        RegionMapManager.Singleton.DoCameraMove(new Vector3(viewPos.x, moveH, viewPos.z), 0.5f);


        CurTroopsList.gameObject.GetComponent<RectTransform>().DOLocalMoveX(-this.ui_PanelDown.gameObject.GetComponent<RectTransform>().rect.width, 1).OnComplete(() =>
        {
            GameObject temp = CurTroopsList;
            CurTroopsList = TempTroopsList;
            TempTroopsList = temp;
            TempTroopsList.transform.localPosition = new Vector3(this.ui_PanelDown.gameObject.GetComponent<RectTransform>().rect.width + troopScrooPos.x, troopScrooPos.y, troopScrooPos.z);
        });
        this.TempTroopsList.gameObject.GetComponent<RectTransform>().DOLocalMoveX(0, 1);

        // `fadeOutAndIn` fades the other panels out for 0.5 seconds and back in for 0.5 seconds,
        // matching the one-second slide, while `ui_PanelDown` stays visible so that the slide can
        // be seen.
        displayView();
        fadeOutAndIn();
    }

    //玩法说明
    private void OnShuoming()
    {
        // Chooses the help text id from the selected city's tile type, with ShaoSuo and BaoLei
        // sharing one text. For any other tile type it returns without showing a tip.
        Message.City rCity = SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curStarCities[SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curIndex].city;
        TileTypeEnum type = RegionMapManager.Singleton.GetMapElementTypeById(rCity.elementType);
        int contentId = 0;
        switch (type)
        {
            case TileTypeEnum.ZhuJiDi:
                contentId = 19815001;
                break;
            case TileTypeEnum.FenJiDi:
                contentId = 19815011;
                break;
            case TileTypeEnum.BingZhan:
                contentId = 19815010;
                break;
            case TileTypeEnum.ShaoSuo:
            case TileTypeEnum.BaoLei:
                contentId = 19815012;
                break;
            default:
                return;
        }
        SingletonEx<CommonCtr>.Singleton.showTextTipWithNOBtn(19815009, contentId);
    }

    //进入建筑管理
    private void OnBuildingInfo()
    {
        // ZhuJiDi and FenJiDi cities open the building tree with the city's building list and city
        // object. Every other tile type goes to the map building detail view through
        // `EnterYaoSai`.
        Message.City rCity = SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curStarCities[SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curIndex].city;
        TileTypeEnum type = RegionMapManager.Singleton.GetMapElementTypeById(rCity.elementType);
        if (type == TileTypeEnum.ZhuJiDi || type == TileTypeEnum.FenJiDi)//城建
        {
            SingletonEx<BuildingTreeCtr>.Singleton.SetBuildingList(SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curStarCities[SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curIndex].city.buildingList);
            SingletonEx<BuildingTreeCtr>.Singleton.Model.city = SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curStarCities[SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curIndex].city;
            // The region map is hidden only once the pushed view reports that it is loaded.
            SingletonTemplate<UIMgr>.Singleton.PushView<BuildingTreeView>(true, LoadingType.invalid, (UnityAction<View>)((view) =>
            {
                SingletonEx<RegionMapviewCtr>.Singleton.isHideMap(true);
            }));
        }
        else
        {
            EnterYaoSai();
        }
    }

    /// <summary>
    /// Uses `tempCityInfo`, which `OnLoadCompleted` and the two city-change methods set, rather
    /// than reading `curIndex` again.
    /// </summary>
    private void EnterYaoSai()
    {
        int starId = tempCityInfo.city.starId;
        Vector2 coord = tempCityInfo.city.coord.pointToVec2();
        SingletonEx<MapBuildInfoCtr>.Singleton.setModel(starId, coord, MapBuildInfoHandleType.detailInfo, MapBuildType.YaoSai);
        SingletonTemplate<UIMgr>.Singleton.PushView<MapBuildInfoView>(true, LoadingType.invalid, (UnityAction<View>)((view) =>
        {
            SingletonEx<RegionMapviewCtr>.Singleton.isHideMap(true);
        }));

    }

    //添加战备队列时间
    private void OnAddMoney()
    {
    }

    /// <summary>
    /// Fills the overview texts for the selected city and then fades the main panels out in its
    /// favour. Only ZhuJiDi and FenJiDi cities get the economy, troop, formation and defense
    /// sections.
    /// </summary>
    private void OnZonglan()
    {
        this.ui_PanelCityOverview.gameObject.SetActive(true);
        CityTroopItem curCity = SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curStarCities[SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curIndex];
        TileTypeEnum type = RegionMapManager.Singleton.GetMapElementTypeById(curCity.city.elementType);
        int curDurability = SingletonEx<DataMgr>.Singleton.getMapTileDurability(curCity.city.starId, curCity.city.coord);
        t_guardBean guardCfg = BeanFactory.getGuardBean(curCity.city.elementType);
        CityBuff cityBuff = SingletonEx<DataMgr>.Singleton.getCityBuff(curCity.city.uId);
        if (type == TileTypeEnum.ZhuJiDi || type == TileTypeEnum.FenJiDi)
        {
            int guardDurability = 0;
            if (guardCfg != null)
            {
                guardDurability = guardCfg.durability;
            }
            // Maximum durability is the city buff's `centerDurability` plus the guard config's
            // durability, with either part counting as 0 when missing. For example, 5000 plus 3000
            // with a current value of 6200 shows "6200/8000".
            int maxDurability = (cityBuff != null ? cityBuff.centerDurability : 0) + guardDurability;
            this.ui_NaijiuText.text = BeanFactory.getLanguageContent(10028) + "<color=white> " + curDurability + "/" + maxDurability + "</color>";
            if (cityBuff != null)
            {
                this.ui_chengquNaijiuText.text = BeanFactory.getLanguageContent(10244) + "<color=white>  +" + cityBuff.cityDurability + "</color>";
                this.ui_ShouchengBingliText.text = BeanFactory.getLanguageContent(10245) + "<color=white>  " + cityBuff.defenseTroops + "</color>";
            }
            else
            {
                this.ui_chengquNaijiuText.text = BeanFactory.getLanguageContent(10244) + "<color=white>  +0</color>";
                this.ui_ShouchengBingliText.text = BeanFactory.getLanguageContent(10245) + "<color=white>  0</color>";
            }
            int level = 0;
            // Buildings are grouped by `cId / 100` using integer division. For example, `cId`
            // 60412 gives 604 and fills `ui_CangkuText`. If several buildings fall into one group,
            // the last one in `buildingList` sets the text.
            for (int i = 0; i < curCity.city.buildingList.Count; i++)
            {
                Building b = curCity.city.buildingList[i];
                t_buildingBean info = BeanFactory.getBuildingInfoBean(b.cId);
                if (b.cId / 100 == 604)
                {
                    this.ui_CangkuText.text = BeanFactory.getLanguageContent(10246) + "<color=white>  " + info.numberDesc11 + "</color>";
                }
                if (b.cId / 100 == 605)
                {
                    this.ui_SteelChanliangText.text = BeanFactory.getLanguageContent(10247) + "<color=white>  " + info.numberDesc11 + "</color>";
                }
                if (b.cId / 100 == 606)
                {
                    this.ui_CrystalChanliangText.text = BeanFactory.getLanguageContent(10248) + "<color=white>  " + info.numberDesc11 + "</color>";
                }
                if (b.cId / 100 == 608)
                {
                    this.ui_HChanliangText.text = BeanFactory.getLanguageContent(10249) + "<color=white>  " + info.numberDesc11 + "</color>";
                }
                if (b.cId / 100 == 609)
                {
                    this.ui_WaterChanliangText.text = BeanFactory.getLanguageContent(10250) + "<color=white>  " + info.numberDesc11 + "</color>";
                }
                if (b.cId / 100 == 610)
                {
                    // The level text is shown only for a level above 0 and is hidden otherwise.
                    if (info.level > 0)
                    {
                        level++;
                        this.ui_XingqiujiudianLvText.gameObject.SetActive(true);
                        this.ui_XingqiujiudianLvText.text = info.name + "<color=white>  Lv" + info.level + "</color>";
                    }
                    else
                    {
                        this.ui_XingqiujiudianLvText.gameObject.SetActive(false);
                    }
                }
                if (b.cId / 100 == 616)
                {
                    if (info.level > 0)
                    {
                        level++;
                        this.ui_XingjijiudianLvText.gameObject.SetActive(true);
                        this.ui_XingjijiudianLvText.text = info.name + "<color=white>  Lv" + info.level + "</color>";
                    }
                    else
                    {
                        this.ui_XingjijiudianLvText.gameObject.SetActive(false);
                    }
                }
            }
            // Values from `cityBuff` fall back to "0" when the city has no buff entry.
            this.ui_BianzhiNumText.text = BeanFactory.getLanguageContent(10255) + "<color=white>  " + (cityBuff != null ? cityBuff.forward.ToString() : "0") + "</color>";
            TaxViewInfo taxViewInfo = SingletonEx<DataMgr>.Singleton.taxViewInfo;
            // The tax figure adds the player's taxed city count and taxed NPC count from
            // `taxViewInfo`, so it does not depend on the selected city.
            int count = taxViewInfo.curTaxCityNum + taxViewInfo.curTaxNPCNum;
            this.ui_TaxText.text = BeanFactory.getLanguageContent(10251) + "<color=white>  " + count + "</color>";
            int maxCount = cityBuff != null ? cityBuff.troopsCount : 0;
            int num = 0;
            // Only troops with hero data count toward the troop number, and that number is shown
            // against the buff's `troopsCount`. For example, 3 troops with heroes out of a limit
            // of 5 shows "3/5".
            for (int i = 0; i < curCity.troops.Count; i++)
            {
                TroopItem tempTroop = curCity.troops[i];
                if (tempTroop.showHeroData != null)
                {
                    num++;
                }
            }
            this.ui_BuduiNumText.text = BeanFactory.getLanguageContent(10252) + "<color=white>  " + num + "/" + maxCount + "</color>";
            this.ui_BingliNunText.text = BeanFactory.getLanguageContent(10253) +  "<color=white> " + jisuanbingli().ToString() + "</color>";
            // The draft queue shows the number of the city's draft events against the buff's
            // `draftQueue` capacity.
            this.ui_ZhengbingDuilieText.text = BeanFactory.getLanguageContent(10254) + "<color=white> " + SingletonEx<DataMgr>.Singleton.getCityDraftEventCount(curCity.city.uId).Count + "/" + (cityBuff != null ? cityBuff.draftQueue.ToString() : "0") + "</color>";
            displayRelatePanel(true);
            displayPanelJingji();
            displayPanelBudui();
            displayPanelBianzhi();
            displayPanelChengfang();
        }
        else
        {
            // For other tile types, the four extra sections are hidden and the maximum is the
            // guard config's durability alone.
            displayRelatePanel(false);
            this.ui_NaijiuText.text = BeanFactory.getLanguageContent(10028) + " " + curDurability + "/" + guardCfg.durability;
        }
        // The city section is shown and laid out for every tile type; the other sections are laid
        // out only in the ZhuJiDi or FenJiDi branch above.
        this.ui_PanelCity.gameObject.SetActive(true);
        displayPanelCity();
        fadeOverView(false);
    }

    /// <summary>
    /// The five `displayPanel…` methods differ only in which list, content and section object they
    /// pass to `replayPanel`.
    /// </summary>
    private void displayPanelCity()
    {
        replayPanel(ui_PanelCtyList, this.ui_PanelCityContent, this.ui_PanelCity);
    }

    private void displayPanelJingji()
    {
        replayPanel(this.ui_PanelJingjiList, this.ui_PanelJingjiContent, this.ui_PanelJingji);
    }

    private void displayPanelBudui()
    {
        replayPanel(this.ui_PanelBuduiList, this.ui_PanelBuduiContent, this.ui_PanelBudui);
    }

    private void displayPanelBianzhi()
    {
        replayPanel(this.ui_PanelBianzhiList, this.ui_PanelBianzhiContent, this.ui_PanelBianzhi);
    }

    private void displayPanelChengfang()
    {
        replayPanel(this.ui_PanelChengfangList, this.ui_PanelChengfangContent, this.ui_PanelChengfang);
    }

    /// <summary>
    /// Re-lays out a section without moving its scroll position. It reads the offset, rebuilds and
    /// repositions the children, then restores the offset.
    /// </summary>
    private void replayPanel(UIScrollRectEx scrollList, Transform contentTra, Transform panelTra)
    {
        scrollList.gameObject.GetComponent<ScrollRect>().vertical = false;
        float offset = scrollList.GetOffset();
        scrollList.ReListChildern();
        scrollList.Reposition();
        scrollList.GotoOffset(offset);

        // The list takes the content's size, and the section keeps its width but gets the content
        // height plus 8.1. For example, content of 600×240 makes the list 600×240 and the section
        // height 248.1.
        Vector2 panelCityVect = contentTra.gameObject.GetComponent<RectTransform>().sizeDelta;
        Vector2 ScrollListVect = scrollList.gameObject.GetComponent<RectTransform>().sizeDelta;
        Vector2 panelVect = panelTra.gameObject.GetComponent<RectTransform>().sizeDelta;
        scrollList.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(panelCityVect.x, panelCityVect.y);
        panelTra.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(panelVect.x, panelCityVect.y + 8.1f);
        scrollList.EnableAllChildren();
    }
    
    //检测相关panel显示
    private void displayRelatePanel(bool isDisplay)
    {
        // `ui_KuojianText` is hidden whether `isDisplay` is true or false.
        this.ui_PanelBianzhi.gameObject.SetActive(isDisplay);
        this.ui_PanelJingji.gameObject.SetActive(isDisplay);
        this.ui_PanelBudui.gameObject.SetActive(isDisplay);
        this.ui_PanelChengfang.gameObject.SetActive(isDisplay);
        this.ui_KuojianText.gameObject.SetActive(false);
    }

    //回到主城界面
    private void OnbackMain()
    {
        fadeOverView(true);
    }

    /// <summary>
    /// Redraws everything that depends on the selected city except the city buttons and the troop
    /// list, which callers rebuild separately.
    /// </summary>
    private void displayView()
    {
        displayUpPanel();
        displayDownView();
        this.disPlayQuene();
        this.disTroopInfo();
        this.displayShuhui();
    }

    /// <summary>
    /// The earlier countdown is stopped first, so a redraw never leaves two timers running. The
    /// redeem button appears only for a ZhuJiDi city when `DataMgr.isOccupied()` is true.
    /// </summary>
    private void displayShuhui()
    {
        CityTroopItem curCity = SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curStarCities[SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curIndex];
        TileTypeEnum type = RegionMapManager.Singleton.GetMapElementTypeById(curCity.city.elementType);
        SingletonBase<TimeInfoMgr>.Singleton.StopTimer(this.shuhuiTimeId);
        if (type == TileTypeEnum.ZhuJiDi)
        {
            if (SingletonEx<DataMgr>.Singleton.isOccupied())
            {
                this.ui_ShuhuiBtn.gameObject.SetActive(true);
                if(SingletonEx<DataMgr>.Singleton.user.redeemDeadline - TimeUtils.currentMilliseconds(false) > 0)
                {
                    this.ui_ShuihuiText.text = BeanFactory.getLanguageContent(10331);
                    this.ui_FreeRestTime.gameObject.SetActive(true);
                    // Milliseconds are converted to whole seconds by integer division of `long`
                    // values. For example, 90500 ms left gives 90.
                    this.remainTime = (SingletonEx<DataMgr>.Singleton.user.redeemDeadline - TimeUtils.currentMilliseconds(false))/1000;

                    this.shuhuiTimeId = SingletonBase<TimeInfoMgr>.Singleton.AddTimer(1, displayTime);
                }
                else
                {
                    this.ui_ShuihuiText.text = BeanFactory.getLanguageContent(10335);
                    this.ui_FreeRestTime.gameObject.SetActive(false);
                }
            }
            else
            {
                this.ui_ShuhuiBtn.gameObject.SetActive(false);
            }

        }
        else
        {
            this.ui_ShuhuiBtn.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Each tick first lowers `remainTime`, so the first text shown is one less than the starting
    /// value. If the text object is gone, the timer stops without any update.
    /// </summary>
    private void displayTime()
    {
        this.remainTime --;
        if(this.ui_FreeRestTime == null)
        {
            SingletonBase<TimeInfoMgr>.Singleton.StopTimer(this.shuhuiTimeId);
        }
        else if (this.remainTime > 0)
        {
            this.ui_FreeRestTime.text = string.Format(BeanFactory.getLanguageContent(20141), ToolsEx.CoverttoCountdownWithDay((int)this.remainTime));
        }
        else
        {
            this.ui_FreeRestTime.text = string.Format(BeanFactory.getLanguageContent(20141), "00:00:00");
            SingletonBase<TimeInfoMgr>.Singleton.StopTimer(this.shuhuiTimeId);
            this.ui_ShuihuiText.text = BeanFactory.getLanguageContent(10335);
            this.ui_FreeRestTime.gameObject.SetActive(false);
        }
    }

    //单个兵卡显示
    public void disTroopInfo()
    {
        // Hides `ui_TroopItem` itself; it is only the template that `TroopsListComponent` receives
        // in `DoStart`.
        ui_TroopItem.gameObject.SetActive(false);
    }


    //参数为true表示中间模块展示，false表示城市总览展示
    private void fadeOverView(bool isFade)
    {
        // Both directions take two one-second fades in sequence. The overview is set inactive only
        // after its fade-out ends, and the back button appears only after the overview's fade-in
        // ends.
        if (isFade)
        {
            this.ui_PanelCityOverview.gameObject.GetComponent<CanvasGroup>().DOFade(0, 1).OnComplete(() =>
            {
                this.ui_BackToMainButton.gameObject.SetActive(false);
                this.ui_PanelCityOverview.gameObject.SetActive(false);

                this.ui_PanelDown.gameObject.GetComponent<CanvasGroup>().DOFade(1, 1);
                this.ui_PanelMiddle.gameObject.GetComponent<CanvasGroup>().DOFade(1, 1);
                this.ui_PanelQueue.gameObject.GetComponent<CanvasGroup>().DOFade(1, 1);
                this.ui_PanelTop.gameObject.GetComponent<CanvasGroup>().DOFade(1, 1);
            });
        }
        else
        {
            this.ui_PanelDown.gameObject.GetComponent<CanvasGroup>().DOFade(0, 1);
            this.ui_PanelMiddle.gameObject.GetComponent<CanvasGroup>().DOFade(0, 1);
            this.ui_PanelQueue.gameObject.GetComponent<CanvasGroup>().DOFade(0, 1);
            this.ui_PanelTop.gameObject.GetComponent<CanvasGroup>().DOFade(0, 1).OnComplete(() =>
            {
                this.ui_PanelCityOverview.gameObject.GetComponent<CanvasGroup>().DOFade(1, 1).OnComplete(() =>
                {
                    this.ui_BackToMainButton.gameObject.SetActive(true);
                });
            });
        }

    }

    /// <summary>
    /// `IsShowing` is cleared before the view is popped, restoring the map info tags first. The
    /// guide effect runs in the pop callback only when the guide is open at step 68.
    /// </summary>
    public void closeView()
    {
        SingletonEx<BuildingInterfaceCtr>.Singleton.IsShowing = false;
        RegionMapManager.Singleton.ShowInfoTag(RegionMapManager.Singleton.isInfoTagShowing, true);
        SingletonTemplate<UIMgr>.Singleton.PopView(false, () =>
        {
            if (SingletonEx<GuideCtr>.Singleton.isGuideOpen && SingletonEx<GuideCtr>.Singleton.curIndex == 68)
            {
                UIEftMgr.Singleton.ShowOnceEft("UIeffect_zhengbing", null, Vector3.zero, () =>
                {
                    SingletonEx<GuideCtr>.Singleton.dispatchNextGuide("48");
                });
            }
        });
        RegionMapManager.Singleton.toZoomout();
        // The callback is cleared after it runs, so a later close does not call it again.
        if (closeCallback != null)
        {
            closeCallback();
            closeCallback = null;
        }
    }

    //渐变效果
    private void fadeView(bool isFade)
    {
        // Running fades on the four panel groups are killed first, so this fade does not compete
        // with one still in progress, for example from `fadeOverView` or `fadeOutAndIn`.
        this.ui_PanelDown.gameObject.GetComponent<CanvasGroup>().DOKill();
        this.ui_PanelMiddle.gameObject.GetComponent<CanvasGroup>().DOKill();
        this.ui_PanelQueue.gameObject.GetComponent<CanvasGroup>().DOKill();
        this.ui_PanelTop.gameObject.GetComponent<CanvasGroup>().DOKill();
        this.ui_FrameButton.gameObject.SetActive(true);
        if (isFade)
        {
            //关闭玻璃
            SingletonEx<RegionMapviewCtr>.Singleton.hideGlassEffect();
            if (SingletonEx<GuideCtr>.Singleton.isGuideOpen)
            {
                SingletonEx<GuideCtr>.Singleton.displayMask(true);
            }
            // During guide steps 108 and 17, the map is also moved to a specific outer coordinate
            // of the main city before the view closes.
            if (SingletonEx<GuideCtr>.Singleton.isGuideOpen && SingletonEx<GuideCtr>.Singleton.curIndex == 108)
            {
                SingletonEx<GuideCtr>.Singleton.displayMask(true);
                RegionMapManager.Singleton.toMoveToCoordinate(SingletonEx<DataMgr>.Singleton.getMaincityWaiweiZX().coord.pointToVec2());
            }
            if (SingletonEx<GuideCtr>.Singleton.isGuideOpen && SingletonEx<GuideCtr>.Singleton.curIndex == 17)
            {
                SingletonEx<GuideCtr>.Singleton.displayMask(true);
                RegionMapManager.Singleton.toMoveToCoordinate(SingletonEx<DataMgr>.Singleton.getMaincityWaiweiY().coord.pointToVec2());
            }
            this.ui_PanelDown.gameObject.GetComponent<CanvasGroup>().DOFade(0, 0.4f);
            this.ui_PanelMiddle.gameObject.GetComponent<CanvasGroup>().DOFade(0, 0.4f);
            this.ui_PanelQueue.gameObject.GetComponent<CanvasGroup>().DOFade(0, 0.4f);
            // The close is done in the top panel's fade callback, so the view is popped only after
            // the 0.4-second fade ends.
            this.ui_PanelTop.gameObject.GetComponent<CanvasGroup>().DOFade(0, 0.4f).OnComplete(() =>
            {
                closeView();
            });

            // The camera is moved back to the map center at `CurMapCameraH`, and its x rotation is
            // set to `CurMapCameraRoX` while y and z are kept, both over 0.5 seconds.
            Vector3 startRot = new Vector3(RegionMapManager.Singleton.CurMapCameraRoX, RegionMapManager.Singleton.mapCamera.transform.eulerAngles.y, RegionMapManager.Singleton.mapCamera.transform.eulerAngles.z);
            Vector3 endRot = startRot;
            Vector3 start = RegionMapManager.Singleton.CenterPos;
            Vector3 end = new Vector3(start.x, RegionMapManager.Singleton.CurMapCameraH, RegionMapManager.Singleton.CenterPos.z);
            RegionMapManager.Singleton.DoCameraMove(end, 0.5f);
            RegionMapManager.Singleton.mapCamera.transform.DORotate(endRot, 0.5f);

        }
        else
        {
            // Opening fires `E_refreshBuildingStatusOnMap` before the panels fade in, and
            // `ui_FrameButton` stays active until that fade ends.
            SingletonTemplate<GlobalED>.Singleton.ED.dispatchEvent(EventConst.E_refreshBuildingStatusOnMap);
            this.ui_PanelDown.gameObject.GetComponent<CanvasGroup>().DOFade(1, 0.4f);
            this.ui_PanelMiddle.gameObject.GetComponent<CanvasGroup>().DOFade(1, 0.4f);
            this.ui_PanelQueue.gameObject.GetComponent<CanvasGroup>().DOFade(1, 0.4f);
            this.ui_PanelTop.gameObject.GetComponent<CanvasGroup>().DOFade(1, 0.4f).OnComplete(() =>
            {
                this.ui_FrameButton.gameObject.SetActive(false);
            });
        }
    }

    //渐出渐入效果
    private void fadeOutAndIn()
    {
        // Each of the four groups fades to 0 over 0.5 seconds and then back to 1 over 0.5 seconds,
        // one second in total.
        this.ui_DownBarBg.gameObject.GetComponent<CanvasGroup>().DOFade(0, 0.5f).OnComplete(() =>
        {
            this.ui_DownBarBg.gameObject.GetComponent<CanvasGroup>().DOFade(1, 0.5f);
        });
        this.ui_PanelMiddle.gameObject.GetComponent<CanvasGroup>().DOFade(0, 0.5f).OnComplete(() =>
        {
            this.ui_PanelMiddle.gameObject.GetComponent<CanvasGroup>().DOFade(1, 0.5f);
        });
        this.ui_PanelQueue.gameObject.GetComponent<CanvasGroup>().DOFade(0, 0.5f).OnComplete(() =>
        {
            this.ui_PanelQueue.gameObject.GetComponent<CanvasGroup>().DOFade(1, 0.5f);
        });
        this.ui_PanelTop.gameObject.GetComponent<CanvasGroup>().DOFade(0, 0.5f).OnComplete(() =>
        {
            this.ui_PanelTop.gameObject.GetComponent<CanvasGroup>().DOFade(1, 0.5f);
        });
       

    }

    /// <summary>
    /// Rebuilds the city button strip from `curStarCities`, with one button per city given its
    /// index, then scrolls to and highlights `curIndex` and builds the first troop list.
    /// </summary>
    private void displayMiddlePanel()
    {
        this.ui_DingweiText.text = BeanFactory.getLanguageContent(20314); //定位
        
        int count = SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curStarCities.Count;
        int index = SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curIndex;
        this.cityButtonList = new List<CityButtonComponent>();
        // The loop expression `i--, i++` leaves `i` at 0, and `DestroyImmediate` removes the child
        // at once, so each pass destroys the first remaining child until the content is empty.
        for (int i = 0; i < this.ui_CitysScrollContent.childCount; i--, i++)
        {
            UnityEngine.Object.DestroyImmediate(this.ui_CitysScrollContent.GetChild(i).gameObject);
        }
        for (int i = 0; i < SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curStarCities.Count; i++)
        {
            GameObject go = GameObject.Instantiate(this.ui_CityButton.gameObject);
            go.SetActive(true);
            go.transform.SetParent(this.ui_CitysScrollContent);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            CityButtonComponent comp = new CityButtonComponent();
            comp.DoStart(go, SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curStarCities[i], i);
            this.cityButtonList.Add(comp);
        }
       
        // Keeps the strip's scroll offset across the rebuild, then jumps to the selected city's
        // button.
        float offset = this.ui_CitysScrollView.GetOffset();
        this.ui_CitysScrollView.ReListChildern();
        this.ui_CitysScrollView.Reposition();
        this.ui_CitysScrollView.GotoOffset(offset);
        this.ui_CitysScrollView.goToIndex(SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curIndex);
        this.displayCurCity(SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curIndex);
        this.displayTroopView();
    }

    /// <summary>
    /// Handler for `E_RefreshSelectBg`; it redraws the highlight under the selected city's map
    /// tile.
    /// </summary>
    public void refreshSelectBg(BaseEvent evt)
    {
        this.getMapTileAndShowSelectBg();

    }


    //显示资源
    public void displayUpPanel()
    {

        // Each resource line shows the hourly rise first, then the current amount over
        // `warehouse`. The amount uses the colour that `getResLimitColor` picks for it, closed by
        // the `</color>` that follows, and both numbers are formatted by `intTransformStringKTM`.
        this.ui_SteelText.text = "<color=#ffd964ff> +" + SingletonEx<DataMgr>.Singleton.user.steelRise +"</color> /h\n" +
            ToolsEx.getResLimitColor(SingletonEx<DataMgr>.Singleton.user.steel) + ToolsEx.intTransformStringKTM(SingletonEx<DataMgr>.Singleton.user.steel) + "</color> /" + ToolsEx.intTransformStringKTM(SingletonEx<DataMgr>.Singleton.user.warehouse);
        this.ui_CrystalText.text = "<color=#ffd964ff> +" + SingletonEx<DataMgr>.Singleton.user.crystalRise + "</color> /h\n" +
            ToolsEx.getResLimitColor(SingletonEx<DataMgr>.Singleton.user.crystal) + ToolsEx.intTransformStringKTM(SingletonEx<DataMgr>.Singleton.user.crystal) + "</color> /" + ToolsEx.intTransformStringKTM(SingletonEx<DataMgr>.Singleton.user.warehouse);
        this.ui_HydrogenText.text = "<color=#ffd964ff> +" + SingletonEx<DataMgr>.Singleton.user.HRise + "</color> /h\n" +
            ToolsEx.getResLimitColor(SingletonEx<DataMgr>.Singleton.user.H) + ToolsEx.intTransformStringKTM(SingletonEx<DataMgr>.Singleton.user.H) + "</color> /" + ToolsEx.intTransformStringKTM(SingletonEx<DataMgr>.Singleton.user.warehouse);
        this.ui_WaterText.text = "<color=#ffd964ff> +" + SingletonEx<DataMgr>.Singleton.user.waterRise + "</color> /h\n" +
            ToolsEx.getResLimitColor(SingletonEx<DataMgr>.Singleton.user.water) + ToolsEx.intTransformStringKTM(SingletonEx<DataMgr>.Singleton.user.water) + "</color> /" + ToolsEx.intTransformStringKTM(SingletonEx<DataMgr>.Singleton.user.warehouse);
    }

    public void displayDownView()
    {
        this.ui_ZonglanText.text = BeanFactory.getLanguageContent(20315); // "总览";

        this.ui_GoldText.text = ToolsEx.intTransformStringKTM(SingletonEx<DataMgr>.Singleton.user.Coin);
        this.ui_MoneyText.text = ToolsEx.intTransformStringKTM(SingletonEx<DataMgr>.Singleton.user.token);

        CityTroopItem curCity = SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curStarCities[SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curIndex];
        CityBuff cityBuff = SingletonEx<DataMgr>.Singleton.getCityBuff(curCity.city.uId);
        this.ui_BuildingName.text = ToolsEx.getCityName(curCity.city);
        TileTypeEnum type = RegionMapManager.Singleton.GetMapElementTypeById(curCity.city.elementType);
        int curDurability = SingletonEx<DataMgr>.Singleton.getMapTileDurability(curCity.city.starId, curCity.city.coord);
        // The building info button is shown for ZhuJiDi, FenJiDi and BingZhan cities only.
        this.ui_BuildingInfoButton.gameObject.SetActive((type == TileTypeEnum.ZhuJiDi || type == TileTypeEnum.FenJiDi || type == TileTypeEnum.BingZhan));
        t_guardBean guardCfg = BeanFactory.getGuardBean(curCity.city.elementType);
        if (type == TileTypeEnum.ZhuJiDi || type == TileTypeEnum.FenJiDi)
        {
            this.ui_YubeibingImage.gameObject.SetActive(true);
            // Reserve troops appear only for ZhuJiDi and FenJiDi cities, shown against the buff's
            // `reserveLimit`, or 0 when the city has no buff.
            this.ui_YubeibingNum.text = BeanFactory.getLanguageContent(10025) + "\n<color=#ffffffff>" + SingletonEx<DataMgr>.Singleton.getCityRecruitNum(curCity.city) + "</color>/" + (cityBuff != null ? cityBuff.reserveLimit.ToString() : "0");
            this.ui_BuildingInfoText.text = BeanFactory.getLanguageContent(10026);// "建筑管理";
            int guardDurability = 0;
            if (guardCfg != null)
            {
                guardDurability = guardCfg.durability;
            }
            int maxDurability = (cityBuff != null ? cityBuff.centerDurability : 0) + guardDurability;
            this.ui_NaijiuNum.text = BeanFactory.getLanguageContent(10028) + "\n<color=#ffffffff>" + curDurability + "</color>/" + maxDurability;
        }
        else
        {
            this.ui_YubeibingImage.gameObject.SetActive(false);
            this.ui_BuildingInfoText.text = BeanFactory.getLanguageContent(10401031);
            this.ui_NaijiuNum.text = BeanFactory.getLanguageContent(10028) + "\n<color=#ffffffff>" + curDurability + "</color>/" + guardCfg.durability;
        }
        this.ui_BingliNum.text = BeanFactory.getLanguageContent(10029) + "\n<color=#ffffffff>" + jisuanbingli().ToString() +"</color>";
        // Text bounds must fit their content before the sizes below are read, because each
        // background width is built from them.
        this.fixTxtsSize();

        Vector2 yubeibingVect = ui_YubeibingNum.GetComponent<RectTransform>().sizeDelta;
        Vector2 bingliVect = ui_BingliNum.GetComponent<RectTransform>().sizeDelta;
        Vector2 naijiuVect = ui_NaijiuNum.GetComponent<RectTransform>().sizeDelta;

        Vector2 yubeibingIconVect = ui_YubeibingIcon.GetComponent<RectTransform>().sizeDelta;
        Vector2 bingliIconVect = ui_BingliIcon.GetComponent<RectTransform>().sizeDelta;
        Vector2 naijiuIconVect = ui_NaijiuIcon.GetComponent<RectTransform>().sizeDelta;

        // Each background is its text width plus its icon width plus 6, with the icon's height.
        // For example, text 120 and icon 24 give 150.
        GameObjectExtension.getComponent<RectTransform>(ui_YubeibingImage.gameObject).sizeDelta = new Vector2(yubeibingVect.x + yubeibingIconVect.x + 6, yubeibingIconVect.y);
        GameObjectExtension.getComponent<RectTransform>(ui_BingliImage.gameObject).sizeDelta = new Vector2(bingliVect.x + bingliIconVect.x + 6, bingliIconVect.y);
        GameObjectExtension.getComponent<RectTransform>(ui_NaijiuImage.gameObject).sizeDelta = new Vector2(naijiuIconVect.x + naijiuVect.x + 6, naijiuIconVect.y);

        UIScrollRectEx curScrollList = this.ui_DownListView.gameObject.GetComponent<UIScrollRectEx>();
        float yubeibingWidth = this.ui_YubeibingImage.gameObject.activeSelf ?
            GameObjectExtension.getComponent<RectTransform>(this.ui_YubeibingImage.gameObject).sizeDelta.x : 0;
        float naijiuWidth = this.ui_NaijiuImage.gameObject.activeSelf ?
            GameObjectExtension.getComponent<RectTransform>(this.ui_NaijiuImage.gameObject).sizeDelta.x : 0;
        float bingliWidth = this.ui_BingliImage.gameObject.activeSelf ?
            GameObjectExtension.getComponent<RectTransform>(this.ui_BingliImage.gameObject).sizeDelta.x : 0;
        int count = 0;
        for (int i = 0; i < this.ui_DownListPanel.childCount; i++)
        {
            if (this.ui_DownListPanel.GetChild(i).gameObject.activeSelf)
            {
                count++;
            }
        }
        // The bar width is the sum of the visible backgrounds plus `CellSpace` for each gap
        // between active children. For example, 150, 140 and 130 with three active children and
        // `CellSpace` 10 give 440; with no active children there is no gap term.
        float curW = yubeibingWidth + naijiuWidth + bingliWidth + curScrollList.CellSpace * (count <= 0 ? 0 : count - 1);

        GameObjectExtension.getComponent<RectTransform>(this.ui_DownListPlane.gameObject).sizeDelta =
            new Vector2(curW, GameObjectExtension.getComponent<RectTransform>(this.ui_DownListPlane.gameObject).sizeDelta.y);
        GameObjectExtension.getComponent<RectTransform>(this.ui_DownListView.gameObject).sizeDelta =
            new Vector2(curW, GameObjectExtension.getComponent<RectTransform>(this.ui_DownListView.gameObject).sizeDelta.y);
        curScrollList.reDisplay(true, true, true);


        // Every bottom-bar redraw also re-highlights the selected city's map tile.
        this.getMapTileAndShowSelectBg();
    }

    public void getMapTileAndShowSelectBg()
    {
        // If no map tile exists at the city's coordinate, the method returns and the previous
        // highlight stays.
        CityTroopItem curCity = SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curStarCities[SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curIndex];
        TileTypeEnum type = RegionMapManager.Singleton.GetMapElementTypeById(curCity.city.elementType);
        MapTile tile = RegionMapManager.Singleton.getTileByCoord(curCity.city.coord.pointToVec2());
        if(tile == null)
        {
            return;
        }
        SingletonEx<RegionMapviewCtr>.Singleton.view.tileMenu.showBuildSelectBg(tile, type);
    }

    //显示兵种信息
    public void displayTroopView()
    {
        // `CurTroopsList` is created only once. Later calls move it back to the template's scale
        // and position and rebuild its contents with a new component, which becomes
        // `curCityTroopListComp`.
        if (CurTroopsList == null)
        {
            CurTroopsList = GameObject.Instantiate(this.ui_TroopsScrollView.gameObject);
            CurTroopsList.transform.SetParent(this.ui_PanelDown);
        }
        CurTroopsList.transform.localScale = this.ui_TroopsScrollView.transform.localScale;
        CurTroopsList.transform.localPosition = this.ui_TroopsScrollView.transform.localPosition;
        TroopsListComponent comp = new TroopsListComponent();
        comp.DoStart(this.CurTroopsList.transform, this.ui_TroopItem);
        comp.showData(SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curStarCities[SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curIndex]);
        this.curCityTroopListComp = comp;
        this.CurTroopsList.SetActive(true);
    }

    //队列
    public void disPlayQuene()
    {
        // A new queue component is made on each call, filled with the build events of the selected
        // city's `uId`.
        List<CityBuildEvent> tempList = SingletonEx<DataMgr>.Singleton.getCityBuildEventByCityId(SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curStarCities[SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curIndex].city.uId);
        this.queneListCom = new DuilieListComponent();
        this.queneListCom.DoStart(this.ui_PanelQueue.gameObject, tempList);
    }

    private void fixTxtsSize()
    {
        ZUITools.FixTextBoundsToItsContent(this.ui_YubeibingNum, true);
        ZUITools.FixTextBoundsToItsContent(this.ui_BingliNum, true);
        ZUITools.FixTextBoundsToItsContent(this.ui_NaijiuNum, true);
    }

    /// <summary>
    /// Sums `totalSoldier` over the selected city's valid troops, skipping those whose birthplace
    /// status is `dispath`. For example, troops of 1000, 800 (`dispath`) and 500 give 1500.
    /// </summary>
    private int jisuanbingli()
    {
        List<TroopItem> tempTroopList = new List<TroopItem>();
        tempTroopList = SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curStarCities[SingletonEx<BuildingInterfaceCtr>.Singleton.Model.curIndex].getValidTroops();
        int result = 0;
        for (int i = 0; i < tempTroopList.Count; i++)
        {
            TroopItem tempTroop = tempTroopList[i];
            if (tempTroop.getStatus(TroopStatusDisplayType.birthplace) == HeroStatusType.dispath)
            {
                continue;
            }
            result = result + tempTroop.totalSoldier;
        }
        return result;
    }

}
