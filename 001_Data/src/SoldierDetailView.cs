/*
 * Soldier detail screen. When loading completes, it binds its ui_ fields, registers itself on
 * SoldierDetailCtr, attaches its canvas to the main UI camera, and sets the static titles and
 * resource icons. It then fills in the soldier data and plays the open animation. The soldier
 * shown comes from the controller's model, so soldierCid must be set before the view loads. Back
 * closes the screen by popping it from the UI stack.
 */
using Data;
using Data.Beans;
using UnityEngine;
using UnityEngine.UI;

public class SoldierDetailView : UIView{
    public UnityEngine.Transform	ui_SoldierDetailView;
    public UnityEngine.UI.Button	ui_BackButton;
    public UnityEngine.Transform	ui_MidPanel;
    public UnityEngine.UI.Text	ui_NameTxt;
    public UnityEngine.UI.Image	ui_SoldierPic;
    public UnityEngine.UI.Text	ui_DesTxt;
    public UnityEngine.UI.Text	ui_TitleTxt1;
    public UnityEngine.UI.Text	ui_ContentTxt1;
    public UnityEngine.UI.Text	ui_TitleTxt2;
    public UnityEngine.UI.Text	ui_ContentTxt2;
    public UnityEngine.UI.Text	ui_TitleTxt3;
    public UnityEngine.UI.Text	ui_TitleTxt4;
    public UnityEngine.UI.Image	ui_ResIcon1;
    public UnityEngine.UI.Text	ui_ResTxt1;
    public UnityEngine.UI.Image	ui_ResIcon2;
    public UnityEngine.UI.Text	ui_ResTxt2;
    public UnityEngine.UI.Image	ui_ResIcon3;
    public UnityEngine.UI.Text	ui_ResTxt3;
    public UnityEngine.UI.Image	ui_ResIcon4;
    public UnityEngine.UI.Text	ui_ResTxt4;
    public UnityEngine.UI.Image	ui_UseResIcon;
    public UnityEngine.UI.Text	ui_UseResTxt;

    public override void OnLoadCompleted(){
        base.OnLoadCompleted();
        // Must run before any ui_ field below is read.
        AutoSetGoProperty(this);
        // Lets the controller reach this instance through its view field.
        SingletonEx<SoldierDetailCtr>.Singleton.view = this;
        RootObject.SetActive(true);
        ui_SoldierDetailView.gameObject.getComponent<Canvas>().worldCamera = SingletonEx<CommonCtr>.Singleton.view.ui_Camera_MainUI;
        ui_BackButton.onClick.AddListener(Back);

        ui_TitleTxt1.text = BeanFactory.getLanguageContent(20235);
        ui_TitleTxt2.text = BeanFactory.getLanguageContent(20236);
        ui_TitleTxt3.text = BeanFactory.getLanguageContent(20237);
        ui_TitleTxt4.text = BeanFactory.getLanguageContent(20238);
        // The four cost rows and the upkeep row get their icons from icon-name beans looked up by
        // id.
        Res.Singleton.SetImageSprite(ui_ResIcon1, BeanFactory.getIconNameBeanById(1).pic);
        Res.Singleton.SetImageSprite(ui_ResIcon2, BeanFactory.getIconNameBeanById(3).pic);
        Res.Singleton.SetImageSprite(ui_ResIcon3, BeanFactory.getIconNameBeanById(4).pic);
        Res.Singleton.SetImageSprite(ui_ResIcon4, BeanFactory.getIconNameBeanById(6).pic);
        Res.Singleton.SetImageSprite(ui_UseResIcon, BeanFactory.getIconNameBeanById(4).pic);
        displaydata();
        openWithAni();
    }

    void openWithAni()
    {
        ToolsEx.showViewWithAni(ui_SoldierDetailView.gameObject);
    }

    public override void Back()
    {
        base.Back();
        UIMgr.Singleton.PopView();
    }

    void displaydata()
    {
        Data.Beans.t_soldierBean bean = SingletonEx<SoldierDetailCtr>.Singleton.getBeanbyCid();
        // Without a bean, the middle panel is hidden and the name, picture and cost texts are not
        // touched.
        if (bean != null)
        {
            ui_MidPanel.gameObject.SetActive(true);
            ui_NameTxt.text = bean.name;
            Res.Singleton.SetImageSprite(ui_SoldierPic, bean.picture);
            ui_DesTxt.text = bean.desc;
            ui_ContentTxt1.text = bean.control;
            ui_ContentTxt2.text = bean.characteristics;
            ui_ResTxt1.text = bean.titanium + "";
            ui_ResTxt2.text = bean.H2 + "";
            ui_ResTxt3.text = bean.water + "";
            ui_ResTxt4.text = bean.cash + "";
            // Upkeep is shown as a rate: a waterCost of 20 displays as "20/h".
            ui_UseResTxt.text = bean.waterCost + "/h";
        }
        else
        {
            ui_MidPanel.gameObject.SetActive(false);
        }
    }


}
