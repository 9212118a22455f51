/*
 * Fills one hero card's widgets from a c_HeroData. DoStart binds the public fields onto the given
 * GameObject, adds a ZUIGesture and hides the status widgets and ui_daojishiText, so it must run
 * before any data call. updateData then calls displayView, which sets the card sprites, name,
 * level, range and advance count. It also picks at most one status string by priority, and
 * setStatusText shows the status widgets only when that string is non-empty.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 武将条目，基础倒计时等
/// 竞技场备选武将
/// 战术-布阵武将列表
/// </summary>
public class BaseHeroItem : ComponentEx
{

    public c_HeroData hero;

	//-------------
	public Button heroButton;
	public Image ui_HeroImage;
	public Text ui_NameText;
	public Text ui_LvText;
	public Text ui_GongjiJuliText;
	public Image ui_zhuangtaiImage;
	public Text ui_zhuangtaiText;
	public Text ui_daojishiText;
	public Image ui_daibingleixing;
	public Image ui_StarImage;
	public UIScrollRectEx ui_StarListView;
	public Image ui_jipinImage;
	public Transform ui_StarListPanel;
    public Text ui_TroopTypeText;
    public Image tagImg;
    public Text ui_JinjieText;

    public ZUIGesture uiGesture;
    public void DoStart(GameObject go)
    {
        // Fills the public widget fields from go; every field access below depends on this running
        // first.
        this.AutoSetGoProperty(this, go, new object[] { });
        gameObject.SetActive(true);
        uiGesture = gameObject.getOrAddComponent<ZUIGesture>();
        isShowStatus(false);
        ui_daojishiText.gameObject.SetActive(false);
    }

    public void updateData(c_HeroData heroData)
    {
        addListeners();
        displayView(heroData);
    }

    /// <summary>
    /// 是否显示状态
    /// </summary>
    /// <param name="isShow"></param>
    public void isShowStatus(bool isShow = true)
    {
        ui_zhuangtaiImage.gameObject.SetActive(isShow);
        ui_zhuangtaiText.gameObject.SetActive(isShow);
    }

    /// <summary>
    /// 设置状态文本
    /// </summary>
    /// <param name="status"></param>
    public void setStatusText(string status)
    {
        // Null or empty hides both status widgets instead of showing a blank label.
        if (string.IsNullOrEmpty(status))
        {
            isShowStatus(false);
        }
        else
        {
            isShowStatus(true);
            ui_zhuangtaiText.text = status;
        }
    }

    /// <summary>
    /// Adds the listeners.
    /// </summary>
    private void addListeners()
    {
        removeListeners();
    }

    private void onClickHeroButton()
    {
    }

    /// <summary>
    /// Removes the listeners.
    /// </summary>
    private void removeListeners()
    {
    }

    /// <summary>
    /// 展示
    /// </summary>
    /// <param name="heroData"></param>
    public void displayView(c_HeroData heroData)
    {
        this.hero = heroData;
        // A null heroData clears hero but leaves every widget showing its previous content.
        if (heroData != null)
        {
			// The card background is one of two sprites chosen by hero.isAwake.
			SingletonTemplate<Res>.Singleton.SetImageSprite(gameObject.GetComponent<Image>(), hero.isAwake ? "chuzheng_kongkapaijuexing" : "chuzheng_kongkapai");
            ui_HeroImage.gameObject.SetActive(true);
            ui_TroopTypeText.gameObject.SetActive(false);
            SingletonTemplate<Res>.Singleton.SetImageSprite(ui_HeroImage, hero.heroConfig.cardPic);
            ui_NameText.text = hero.heroConfig.name;

            // Level 5 gives "Lv.5".
            ui_LvText.text = "Lv." + hero.Level;
            ui_GongjiJuliText.text = hero.heroConfig.range.ToString();
            SingletonTemplate<Res>.Singleton.SetImageSprite(ui_daibingleixing, hero.soldierPic);
            SingletonTemplate<Res>.Singleton.SetImageSprite(ui_jipinImage, hero.qualityPic);

            SkillModel skillModel=null;
            Data.Beans.t_skillBean tSkillBean= BeanFactory.getSkillBean(hero.heroSD.fristSkillCId) ;
            if (heroData.heroConfig.makeSkill > 0)
            {
                skillModel = new SkillModel(heroData.heroConfig.makeSkill);
            }

            string status = "";
            // Priority: being in a troop wins over a second or wake skill, which wins over
            // protected; a troop hero with a wake skill shows only entry 10068. The remaining
            // branches leave status empty, which hides the status widgets.
            if (hero.IsInTroop)
            {
                status =   BeanFactory.getLanguageContent(10068);
            }
            else if (hero.heroSD.secondSkillCId > 0 || hero.heroSD.wakeSkillCId > 0)
            {
                status =  BeanFactory.getLanguageContent(10184);
            }
            else if (hero.heroSD.@protected)
            {
                status =  BeanFactory.getLanguageContent(30106);
            }else if (hero.Level > 1 || tSkillBean.level>1) 
            {

                status = "";
            }
            else
            {
               status = "";
            }

            setStatusText(status);

            ui_JinjieText.gameObject.SetActive(true);
            // An advancedCount of 3 shows "+3"; zero or less leaves the label active but empty.
            ui_JinjieText.text = hero.heroSD.advancedCount>0 ? "+" + hero.heroSD.advancedCount : string.Empty;
        }
    }
}
