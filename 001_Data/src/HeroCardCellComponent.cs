/*
 * Fills a hero card cell with one hero's data and opens the hero detail view when the card is
 * clicked. The cell takes either a HeroCardCellData (a hero list plus an index) or a single
 * c_HeroData. UpdateData picks the hero, records what to pass to the detail view, wires the click
 * handler and calls displayHeroCard. displayHeroCard writes the hero's troop, city, config,
 * quality, awake and advancement state into the bound UI fields.
 */
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine;
using System.Collections.Generic;

public class HeroCardCellComponent : ComponentEx
{
    public Button heroButton;

    public Image ui_JipinIcon;
    public Image ui_SoldierType;
    public Image ui_Numbg;
    public Image ui_HeroTypeIcon;
    public Transform ui_CityNameBg;
    public Text ui_CityNameText;
    public Text ui_NameText;
    public Text ui_LvText;
    public Transform ui_ZhengbingText;
    public Text ui_AttactDesText;
    public Text ui_SoldierNumText;
    public Text ui_CostText;
    public Text ui_JinjieShuxing;
    public Image ui_HeroIconBg;
    public Image ui_HeroIcon;
    public Image ui_HeroAwakeStatusImage;


    GameObject curGo;
    List<c_HeroData> heroList;
    c_HeroData curHeroInfo;
    int curHeroIndex;
    object herodata;

    public override void DoStart(GameObject go, params object[] param)
    {
        this.AutoSetGoProperty(this, go, param);
    }

    public override void origin_Start(params object[] param)
    {
        base.origin_Start(param);
        // Chooses by the type of the first argument. With no usable argument, the index becomes -1
        // and no hero is selected, so nothing is drawn.
        if (param != null && param.Length > 0 && param[0] is HeroCardCellData)
        {
            UpdateData((HeroCardCellData)param[0]);
        }
        else if (param != null && param.Length > 0 && param[0] is c_HeroData)
        {
            UpdateData((c_HeroData)param[0]);
        }
        else
        {
            curHeroIndex = -1;
            curHeroInfo = null;
        }
    }

    /// <summary>
    /// 设置卡牌信息
    /// </summary>
    /// <param name="data"></param>
    public void UpdateData(object data)
    {
        // heroButton must be read from this GameObject before addListeners, which uses it.
        heroButton = gameObject.GetComponent<Button>();
        addListeners();
        if (data is HeroCardCellData)
        {
            // herodata keeps the whole list so the detail view gets the list and the index
            // together. For example, index 2 in a three-hero list selects the third hero. If the
            // index is not below the count, curHeroInfo keeps its earlier value.
            heroList = (data as HeroCardCellData).heroDatas;
            curHeroIndex = (data as HeroCardCellData).heroIndex;
            herodata = heroList;
            if (heroList != null && heroList.Count > curHeroIndex)
            {
                curHeroInfo = heroList[curHeroIndex];
            }

            curGo = gameObject;
            gameObject.SetActive(true);
            curGo.GetComponent<Button>().onClick.AddListener(onHeroInfo);
            displayHeroCard();
        }
        else if (data is c_HeroData)
        {
            curHeroInfo = data as c_HeroData;
            // A single hero is treated as index 0, and the hero itself is what gets passed to the
            // detail view.
            curHeroIndex = 0;
            herodata = curHeroInfo;
            curGo = gameObject;
            gameObject.SetActive(true);
            curGo.GetComponent<Button>().onClick.AddListener(onHeroInfo);
            displayHeroCard();
        }
    }

    /// <summary>
    /// 添加监听
    /// </summary>
    void addListeners()
    {
        // Removing before adding keeps repeated UpdateData calls from stacking onClickHero on the
        // button.
        removeListeners();
        heroButton.onClick.AddListener(onClickHero);
    }


    /// <summary>
    /// 移除监听
    /// </summary>
    void removeListeners()
    {
        heroButton.onClick.RemoveListener(onClickHero);
    }

    public void onClickHero()
    {
        // herodata is either the list or the single hero, depending on which UpdateData branch
        // last ran.
        SingletonEx<HeroInfoCtr>.Singleton.show(herodata, true, curHeroIndex);
    }

    /// <summary>
    /// 显示卡牌信息
    /// </summary>
    void displayHeroCard()
    {
        // Only heroes in a troop show the recruit label, soldier count and city name.
        if (curHeroInfo.IsInTroop)
        {
            ui_ZhengbingText.gameObject.SetActive(true);
            ui_ZhengbingText.gameObject.GetComponent<Text>().text = BeanFactory.getLanguageContent(10068);
            ui_SoldierNumText.text = curHeroInfo.heroSD.military.ToString();
            Message.CityBuff buff = DataMgr.Singleton.getCityBuff(curHeroInfo.city.uId);
            // The bar fills to soldiers divided by Level×100 plus the city's heroArmyCount, or 0
            // when the city has no buff. For example, Level 5, a buff of 50 and 275 soldiers gives
            // 275/550 = 0.5.
            ui_Numbg.fillAmount = (float)curHeroInfo.heroSD.military / (curHeroInfo.Level * 100 + (buff == null ? 0 : buff.heroArmyCount));
            ui_CityNameBg.gameObject.SetActive(true);
            ui_CityNameText.text = curHeroInfo.city.name;
        }
        else
        {
            ui_ZhengbingText.gameObject.SetActive(false);
            ui_CityNameBg.gameObject.SetActive(false);
            // Outside a troop the count shows "--" and the bar is drawn full.
            ui_SoldierNumText.text = "--";
            ui_Numbg.fillAmount = 1;
        }

        SingletonTemplate<Res>.Singleton.SetImageSprite(ui_HeroTypeIcon, curHeroInfo.heroConfig.tag);
        SingletonTemplate<Res>.Singleton.SetImageSprite(ui_HeroIcon, curHeroInfo.heroConfig.cardPic);
        ui_NameText.text = curHeroInfo.heroConfig.name;
        ui_LvText.text = "Lv." + curHeroInfo.Level;
        ui_AttactDesText.text = curHeroInfo.heroConfig.range.ToString();
        ui_CostText.text = curHeroInfo.heroConfig.cost.ToString();
        SingletonTemplate<Res>.Singleton.SetImageSprite(ui_SoldierType, curHeroInfo.soldierPic);
        ui_JipinIcon.gameObject.SetActive(true);
        SingletonTemplate<Res>.Singleton.SetImageSprite(ui_JipinIcon, curHeroInfo.qualityPic);

        // The awake flag picks one of two named sprites for the card's status image.
        if (curHeroInfo.isAwake)
        {
            SingletonTemplate<Res>.Singleton.SetImageSprite(ui_HeroAwakeStatusImage, "hero_kapaijuexing");
        }
        else
        {
            SingletonTemplate<Res>.Singleton.SetImageSprite(ui_HeroAwakeStatusImage, "hero_dakapai2");
        }

        ui_JinjieShuxing.gameObject.SetActive(true);
        // Advancement shows as "+N" only when positive, so 3 gives "+3". Zero, a negative value or
        // a missing heroSD leaves the text empty.
        if (curHeroInfo.heroSD != null)
        {
            ui_JinjieShuxing.text = curHeroInfo.heroSD.advancedCount <= 0 ? string.Empty : "+" + curHeroInfo.heroSD.advancedCount;
        }
        else
        {
            ui_JinjieShuxing.text = string.Empty;
        }
    }

    void onHeroInfo()
    {
    }

}
