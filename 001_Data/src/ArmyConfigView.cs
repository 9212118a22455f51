/*
 * Drives the army setup screen for one city's troops: it shows the selected troop's stats, its
 * three squad slots, the hero card list and the troop swap panel. Shared state sits in the
 * ArmyConfigCtr model (CurIndex, curCityTroops, curCity, isShowHeroList), which every refresh
 * reads. OnLoadCompleted binds the fields and then calls display. The paging buttons, hero drops
 * and swap actions all change that model and then redraw through display or setHeroListActive.
 * Unloading a hero can stop at a confirmation popup, so the dropped hero's id string is kept in a
 * field until the popup's OK callback runs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 部队布阵
/// </summary>
public class ArmyConfigView : UIView
{
    [ComponetSet] public Transform ui_ArmyConfigView; // 底图

    // 顶部左右按钮
    [ComponetSet] public Button ui_ArmyConfig; // 界面按钮
    [ComponetSet] public Button ui_BackButton; // 返回按钮
    [ComponetSet] public Button ui_lastBtn; // 前翻按钮
    [ComponetSet] public Button ui_nextBtn; // 后翻按钮

    // 顶部面板
    [ComponetSet] public Transform ui_topPanel; // 底图
    [ComponetSet] public Transform ui_troopInfo; // 部队信息

    [ComponetSet] public Text ui_cityName; // 所属城市名称
    [ComponetSet] public Text ui_curTypeTxt; // 当前状态文本
    [ComponetSet] public Text ui_costNum; // 费用文本
    [ComponetSet] public Text ui_soldierTitleTxt; // 士兵标题文本
    [ComponetSet] public Text ui_soldierNum;
    [ComponetSet] public Text ui_speedTitleTxt; // 行军速度标题文本
    [ComponetSet] public Text ui_speedTxt; // 行军速度
    [ComponetSet] public Text ui_gongchengTitleTxt; // 攻城标题文本
    [ComponetSet] public Text ui_gongchengNum; // 攻城强度

    // 中间布阵面板
    [ComponetSet] public Transform ui_aramyInfo; // 布阵区域

    [ComponetSet] public Transform ui_Panel1; // 布阵槽1
    [ComponetSet] public Transform ui_Panel2; // 布阵槽2
    [ComponetSet] public Transform ui_Panel3; // 布阵槽3
    [ComponetSet] public Transform ui_squadObj; // 小队信息

    [ComponetSet] public Transform ui_MiddlePanel; // 部队互换区域底图
    [ComponetSet] public Button ui_ExitConfigurateTroopsButton; // 退出部队互换界面按钮
    [ComponetSet] public Text ui_ConfigurateTroopsDesText; // 部队互换区域说明文本
    [ComponetSet] public Transform ui_ConfigurateTroopsPanel; // 部队互换区域

    // 底部部队选择面板
    [ComponetSet] public Transform ui_downPanel; // 底图
    [ComponetSet] public Transform ui_btnPanel; // 按钮面板
    [ComponetSet] public Button ui_peizhiBtn; // 武将配置按钮
    [ComponetSet] public Button ui_zhengbingBtn; // 征兵按钮
    [ComponetSet] public Button ui_huhuanBtn; // 部队互换按钮
    [ComponetSet] public Text ui_peizhiTxt; // 武将配置文本
    [ComponetSet] public Text ui_zhengbingTxt; // 征兵
    [ComponetSet] public Text ui_huhuanTxt; // 武将互换文本
    [ComponetSet] public SampleHorizonContainer ui_HeroCardList; // 武将列表
    [ComponetSet] public Transform ui_HeroCardPanel; // 武将卡列表容器
    [ComponetSet] public Transform ui_HeroItemCell; // 武将卡子项

    [ComponetSet] public Transform ui_heroCardContent; // 武将卡List容器
    [ComponetSet] public Transform ui_PanelDrop;
    /// <summary>
    /// Holds the last dropped "&lt;pos&gt;_&lt;heroId&gt;" string so dropOneHero can read it later,
    /// after the confirmation popup closes.
    /// </summary>
    string _dropHeroStr = string.Empty;

    /// <summary>
    /// Set by display from curCityTroops[CurIndex] and read by the squad, recruit and cost checks.
    /// </summary>
    public TroopItem curTroopInfo; // 当前选择中的
    public List<BuduiHuahuanCellComp> buduiHuhuanCellList;

    /// <summary>
    /// After the first showSquadData call it holds three entries, in slot order: index 0 is slot 1
    /// (ui_Panel1) through index 2 for slot 3.
    /// </summary>
    List<SquadItemComponent> squadItemComponentList;

    /// <summary>
    /// Order matters: AutoSetGoProperty must fill the fields before anything touches them, and
    /// squadItemComponentList must exist before display runs, because display calls showSquadData.
    /// </summary>
    public override void OnLoadCompleted()
    {
        base.OnLoadCompleted();
        AutoSetGoProperty(this);
        // Registers this view with the controller so controller code can reach it.
        SingletonEx<ArmyConfigCtr>.Singleton.view = this;
        RootObject.SetActive(true);
        ui_ArmyConfigView.gameObject.getComponent<Canvas>().worldCamera = SingletonEx<CommonCtr>.Singleton.view.ui_Camera_MainUI;
        buduiHuhuanCellList = new List<BuduiHuahuanCellComp>();
        ui_peizhiTxt.text = BeanFactory.getLanguageContent(20002);
        ui_zhengbingTxt.text = BeanFactory.getLanguageContent(10002);
        ui_huhuanTxt.text = BeanFactory.getLanguageContent(20003);

        ui_ConfigurateTroopsDesText.text = BeanFactory.getLanguageContent(19801165);
        ui_soldierTitleTxt.text = BeanFactory.getLanguageContent(10029);
        ui_gongchengTitleTxt.text = BeanFactory.getLanguageContent(10013);
        ui_speedTitleTxt.text = BeanFactory.getLanguageContent(10014);
        // Resetting the flag before display makes the screen open with the action buttons shown
        // and the hero card list hidden.
        SingletonEx<ArmyConfigCtr>.Singleton.Model.isShowHeroList = false;
        // Dropping a squad onto the bottom drop area calls onDropBottom with the drag's custom
        // data.
        ui_PanelDrop.gameObject.getOrAddComponent<ZUIDrop>().OnDropHandler = onDropBottom;
        ui_squadObj.gameObject.SetActive(false);
        squadItemComponentList = new List<SquadItemComponent>();

        // 非标准屏幕适配
        ZUIFixScreen.init(ui_ArmyConfig.transform);

        display();

        // While the guide is open, the full-screen ArmyConfig button is disabled, so a tap on it
        // cannot close the hero list.
        if (SingletonEx<GuideCtr>.Singleton.isGuideOpen == true)
        {
            ui_ArmyConfig.enabled = false;
        }
        else
        {
            ui_ArmyConfig.enabled = true;
        }
        openWithAni();

        // During the guide the card list's ScrollRect is turned off completely. Otherwise only
        // horizontal scrolling is switched back on.
        if (SingletonEx<GuideCtr>.Singleton.isGuideOpen == true)
        {
            ui_HeroCardList.GetComponent<ScrollRect>().enabled = false;
            ui_HeroCardList.GetComponent<ScrollRect>().horizontal = false;

        }
        else
        {
            ui_HeroCardList.GetComponent<ScrollRect>().horizontal = true;
        }
    }

    void openWithAni()
    {
        // Plays the show animation and dispatches global event 2, with no payload, only after the
        // animation finishes.
        ui_ArmyConfigView.gameObject.showViewWithAni(() =>
        {
            SingletonTemplate<GlobalED>.Singleton.ED.dispatchEvent(2, null);
        });
    }

    #region 下阵一个英雄
    /// <summary>
    /// 下阵一个英雄
    /// </summary>
    /// <param name="customData"></param>
    void onDropBottom(object customData)
    {
        Debug.LogError("下阵一个英雄 " + customData);
        _dropHeroStr = customData.ToString();

        // The data must split on '_' into exactly two parts. For example "2_10086" gives slot "2"
        // and hero id 10086; any other count logs an error and aborts.
        string[] idStrs = _dropHeroStr.split('_');
        if (idStrs == null || idStrs.Length != 2)
        {
            Debug.LogError("configArmy error posWithId=" + _dropHeroStr);
            return;
        }

        Message.Hero hero = SingletonEx<DataMgr>.Singleton.getHero(long.Parse(idStrs[1]));
        if (hero == null)
        {
            return;
        }

        // If the hero's military value is above configured value 59, a two-button popup asks first
        // and runs dropOneHero only on OK. Otherwise the hero is unloaded at once.
        if (hero.military > BeanFactory.getAnythingBean(59).value)
        {
            SingletonEx<CommonCtr>.Singleton.ShowThirdView<string>(string.Empty, BeanFactory.getLanguageContent(20312), PopupBtnType.DoubleBtn, null, null, null, null, null).setOk(null, dropOneHero).setTitle(EnumPopupTitleType.tip);
        }
        else
        {
            dropOneHero();
        }


    }
    /// <summary>
    /// 下阵一个英雄
    /// </summary>
    void dropOneHero()
    {
        // Passes the stored "<pos>_<heroId>" string with false to the controller, as an unload.
        SingletonEx<ArmyConfigCtr>.Singleton.heroConfig(_dropHeroStr, false);
    }
    #endregion

    /// <summary>
    /// Redraws the whole screen from the model: paging buttons, city header, troop stats, squad
    /// slots, recruit label, hero list and, if it is open, the swap panel.
    /// </summary>
    public void display()
    {
        int index = SingletonEx<ArmyConfigCtr>.Singleton.Model.CurIndex;
        // The back button hides at index 0 and the next button hides at the last index. With 3
        // troops, index 1 shows both buttons and index 2 shows only the back button.
        ui_lastBtn.gameObject.SetActive(index != 0); // 前翻按钮
        ui_nextBtn.gameObject.SetActive(index != SingletonEx<ArmyConfigCtr>.Singleton.Model.curCityTroops.Count - 1); // 后翻按钮

        curTroopInfo = SingletonEx<ArmyConfigCtr>.Singleton.Model.curCityTroops[SingletonEx<ArmyConfigCtr>.Singleton.Model.CurIndex];
        if (curTroopInfo != null)
        {
            // Looks up the city again only when there is no cached city or the troop belongs to
            // another city, so paging within one city reuses the cached object.
            if (SingletonEx<ArmyConfigCtr>.Singleton.Model.curCity == null || (SingletonEx<ArmyConfigCtr>.Singleton.Model.curCity.uId != curTroopInfo.cityId))
            {
                SingletonEx<ArmyConfigCtr>.Singleton.Model.curCity = SingletonEx<DataMgr>.Singleton.getCityById(curTroopInfo.cityId);
            }
            // army.uid is shown plus one, so uid 0 appears as troop 1 after the city name.
            ui_cityName.text = SingletonEx<ArmyConfigCtr>.Singleton.Model.curCity.getCityName() + "----" + BeanFactory.getLanguageContent(10070) + (curTroopInfo.army.uid + 1);
            ui_troopInfo.gameObject.SetActive(true);
            Message.CityBuff cityBuff = SingletonEx<DataMgr>.Singleton.getCityBuff(SingletonEx<ArmyConfigCtr>.Singleton.Model.curCity.uId);
            // Troops at a main or branch base show birthplace status, use the troop's own cityId
            // for the cost cap, and keep the configure and swap buttons active. All other troops
            // get outstation status and grayed, disabled buttons.
            if (curTroopInfo.type == TileTypeEnum.FenJiDi || curTroopInfo.type == TileTypeEnum.ZhuJiDi)
            {
                ui_curTypeTxt.text = curTroopInfo.statusText(TroopStatusDisplayType.birthplace);
                int costMax = SingletonEx<DataMgr>.Singleton.getCityBuff(curTroopInfo.cityId).cost;
                ui_costNum.text = "COST  " + curTroopInfo.costNum + "/" + costMax;
                ui_soldierNum.text = curTroopInfo.totalSoldier + "";
                ui_gongchengNum.text = "" + curTroopInfo.totalSiege;
				// The cyan speed bonus appears only when both the city march bonus and the troop's
				// minimum speed are non-zero. Speed 0 or bonus 0 shows the plain number.
				if (cityBuff.marchSpeed != 0 && curTroopInfo.minSpeed != 0)
                    ui_speedTxt.text =  curTroopInfo.minSpeed + "<color=#32fffe>+" + cityBuff.marchSpeed + "</color>";
                else
                    ui_speedTxt.text = curTroopInfo.minSpeed + "";
                    
                ui_peizhiBtn.gameObject.SetActive(true);
                ui_huhuanBtn.gameObject.SetActive(true);
                WindowEventExtension.setToGray(ui_peizhiBtn.gameObject, false);
                WindowEventExtension.setToGray(ui_huhuanBtn.gameObject, false);
                ui_huhuanBtn.enabled = true;
                ui_peizhiBtn.enabled = true;
            }
            else
            {
                WindowEventExtension.setToGray(ui_peizhiBtn.gameObject, true);
                WindowEventExtension.setToGray(ui_huhuanBtn.gameObject, true);
                ui_huhuanBtn.enabled = false;
                ui_peizhiBtn.enabled = false;
                ui_huhuanBtn.gameObject.removeComponent<ZUIButtonScaleEx>();
                ui_peizhiBtn.gameObject.removeComponent<ZUIButtonScaleEx>();
                // A troop away from a base with no troop data hides the whole stats block.
                if (curTroopInfo.troop == null)
                {
                    ui_troopInfo.gameObject.SetActive(false);
                }
                else
                {
                    ui_curTypeTxt.text = curTroopInfo.statusText(TroopStatusDisplayType.outstation);
                    // Away from a base, the cost cap and the fallback city buff come from
                    // troop.cityId rather than curCity.
                    int costMax = SingletonEx<DataMgr>.Singleton.getCityBuff(curTroopInfo.troop.cityId).cost;
                    ui_costNum.text = "COST  " + curTroopInfo.costNum + "/" + costMax;
                    ui_soldierNum.text = curTroopInfo.totalSoldier + "";
                    ui_gongchengNum.text = curTroopInfo.totalSiege + "";
                    if (cityBuff == null)
                        cityBuff = SingletonEx<DataMgr>.Singleton.getCityBuff(curTroopInfo.troop.cityId);
                    if (cityBuff.marchSpeed == 0)
                        ui_speedTxt.text = curTroopInfo.minSpeed + "";
                    else
                        ui_speedTxt.text = curTroopInfo .minSpeed + "<color=#32fffe>+"+ cityBuff.marchSpeed + "</color>";
                }
            }
            showSquadData();
        }

        // Recruit label: the plain text when there is no troop, the "recruiting" text while this
        // troop has draft events, and otherwise text plus "queued/max". For example, 2 city draft
        // events at a base with draftQueue 3 gives "… 2/3". Away from a base the max is fixed at
        // 1.
        string trainTxt = BeanFactory.getLanguageContent(10002);
        if (curTroopInfo.troop != null)
        {
            if (SingletonEx<DataMgr>.Singleton.getTroopDraftEventCount(curTroopInfo.troopId) > 0)
            {
                trainTxt = BeanFactory.getLanguageContent(20004); // "征兵中";
            }
            else
            {
                if (curTroopInfo.type == TileTypeEnum.FenJiDi || curTroopInfo.type == TileTypeEnum.ZhuJiDi)
                {
                    Message.CityBuff cityBuffs = SingletonEx<DataMgr>.Singleton.getCityBuff(curTroopInfo.cityId);
                    trainTxt += " " + SingletonEx<DataMgr>.Singleton.getCityDraftEventCount(curTroopInfo.cityId).Count + "/" + (cityBuffs == null ? "0" : cityBuffs.draftQueue + "");
                }
                else
                {
                    trainTxt += " " + SingletonEx<DataMgr>.Singleton.getCityDraftEventCount(curTroopInfo.cityId).Count + "/1";
                }
            }
        }

        ui_zhengbingTxt.text = trainTxt;
        setHeroListActive();
        showHeroCardList();


        // Refreshes the swap cells only while the swap panel is visible. It builds a
        // CityTroopGroup with -1, picks the troops of the entry whose city equals curCity by ==,
        // and feeds them to the cells by index.
        if (ui_MiddlePanel.gameObject.activeSelf)
        {
            CityTroopGroup cityTroopGroup = new CityTroopGroup(-1);
            List<TroopItem> troops = new List<TroopItem>();
            for (int i = 0; i < cityTroopGroup.cityTroop.Count; i++)
            {
                CityTroopItem cityTroopItem = cityTroopGroup.cityTroop[i];
                if (SingletonEx<ArmyConfigCtr>.Singleton.Model.curCity == cityTroopItem.city)
                {
                    troops = cityTroopItem.troops;
                }
            }
            for (int i = 0; i < buduiHuhuanCellList.Count; i++)
            {
                buduiHuhuanCellList[i].refreshCell(troops[i]);
            }
        }
    }


    /// <summary>
    /// Creates the three slot cells from the hidden ui_squadObj template on the first call only.
    /// Later calls just refill them.
    /// </summary>
    public void showSquadData()
    {
        if (squadItemComponentList.Count == 0)
        {
            GameObject obj = GameObject.Instantiate(ui_squadObj.gameObject);
            obj.SetActive(true);
            obj.transform.SetParent(ui_Panel1);
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.zero;
            SquadItemComponent squadItemComponent = new SquadItemComponent();
            squadItemComponent.DoStart(obj.transform);
            squadItemComponentList.Add(squadItemComponent);

            GameObject obj2 = GameObject.Instantiate(ui_squadObj.gameObject);
            obj2.SetActive(true);
            obj2.transform.SetParent(ui_Panel2);
            obj2.transform.localScale = Vector3.one;
            obj2.transform.localPosition = Vector3.zero;
            SquadItemComponent squadItemComponent2 = new SquadItemComponent();
            squadItemComponent2.DoStart(obj2.transform);
            squadItemComponentList.Add(squadItemComponent2);

            GameObject obj3 = GameObject.Instantiate(ui_squadObj.gameObject);
            obj3.SetActive(true);
            obj3.transform.SetParent(ui_Panel3);
            obj3.transform.localScale = Vector3.one;
            obj3.transform.localPosition = Vector3.zero;
            SquadItemComponent squadItemComponent3 = new SquadItemComponent();
            squadItemComponent3.DoStart(obj3.transform);
            squadItemComponentList.Add(squadItemComponent3);


        }
        // Slot numbers are 1-based for getHero and desplay, but the list is 0-based.
        squadItemComponentList[0].desplay(curTroopInfo.getHero(1), 1, curTroopInfo.troopId);
        squadItemComponentList[1].desplay(curTroopInfo.getHero(2), 2, curTroopInfo.troopId);
        squadItemComponentList[2].desplay(curTroopInfo.getHero(3), 3, curTroopInfo.troopId);
    }

    /// <summary>
    /// Rebuilds the whole card list on each call. Heroes come sorted by the controller's
    /// status-and-star comparer, and each one is wrapped in a SampleCell that uses ui_HeroItemCell
    /// as the template.
    /// </summary>
    void showHeroCardList()
    {
        List<c_HeroData> heroList = SingletonEx<DataMgr>.Singleton.getAllHerosWithSquad();
        heroList.Sort(SingletonEx<ArmyConfigCtr>.Singleton.SortHeroInfoByStatusAndStar);
        List<SampleCell> _walls = new List<SampleCell>();
        foreach (var heroData in heroList)
        {
            SampleCell wall = new SampleCell();
            wall.init(ui_HeroItemCell.gameObject, new ConfigHeroDataModel(heroData, HeroCardComponent.HeroInfoType.normal), typeof(HeroCardComponent));
            _walls.Add(wall);
        }
        ui_HeroCardList.setDatas(_walls);
        ui_HeroCardList.display();
        // The template cell is hidden after the list has been built from it.
        ui_HeroItemCell.gameObject.SetActive(false);
    }

    /// <summary>
    /// 显示武将选择面板
    /// </summary>
    void setHeroListActive()
    {
        // The card panel and the button panel are always toggled opposite to each other from the
        // same model flag.
        ui_HeroCardPanel.gameObject.SetActive(SingletonEx<ArmyConfigCtr>.Singleton.Model.isShowHeroList);

        ui_btnPanel.gameObject.SetActive(!SingletonEx<ArmyConfigCtr>.Singleton.Model.isShowHeroList);
        // Squad drag state is refreshed after every toggle. Before showSquadData first runs, the
        // list is empty and nothing happens.
        setPanelDragable();
    }

    /// <summary>
    /// 设置小队是否可以拖动
    /// </summary>
    void setPanelDragable()
    {
        if (squadItemComponentList != null)
        {
            foreach (var item in squadItemComponentList)
            {
                item.setDragEnable();
            }
        }
    }

    /// <summary>
    /// Empties the squad list. If OnLoadCompleted never ran, the list is still null at this point.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();
        squadItemComponentList.Clear();
    }

    #region 按键响应
    public override void AddListener()
    {
        base.AddListener();

        ui_lastBtn.onClick.AddListener(OnLast); // 前翻按钮
        ui_nextBtn.onClick.AddListener(OnNext); // 后翻按钮

        ui_peizhiBtn.onClick.AddListener(OnPeiZhi); // 武将配置按钮
        ui_zhengbingBtn.onClick.AddListener(OnZhengBing); // 征兵按钮
        ui_huhuanBtn.onClick.AddListener(OnHuHuan); // 部队互换按钮

        ui_BackButton.onClick.AddListener(Back); // 关闭界面
        ui_ArmyConfig.onClick.AddListener(OnCloseHeroCardList); // 界面按钮按钮关闭武将List面板
        ui_ExitConfigurateTroopsButton.onClick.AddListener(OnCloseHuhuan); // 关闭部队互换区域
    }

    /// <summary>
    /// Back closes the innermost open layer first: the hero card list, then the swap panel. Only
    /// when neither is open does it pop the view and then remove the "UIeffect_buduipeizhi" effect
    /// in the pop callback.
    /// </summary>
    public override void Back()
    {
        base.Back();
        if (ui_HeroCardPanel.gameObject.activeSelf)
        {
            OnCloseHeroCardList();
        }
        else if (ui_MiddlePanel.gameObject.activeSelf)
        {
            OnCloseHuhuan();
        }
        else
        {
			SingletonTemplate<UIMgr>.Singleton.PopView(true, () => {
				SingletonEx<CommonCtr>.Singleton.removeEffect("UIeffect_buduipeizhi");
			});
		}

    }
    /// <summary>
    /// 武将卡List关闭
    /// </summary>
    void OnCloseHeroCardList()
    {
        SingletonEx<ArmyConfigCtr>.Singleton.Model.isShowHeroList = false;
        setHeroListActive();
    }

    /// <summary>
    /// Only moves back while the index is above 0, but always redraws.
    /// </summary>
    void OnLast()
    {
        if (SingletonEx<ArmyConfigCtr>.Singleton.Model.CurIndex > 0)
        {
            SingletonEx<ArmyConfigCtr>.Singleton.Model.CurIndex--;
        }
        display();
    }
    /// <summary>
    /// Only moves forward while the next index stays inside curCityTroops, but always redraws.
    /// </summary>
    void OnNext()
    {
        if (SingletonEx<ArmyConfigCtr>.Singleton.Model.CurIndex + 1 < SingletonEx<ArmyConfigCtr>.Singleton.Model.curCityTroops.Count)
        {
            SingletonEx<ArmyConfigCtr>.Singleton.Model.CurIndex++;
        }
        display();
    }
    /// <summary>
    /// 配置按钮
    /// </summary>
    void OnPeiZhi()
    {
        // Sets the flag and opens the card list, then advances the guide with step "14".
        SingletonEx<ArmyConfigCtr>.Singleton.Model.isShowHeroList = true;
        setHeroListActive();
        SingletonEx<GuideCtr>.Singleton.dispatchNextGuide("14");
    }
    /// <summary>
    /// 征兵按钮
    /// </summary>
    void OnZhengBing()
    {
        if (curTroopInfo == null || curTroopInfo.troop == null)
        {
            Debug.LogError("没有部队数据，不能征兵");
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(10104), 2, true);
            SingletonEx<GuideCtr>.Singleton.weakGuideRmoveLister();
            return;
        }

        //需要判断所在的城市是否在建设中,不能征兵，
        TileTypeEnum type = RegionMapManager.Singleton.GetMapElementTypeById(SingletonEx<ArmyConfigCtr>.Singleton.Model.curCity.elementType);
        if (type == TileTypeEnum.ZhuJiDi || type == TileTypeEnum.FenJiDi)
        {
            for (int i = 0; i < SingletonEx<ArmyConfigCtr>.Singleton.Model.curCity.buildingList.Count; i++)
            {
                // A building matches when its cId is in the same hundred block as configured value
                // 94 and lower by 1 to 98. For example, a value of 1205 matches cId 1203 (both in
                // block 12, difference 2). It does not match 1205 or 1105.
                int compareValue = BeanFactory.getAnythingBean(94).value;
                if (compareValue / 100 == SingletonEx<ArmyConfigCtr>.Singleton.Model.curCity.buildingList[i].cId / 100 && compareValue - SingletonEx<ArmyConfigCtr>.Singleton.Model.curCity.buildingList[i].cId > 0 && compareValue - SingletonEx<ArmyConfigCtr>.Singleton.Model.curCity.buildingList[i].cId < 99)
                {
                    SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(10102), 2, true);
                    SingletonEx<GuideCtr>.Singleton.weakGuideRmoveLister();
                    return;
                }
            }
        }

        HeroStatusType status = curTroopInfo.getStatus(TroopStatusDisplayType.outstation);
        // Only the wait, tired, hurt and draft statuses may recruit.
        if (status != HeroStatusType.wait && status != HeroStatusType.tired && status != HeroStatusType.hurt && status != HeroStatusType.draft)
        {
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(20149), 2, true);
            SingletonEx<GuideCtr>.Singleton.weakGuideRmoveLister();
            return;
        }
		// The draft view's model is built from the current troop and city before the view is
		// pushed. The region map is hidden afterwards.
		SingletonEx<DraftSoldierCtr>.Singleton.Model = new DraftSoldierModel(
            SingletonEx<ArmyConfigCtr>.Singleton.Model.curCityTroops[SingletonEx<ArmyConfigCtr>.Singleton.Model.CurIndex],
            SingletonEx<ArmyConfigCtr>.Singleton.Model.curCity);
        SingletonTemplate<UIMgr>.Singleton.PushView<DraftSoldierView>();
		SingletonEx<RegionMapviewCtr>.Singleton.isHideMap(true);
	}
    /// <summary>
    /// 部队互换按钮的响应
    /// </summary>
    void OnHuHuan()
    {
        // Each press shows the swap panel and starts a new BuduiHuHuanComponent on the swap area.
        isDisplayHuhuan(true);
        var buduiHuhuanComponent = new BuduiHuHuanComponent();
        buduiHuhuanComponent.DoStart(ui_ConfigurateTroopsPanel.gameObject);
 
    }
    /// <summary>
    /// 关闭部队互换界面
    /// </summary>
    void OnCloseHuhuan()
    {
        isDisplayHuhuan(false);
    }
    /// <summary>
    /// 显示或隐藏部队互换界面
    /// </summary>
    /// <param name="isDisplay"></param>
    void isDisplayHuhuan(bool isDisplay)
    {
        ui_MiddlePanel.gameObject.SetActive(isDisplay);
        ui_topPanel.gameObject.SetActive(!isDisplay);
        ui_downPanel.gameObject.SetActive(!isDisplay);
    }

    public void UseClickPeizhi()
    {
        // Calls OnPeiZhi only if the configure button's object is active and the Button is enabled
        // and active in the hierarchy, so a call from code cannot bypass the greyed state that
        // display sets.
        if (ui_peizhiBtn.gameObject.activeSelf && ui_peizhiBtn.enabled && ui_peizhiBtn.isActiveAndEnabled)
        {
            OnPeiZhi();
        }
    }
    #endregion

    /// <summary>
    /// Returns true when placing heroId at slot pos would push the troop's cost above the city's
    /// cost cap.
    /// </summary>
    public bool costIsOverflow(long heroId, int pos)
    {
        bool isOverflow = false;

        c_HeroData curHeroData = SingletonEx<DataMgr>.Singleton.getHeroData(heroId);
        // Starts from the current troop cost plus the new hero's cost.
        int costNum = curHeroData.heroConfig.cost + curTroopInfo.costNum;
        bool IsSameHero = false;
        // If the hero is already in this troop, which is a move within the troop, its own cost is
        // subtracted again, so the total does not change.
        foreach (c_HeroData heroData in curTroopInfo.heros.Values)
        {
            if (heroData.heroSD.uId == curHeroData.heroSD.uId)
            {
                IsSameHero = true;
                costNum -= heroData.heroConfig.cost;
            }
        }

        // For a hero from outside the troop, the cost of whoever holds slot pos is subtracted,
        // since that hero will be replaced. Example: troop cost 8, new hero 4, slot hero 3, cap 10
        // gives 8+4-3 = 9, which is not over the cap.
        if (!IsSameHero)
        {
            for (int i = 0; i < squadItemComponentList.Count; i++)
            {
                if (squadItemComponentList[i].pos == pos && squadItemComponentList[i].squadData != null)
                {
                    costNum -= squadItemComponentList[i].squadData.heroConfig.cost;
                }
            }
        }


        if (costNum > SingletonEx<DataMgr>.Singleton.getCityBuff(curTroopInfo.cityId).cost)
        {
            isOverflow = true;
        }
        else
        {
            isOverflow = false;
        }

        return isOverflow;
    }



    /// <summary>
    /// Passes the recruit info list to every squad slot cell so each can play its own count
    /// animation.
    /// </summary>
    public void ShowDaiBingNumAni(List<Message.RecruitSoldierInfo> list)
    {
        if (squadItemComponentList != null)
        {
            foreach (var item in squadItemComponentList)
            {
                item.ShowDaiBingNumAni(list);
            }
        }
    }
}
