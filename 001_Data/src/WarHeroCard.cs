/*
 * Shows one battle hero card. origin_Start reads the c_warHero passed as the first start parameter
 * and fills the card's texts and sprites from its heroBean, heroSD and picture fields. When no
 * parameter is given, the card's widgets are left as they are.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WarHeroCard : ComponentEx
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
    public Image ui_HeroIconBg;
    public Image ui_HeroAwakeStatusImage;
    public Image ui_HeroIcon;

    private List<c_HeroData> heroList;
    public c_warHero heroInfo;

    public WarHeroCard()
    {
    }

    public override void DoStart(GameObject obj, params object[] parma)
    {
        base.DoStart(obj, parma);
    }

    public override void origin_Start(params object[] param)
    {
        base.origin_Start(param);
        // The button comes from the card's own GameObject, replacing any value bound earlier;
        // addListeners and removeListeners both use it.
        this.heroButton = this.gameObject.GetComponent<Button>();
        if (param != null && param.Length > 0)
        {
            // param[0] must be a c_warHero or the cast throws; any further parameters are ignored.
            this.heroInfo = (c_warHero)param[0];
            this.displayHeroCard();
        }
    }

    private void addListeners()
    {
        // Removing first stops a repeated call from registering onClickHero twice. UnityEvent
        // matches a removal by target and method, so a freshly created delegate still finds the
        // earlier one.
        this.removeListeners();
        this.heroButton.onClick.AddListener(new UnityEngine.Events.UnityAction(this.onClickHero));
    }

    private void removeListeners()
    {
        this.heroButton.onClick.RemoveListener(new UnityEngine.Events.UnityAction(this.onClickHero));
    }

    public void onClickHero()
    {
    }

    private void displayHeroCard()
    {
        this.ui_SoldierNumText.text = this.heroInfo.heroSD.soldierBegin.ToString();
        // The soldier bar is shown full, alongside the count from heroSD.soldierBegin.
        this.ui_Numbg.fillAmount = 1f;
        this.ui_CityNameBg.gameObject.SetActive(false);

        SingletonTemplate<Res>.Singleton.SetImageSprite(this.ui_HeroTypeIcon, this.heroInfo.heroBean.tag);
        SingletonTemplate<Res>.Singleton.SetImageSprite(this.ui_HeroIcon, this.heroInfo.heroCard);

        this.ui_NameText.text = this.heroInfo.heroBean.name;
        this.ui_LvText.text = "Lv." + this.heroInfo.heroSD.levelBegin.ToString();
        this.ui_AttactDesText.text = this.heroInfo.heroBean.range.ToString();
        this.ui_CostText.text = this.heroInfo.heroBean.cost.ToString();
        SingletonTemplate<Res>.Singleton.SetImageSprite(this.ui_SoldierType, this.heroInfo.soldierPic);
        this.ui_JipinIcon.gameObject.SetActive(true);
        SingletonTemplate<Res>.Singleton.SetImageSprite(this.ui_JipinIcon, this.heroInfo.qualityPic);

        // One of the two sprites is always set, so the status image never keeps the sprite of a
        // previously shown hero.
        if (this.heroInfo.isAwake)
        {
            SingletonTemplate<Res>.Singleton.SetImageSprite(this.ui_HeroAwakeStatusImage, "hero_kapaijuexing");
        }
        else
        {
            SingletonTemplate<Res>.Singleton.SetImageSprite(this.ui_HeroAwakeStatusImage, "hero_dakapai2");
        }
    }

    private void onHeroInfo()
    {
    }
}
