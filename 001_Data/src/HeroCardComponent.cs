/*
 * Shows one hero card: portrait, cost, carried troop count and status, built on a child
 * TroopHeroInfoComponent. desplay can be called again and again; the child is created on the first
 * call and refreshed afterwards. In normal mode each card becomes a drag source carrying
 * "-1_heroUid", where -1 marks a drag from the hero list rather than from a slot. Clicking opens
 * hero details, or for an empty card on a base tile asks the army screen to start configuring.
 * ConfigHeroDataModel carries the hero and mode into origin_Start.
 */
using Message;
using UnityEngine;
using UnityEngine.UI;

public class ConfigHeroDataModel
{
    public c_HeroData heroData;
    public HeroCardComponent.HeroInfoType type;

    public ConfigHeroDataModel(c_HeroData heroData,HeroCardComponent.HeroInfoType type)
    {
        this.heroData = heroData;
        this.type = type;
    }
}

public class HeroCardComponent : ComponentEx
{
    public enum HeroInfoType
    {
        special1,//旧版武将列表中的正常（点击会被touchcheck拦截）
        normal//新版
    }

    /// <summary>
    /// 显示英雄数据
    /// </summary>
    public Transform ui_HeroItem;
    /// <summary>
    /// 带兵数量
    /// </summary>
    public Text ui_daibingNun;
    /// <summary>
    /// 在已出征的部队中显示 驻守、培养、前往
    /// </summary>
    public Text ui_zhuangtaiText;
    /// <summary>
    /// 招募中的部队显示收兵倒计时
    /// </summary>
    public Text ui_daojishiText;
    /// <summary>
    /// 驻守、培养、前往的背景
    /// </summary>
    public Image ui_zhuangtaiTextBg;
    /// <summary>
    /// 带兵数量的背景
    /// </summary>
    public Image ui_daibingNunBg;
    /// <summary>
    /// 当前英雄的武勇消耗
    /// </summary>
    public Text ui_CostText;

    /// <summary>
    /// 英雄伤兵状态
    /// </summary>
    public Image ui_HeroImage;

    public Image ui_BlackMask;

    public GameObject obj;

    public HeroInfoType curType = HeroInfoType.normal;

    private c_HeroData data;

    /// <summary>
    /// Created on the first desplay call; qianfengIsOpen uses it, so desplay must run first.
    /// </summary>
    TroopHeroInfoComponent component;

    public override void DoStart(GameObject go, params object[] param)
    {
        base.DoStart(go);
        AutoSetGoProperty(this, go,param);
        obj = go;

    }

    public override void origin_Start(params object[] data)
    {
        base.origin_Start(data);
        // Only the first parameter is used, and only when it is a ConfigHeroDataModel; otherwise
        // the card stays blank.
        if (data != null && data.Length > 0 && data[0] is  ConfigHeroDataModel)
        {
            ConfigHeroDataModel dataModel = data[0] as ConfigHeroDataModel;
            desplay(dataModel.heroData, dataModel.type);
        }
    }

    public void desplay(c_HeroData squadData,HeroInfoType type)
    {
        data = squadData;
        curType = type;
        if (component == null)
        {
            component = new TroopHeroInfoComponent();
            component.DoStart(ui_HeroItem.gameObject);
            component.showData(squadData, TroopHeroInfoComponent.TroopHeroInfoType.Home);
        }
        else
        {
            component.displayView(squadData);
        }

        // Clearing listeners before adding one stops repeated desplay calls from stacking click
        // handlers.
        gameObject.getOrAddComponent<Button>().onClick.RemoveAllListeners();
        gameObject.getOrAddComponent<Button>().onClick.AddListener(onclick);


        // The mask is reset on each call so a reused card does not keep the previous hero's state.
        ui_BlackMask.gameObject.SetActive(false);

        if (squadData != null && squadData.IsInTroop)
        {
            // Uses the buff of the city chosen on the army screen and falls back to the hero's own
            // city; Model.curCity must be set.
            CityBuff buff = DataMgr.Singleton.getCityBuff(SingletonEx<ArmyConfigCtr>.Singleton.Model.curCity.uId);
            if(buff == null && squadData.city != null)
            {
                buff = DataMgr.Singleton.getCityBuff(squadData.city.uId);
            }
            // Capacity is level * 100 plus the buff's heroArmyCount. Example: level 5,
            // heroArmyCount 200 and military 350 give a fill of 350 / 700 = 0.5.
            int maxDaibingNun = squadData.Level * 100 + (buff == null?0:buff.heroArmyCount);
            ui_daibingNun.text = squadData.heroSD.military+"";
            ui_daibingNunBg.fillAmount = (float)squadData.heroSD.military / maxDaibingNun;
        }
        else
        {
            ui_daibingNun.text = "--";
            ui_daibingNunBg.fillAmount = 0;

        }
        if (squadData != null)
        {
            ui_CostText.text = squadData.heroConfig.cost.ToString();

            SingletonTemplate<Res>.Singleton.SetImageSprite(ui_HeroImage.GetComponent<Image>(), squadData.heroConfig.cardPic);

            if (curType == HeroInfoType.normal)
            {
                ZUIDrag drag = obj.getOrAddComponent<ZUIDrag>();
                // "-1" in the position part tells SquadItemComponent.onDrop that the hero comes
                // from the list, not from a slot.
                drag.CustomData = "-1_" + squadData.heroSD.uId;
                drag.draggingObjCall = getDragObj;

                if (squadData != null && squadData.IsInTroop)
                {
                    ui_zhuangtaiText.text = BeanFactory.getLanguageContent(10068);
                    ui_zhuangtaiTextBg.gameObject.SetActive(true);
                    ui_zhuangtaiText.gameObject.SetActive(true);
                }
                else
                {
                    // A hero not in a troop is darkened when DataMgr reports a troop hero with the
                    // same cId.
                    if (SingletonEx<DataMgr>.Singleton.isHeroInTroopWihtCid(squadData.cId))
                    {
                        ui_BlackMask.gameObject.SetActive(true);
                    }
                    ui_zhuangtaiTextBg.gameObject.SetActive(false);
                    ui_zhuangtaiText.gameObject.SetActive(false);
                }
                ui_daojishiText.gameObject.SetActive(false);
            }

        }


    }

    /// <summary>
    /// Passes the open state and the current army index to the child; call it only after desplay.
    /// </summary>
    public void qianfengIsOpen(bool isOpen)
    {
        component.isOpen(isOpen, SingletonEx<ArmyConfigCtr>.Singleton.Model.CurIndex);
    }

    /// <summary>
    /// The drag visual is a copy of the card, with anchors and pivot centred so it is placed by its
    /// centre.
    /// </summary>
    private GameObject getDragObj()
    {
        GameObject tempDrag = GameObject.Instantiate(obj.gameObject);
        RectTransform temp = tempDrag.transform as RectTransform;
        temp.anchorMin = Vector2.one * 0.5f;
        temp.anchorMax = Vector2.one * 0.5f;
        temp.pivot = Vector2.one * 0.5f;
        return tempDrag;
    }

    /// <summary>
    /// 详细信息
    /// </summary>
    public void onclick()
    {
        // Clicks are ignored while the guide is running.
        if (SingletonEx<GuideCtr>.Singleton.isGuideOpen)
        {
            return;
        }
        // With a hero, opens its details. An empty card on a base tile goes to onNullArmyClick; on
        // any other tile, a notice is shown.
        if (data != null)
        {
            Debug.LogError("点击了英雄卡牌 " + data.heroSD.uId);
            SingletonEx<HeroInfoCtr>.Singleton.show(data, true, 0);
        }
        else if (SingletonEx<ArmyConfigCtr>.Singleton.view.curTroopInfo.type == TileTypeEnum.FenJiDi || SingletonEx<ArmyConfigCtr>.Singleton.view.curTroopInfo.type == TileTypeEnum.ZhuJiDi)
        {
            SingletonEx<ArmyConfigCtr>.Singleton.onNullArmyClick();
        }
        else
        {
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(10357), 2, true);
        }
    }
}
