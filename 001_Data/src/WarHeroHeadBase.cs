/*
 * Fills a small hero head with a c_warHero's avatar, name, starting level, soldier type and
 * quality sprites. DoStart binds the fields through AutoSetGoProperty, after which UpdateData can
 * be called again for each new hero.
 */
using UnityEngine;
using UnityEngine.UI;

using Message;
using DG.Tweening;

public class WarHeroHeadBase : ComponentEx
{

    public c_warHero hero;
    public Button heroButton;

    public Image ui_HeroImage;
    public Text ui_NameText;
    public Text ui_LvText;
    public Text ui_GongjiJuliText;
    public Image ui_daibingleixing;
    public Image ui_StarImage;
    public UIScrollRectEx ui_StarListView;
    public Image ui_jipinImage;
    public Transform ui_StarListPanel;
    public Image tagImg;

    public override void DoStart(GameObject go, params object[] param)
    {
        this.AutoSetGoProperty<WarHeroHeadBase>(this, go, param);
    }

    public override void HandleStart(params object[] parma)
    {
        base.HandleStart(parma);
    }

    public override void origin_Start(params object[] parma)
    {
        base.origin_Start();
        

    }

    public void UpdateData(c_warHero heroData)
    {
        this.hero = heroData;
        // When heroData is null, the hero field is cleared but the widgets keep the previous
        // hero's image and texts.
        if(hero != null)
        {
            ui_HeroImage.gameObject.SetActive(true);
            SingletonTemplate<Res>.Singleton.SetImageSprite(this.ui_HeroImage, hero.heroAvatar);
            ui_NameText.text = hero.heroBean.name;
            ui_LvText.text = "Lv." + hero.heroSD.levelBegin.ToString();
            SingletonTemplate<Res>.Singleton.SetImageSprite(ui_daibingleixing, hero.soldierPic);
            SingletonTemplate<Res>.Singleton.SetImageSprite(ui_jipinImage, hero.qualityPic);
        }

    }
}
