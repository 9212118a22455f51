/*
 * Fills the battle result screen's UI widgets from a battle's hero and item records. Each
 * component's DoStart first calls AutoSetGoProperty with itself and the given GameObject, then
 * reads template beans from BeanFactory by the record's ids and sets texts and sprites through the
 * Res singleton. BattleHeroCardComponent draws one hero card with its experience outcome, and
 * AwardCellComponent draws one reward and resizes its cell to the text. HeroTitleComponent puts
 * localized headings on a stats row, and BattleMyHeroComponent fills the same row with one hero's
 * numbers. The components share no state, so each GameObject is set up independently.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Message;
using Data.Beans;

[Serializable]
public class BattleHeroCardComponent : ComponentEx
{
    public Transform ui_HeroFushuPanel;
    public Text ui_FushuText;
    public Text ui_JinjieShuxing;
    public Image ui_HeroCardItem;
    public Image ui_HeroInfoPanel;
    public Image ui_HeroAwakeStatusImage;
    public Image ui_JipinIcon;
    public Image ui_SoldierType;
    public Image ui_Numbg;
    public Text ui_NameText;
    public Text ui_LvText;
    public Text ui_AttactDesText;
    public Text ui_SoldierNumText;
    public Text ui_CostText;

    /// <summary>
    /// isMyTroop limits the experience and level panel to the player's own side; other heroes get
    /// the card without it.
    /// </summary>
    public void DoStart(GameObject go, WarHero heroInfo, bool isMyTroop)
    {
        this.AutoSetGoProperty(this, go);
        t_herolistBean herolistTemplate = BeanFactory.getHerolistBean(heroInfo.cId);
        t_soldierBean soldierBean = BeanFactory.getSoldierBean(heroInfo.soldierCId);

        SingletonTemplate<Res>.Singleton.SetImageSprite(ui_HeroInfoPanel, herolistTemplate.cardPic);
        SingletonTemplate<Res>.Singleton.SetImageSprite(ui_SoldierType, soldierBean.icon);

        // The awake flag picks between two fixed frame sprites, and the card picture itself comes
        // from the hero template's cardPic.
        if (heroInfo.beAwake == true)
        {
            SingletonTemplate<Res>.Singleton.SetImageSprite(ui_HeroAwakeStatusImage, "hero_kapaijuexing");
        }
        else
        {
            SingletonTemplate<Res>.Singleton.SetImageSprite(ui_HeroAwakeStatusImage, "hero_dakapai2");
        }
        
        this.ui_NameText.text = herolistTemplate.name;
        this.ui_LvText.text = "Lv." + heroInfo.levelEnd;
        this.ui_CostText.text = "" + herolistTemplate.cost;
        this.ui_SoldierNumText.text = "" + heroInfo.soldierEnd;
        // The bar shows the share of soldiers left, as soldierEnd over soldierBegin; for example
        // 30 left of 120 gives a fill of 0.25.
        ui_Numbg.fillAmount = (float)heroInfo.soldierEnd / (float)heroInfo.soldierBegin;
        this.ui_AttactDesText.text = "" + herolistTemplate.range;
        this.ui_JinjieShuxing.gameObject.SetActive( true );
        // A zero or negative advanceCount leaves the text empty, and 3 shows " +3"; the object is
        // activated first, so a reused card shows whichever value is current.
        this.ui_JinjieShuxing.text = heroInfo.advanceCount <= 0 ? "" : " +" + heroInfo.advanceCount;

        this.ui_JipinIcon.gameObject.SetActive(true);
        var jipinName = ToolsEx.getHeroQualityImageName(herolistTemplate.rank);
        SingletonTemplate<Res>.Singleton.SetImageSprite(this.ui_JipinIcon, jipinName);

        // The panel is switched on before the branches so that only the final else hides it.
        this.ui_HeroFushuPanel.gameObject.SetActive(true);
        // A hero of the player's side that already started at or above the level limit for its
        // advanceCount gets a fixed localized text instead of experience numbers.
        if( isMyTroop && heroInfo.levelBegin >= ToolsEx.getHeroLvLimit(heroInfo.advanceCount) )
        {
            this.ui_FushuText.text = BeanFactory.getLanguageContent(19801171);
        }
        else if( isMyTroop && heroInfo.exp > 0 )
        {
            // With exp 120, levelBegin 10 and levelEnd 11 this shows "EXP+120" and "Levelup 11" on
            // two lines; without a level gain only the EXP line is shown.
            if (heroInfo.levelEnd > heroInfo.levelBegin)
            {
                this.ui_FushuText.text = "EXP+" + heroInfo.exp + "\nLevelup " + heroInfo.levelEnd;
            }
            else
            {
                this.ui_FushuText.text = "EXP+" + heroInfo.exp;
            }
        }
        else
        {
            this.ui_HeroFushuPanel.gameObject.SetActive(false);
        }

        // Only dead heroes are changed here, and the awake status image call comes after the
        // card-wide call, so its setting is the one applied last to that image.
        if (heroInfo.beDie == true)
        {
            ui_HeroCardItem.gameObject.setToGrayIncludeChilds<Image>(true);
            ui_HeroAwakeStatusImage.gameObject.setToGray(false);
            ui_HeroInfoPanel.gameObject.setTextToGrayIncludeChilds(true);
        }
    }
};

[Serializable]
public class AwardCellComponent : ComponentEx
{
    public Text ui_AwardNumText;
    public Image ui_AwardIconImage;

    /// <summary>
    /// The cell's icon is found in two steps: the item id gives a prop bean, whose icon id gives
    /// the icon bean holding the sprite name.
    /// </summary>
    public void DoStart(GameObject go,GameItem itemInfo)
    {
        this.AutoSetGoProperty(this, go);
        t_propBean prop = BeanFactory.getPropBean(itemInfo.id);
        t_iconListBean icon = BeanFactory.getIconNameBeanById( prop.icon );
        SingletonTemplate<Res>.Singleton.SetImageSprite( this.ui_AwardIconImage , icon.pic );
        this.ui_AwardNumText.text = "+ " + itemInfo.count;
        // The text is fitted to its content before the cell width is read from it below.
        ZUITools.FixTextBoundsToItsContent(ui_AwardNumText , true);
        // The cell's width is set to end at the text's right edge, the anchored x plus the fitted
        // width, while its height is kept; an x of 40 and a width of 60 give a width of 100.
        go.GetComponent<RectTransform>().sizeDelta = new Vector2(
            this.ui_AwardNumText.GetComponent<RectTransform>().anchoredPosition.x +
            this.ui_AwardNumText.GetComponent<RectTransform>().sizeDelta.x , go.GetComponent<RectTransform>().sizeDelta.y );

    }
}

[Serializable]
public class HeroTitleComponent : ComponentEx
{
    public Text ui_GongjiShadiText;
    public Text ui_JinengShadiText;
    public Text ui_JinengShifangNumText;
    public Text ui_TotalSoldierNumText;
    public Text ui_RecoveSoldierNumText;
    public Text ui_LossSoldierNumText;
    public Text ui_ShangbingNumText;

    /// <summary>
    /// Only fixed language ids are read here, so the headings do not depend on any battle data.
    /// </summary>
    public void DoStart(GameObject go)
    {
        this.AutoSetGoProperty(this, go);

        ui_GongjiShadiText.text = BeanFactory.getLanguageContent(19802012);
        ui_JinengShadiText.text = BeanFactory.getLanguageContent(19802013);
        ui_JinengShifangNumText.text = BeanFactory.getLanguageContent(19802014);
        ui_TotalSoldierNumText.text = BeanFactory.getLanguageContent(19802015);
        ui_RecoveSoldierNumText.text = BeanFactory.getLanguageContent(19801172);
        ui_LossSoldierNumText.text = BeanFactory.getLanguageContent(19802016);
        ui_ShangbingNumText.text = BeanFactory.getLanguageContent(19802017);
    }
}

[Serializable]
public class BattleMyHeroComponent :ComponentEx
{
    public Text ui_GongjiShadiText;
    public Text ui_JinengShadiText;
    public Text ui_JinengShifangNumText;
    public Text ui_TotalSoldierNumText;
    public Text ui_RecoveSoldierNumText;
    public Text ui_LossSoldierNumText;
    public Text ui_ShangbingNumText;
    public Image ui_HeroIcon;
    public Transform ui_HeroPanel;
    public Text ui_NoHero;
    public Image ui_SoldierType;
    public Text ui_SoldierLvText;
    public Image ui_XingjiIcon;
    public Text ui_NameText;
    public Text ui_LvText;
    public Text ui_JinjieText;
    
    /// <summary>
    /// A null heroInfo is allowed and shows the empty-slot state.
    /// </summary>
    public void DoStart(GameObject go, WarHero heroInfo)
    {
        this.AutoSetGoProperty(this, go);

        if (heroInfo == null)
        {
            // No text is rewritten in this branch, so values from an earlier call stay in the
            // hidden objects.
            this.displayText(false);
        }
        else
        {
            this.ui_GongjiShadiText.text = "" + heroInfo.hurtAtk;
            this.ui_JinengShadiText.text = "" + heroInfo.hurtSkill;
            this.ui_JinengShifangNumText.text = "" + heroInfo.skillTrigger;
            this.ui_TotalSoldierNumText.text = "" + heroInfo.soldierBegin;
            this.ui_RecoveSoldierNumText.text = "" + heroInfo.recoverCount;
            // Lost soldiers are those neither remaining nor wounded: 100 at start, 60 at the end
            // and 15 wounded give 25.
            this.ui_LossSoldierNumText.text = "" + (heroInfo.soldierBegin - heroInfo.soldierEnd - heroInfo.solderHurt);
            this.ui_ShangbingNumText.text = "" + heroInfo.solderHurt;

            this.ui_JinjieText.gameObject.SetActive( true );
            this.ui_JinjieText.text = heroInfo.advanceCount <= 0 ? "" : " +" + heroInfo.advanceCount;

            t_herolistBean heroBean = BeanFactory.getHerolistBean(heroInfo.cId);
            t_soldierBean soldierBean = BeanFactory.getSoldierBean(heroInfo.soldierCId);

            this.ui_XingjiIcon.gameObject.SetActive(true);
            string spriteName = ToolsEx.getHeroQualityImageName(heroBean.rank);
            SingletonTemplate<Res>.Singleton.SetImageSprite(this.ui_XingjiIcon, spriteName);

            if (soldierBean != null)
            {
                SingletonTemplate<Res>.Singleton.SetImageSprite(this.ui_SoldierType, soldierBean.icon);
            }

            this.ui_SoldierLvText.text = heroBean.range.ToString();

            //英雄图片
            SingletonTemplate<Res>.Singleton.SetImageSprite(this.ui_HeroIcon.GetComponent<Image>(), !heroInfo.beAwake ? "chuzheng_kongkapai" : "chuzheng_kongkapaijuexing");
            
            SingletonTemplate<Res>.Singleton.SetImageSprite(this.ui_HeroPanel.gameObject.GetComponent<Image>(),heroBean.cardPic);

            this.ui_NameText.text = heroBean.name;
            this.ui_LvText.text = "Lv." + heroInfo.levelEnd;

            // The stats and hero panel are shown only after every field is filled.
            this.displayText(true);
        }

    }
    
    /// <summary>
    /// The seven stat texts and the hero panel are switched together, and ui_NoHero always takes
    /// the opposite state.
    /// </summary>
    private void displayText(bool isDisplay)
    {
        this.ui_GongjiShadiText.gameObject.SetActive(isDisplay);
        this.ui_JinengShadiText.gameObject.SetActive(isDisplay);
        this.ui_JinengShifangNumText.gameObject.SetActive(isDisplay);
        this.ui_TotalSoldierNumText.gameObject.SetActive(isDisplay);
        this.ui_RecoveSoldierNumText.gameObject.SetActive(isDisplay);
        this.ui_LossSoldierNumText.gameObject.SetActive(isDisplay);
        this.ui_ShangbingNumText.gameObject.SetActive(isDisplay);

        this.ui_HeroPanel.gameObject.SetActive(isDisplay);
        this.ui_NoHero.gameObject.SetActive(!isDisplay);
    }
}
