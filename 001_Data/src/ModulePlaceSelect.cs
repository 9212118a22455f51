/*
 * Drives the star selection and naming screen shown before a player is created. OnLoadCompleted
 * registers this view with PlaceSelectCtr, fills its labels from language content, and builds one
 * OneStarView per star map slot. It then asks the controller for a default star, which comes back
 * through onRecommendStarClicked and onStarclicked. A click on a star goes from OneStarView to
 * PlaceSelectCtr to onStarclicked, which stores the choice in selectStarInfo and refreshes the
 * description and the highlights. Next and Sure both check that choice with checkStar; Next opens
 * the name panel and sends ReqSelectStar, and Sure sends ReqCreatePlayer with the typed name.
 */
using Data;
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

using Data.Beans;
using Message;

public class ModulePlaceSelect : UIView
{
    public Transform ui_PlaceSelectView;

    public Transform ui_TopObj;
    public Button ui_closeBtn;
    public Text ui_TitleTxt;

    public Transform ui_AllStarContent;
    public Transform ui_AllStarImageBg;
    public Transform ui_UserNameImageBg;

    public Text ui_TuliTip1;
    public Text ui_TuliTip2;
    public Text ui_TuliTip3;

    public Button ui_NextBtn;
    public Text ui_NextBtnTxt;

    public Text ui_StarNameTip;
    public Text ui_StarDesTxt;

    public Transform ui_starMap1;
    public Transform ui_starMap2;
    public Transform ui_starMap3;
    public Transform ui_starMap4;
    public Transform ui_starMap5;
    public Transform ui_starMap6;
    public Transform ui_starMap7;
    public Transform ui_starMap8;
    public Transform ui_starMap9;
    public Transform ui_starMap10;
    public Transform ui_starMap11;
    public Transform ui_starMap12;
    public Transform ui_starMap13;

    public Transform ui_AllStarDownPanel;
    public Transform ui_TuliPanel;

    public Transform ui_UserNamePanel;
    public Text ui_UserNameTip;
    public Text ui_UserNameTip1;
    public InputField ui_NameInputField;
    public Text ui_Placeholder;

    public Button ui_RandomBtn;
    public Button ui_SureBtn;
    public Text ui_SureBtnTxt;

    public Transform ui_StarRecommended;
    public Image ui_CountryIcon;

    public Text ui_RecommendText;
    public Text ui_RecommendedTitle;
    public Transform ui_RecommendedPanel;
    public Text ui_RecommondedAward;
    public Image ui_AwardIconImage;
    public Text ui_RecommendedTips;


    /// <summary>
    /// One entry per star map slot, built by setupView with star ids 1 to 13; onStarclicked walks
    /// it to move the highlight to the chosen star.
    /// </summary>
    List<OneStarView> Comlist;

    /**我选择的星球 */
    private StarInfo selectStarInfo;
    /**推荐的星球 */
    private StarInfo recommondStarInfo;
    /**推荐星球浮标的信息*/
    private t_selectPlanetBean recommendSelectPlanetBean;

    public override void OnLoadCompleted()
    {
        base.OnLoadCompleted();
        AutoSetGoProperty(this);

        ((SingletonEx<PlaceSelectCtr>.Singleton) as PlaceSelectCtr).view = this;
        RootObject.SetActive(true);

        ui_PlaceSelectView.gameObject.getComponent<Canvas>().worldCamera = SingletonEx<CommonCtr>.Singleton.view.ui_Camera_MainUI;

        // Cleared so that Next or Sure pressed before any star is chosen fails checkStar and shows
        // its notice.
        selectStarInfo = null;

        ZUIFixScreen.init(ui_AllStarImageBg);
        ZUIFixScreen.init(ui_UserNameImageBg);

        ui_NextBtnTxt.text = BeanFactory.getLanguageContent(20271);

        ui_UserNameTip.text = BeanFactory.getLanguageContent(20272);

        ui_UserNameTip1.text = BeanFactory.getLanguageContent(20273);

        ui_SureBtnTxt.text = BeanFactory.getLanguageContent(30011);

        ui_TuliTip1.text = BeanFactory.getLanguageContent(20274);
        ui_TuliTip2.text = BeanFactory.getLanguageContent(20275);
        ui_TuliTip3.text = BeanFactory.getLanguageContent(20276);

        ui_RecommendedTitle.text = BeanFactory.getLanguageContent(19801209);
        ui_RecommendText.text = BeanFactory.getLanguageContent(19801209);

        // Config 279 text is split on '+': the first part is a prop id whose icon is shown, and
        // the second is the amount shown after '+', so 'A+50' makes the award label read '+50'.
        // With no '+', the icon and the label keep their prefab values.
        var c = BeanFactory.getAnythingBean(279).text.split('+');
        if (c.Length > 1)
        {
            var itemBean = BeanFactory.getPropBean(Convert.ToInt32(c[0]));
            SingletonTemplate<Res>.Singleton.SetImageSprite(ui_AwardIconImage, BeanFactory.getIconNameBeanById(itemBean.icon).pic);

            ui_RecommondedAward.text = "+" + c[1];
        }

        ui_RecommendedTips.text = BeanFactory.getLanguageContent(19801210);

        ui_Placeholder.text = "<color=#323232B4>" + BeanFactory.getLanguageContent(20272) + "</color>";

        // The input field helper caps the name length at the value of config 183.
        InputfieldComp a = new InputfieldComp();
        a.DoStart(ui_NameInputField.gameObject, ui_Placeholder, false);
        a.limitLength = BeanFactory.getAnythingBean(183).value;
        ui_StarDesTxt.gameObject.getOrAddComponent<CanvasGroup>().alpha = 0.8f;

        // setupView must run before setDefaultStar below, because onStarclicked highlights through
        // Comlist and skips the highlighting while Comlist is null.
        setupView();

        // During guide step 83, the top bar, the lower panel and the legend are hidden and no
        // default star is chosen; otherwise the controller picks one and selects it.
        if (SingletonTemplate<GuideMgr>.Singleton.curGuide != null &&
           SingletonTemplate<GuideMgr>.Singleton.curGuide.CurStep != null &&
           SingletonTemplate<GuideMgr>.Singleton.curGuide.CurStep.StepId == 83)
        {
            ui_TopObj.gameObject.SetActive(false);
            ui_AllStarDownPanel.gameObject.SetActive(false);
            ui_TuliPanel.gameObject.SetActive(false);
            hideUserNamePanel();

        }
        else
        {
            hideUserNamePanel();
            SingletonEx<PlaceSelectCtr>.Singleton.setDefaultStar();
        }
    }


    public override void AddListener()
    {
        base.AddListener();
        ui_closeBtn.onClick.AddListener(Back);
        ui_NextBtn.onClick.AddListener(nextBtnClick);
        ui_RandomBtn.onClick.AddListener(randomNameClick);
        ui_SureBtn.onClick.AddListener(sureClick);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        Comlist = null;
        selectStarInfo = null;
    }

    /// <summary>
    /// With the name panel open, Back only returns to the star list; from the star list it closes
    /// this view and logs out.
    /// </summary>
    public override void Back()
    {
        base.Back();
        if(ui_UserNamePanel.gameObject.activeSelf)
        {
            hideUserNamePanel();
        }
        else
        {
            SingletonTemplate<UIMgr>.Singleton.PopView<ModulePlaceSelect>(false, null);
            SingletonTemplate<ConnectManager>.Singleton.logout();
        }
       
    }

    /**下一步 */
    private void nextBtnClick()
    {
        // The star is checked first, so an invalid choice leaves the star list showing. A new
        // random name pre-fills the field each time the panel opens.
        if (!checkStar(selectStarInfo))
        {
            return;
        }
        randomNameClick();
        ui_UserNamePanel.gameObject.SetActive(true);
        ui_AllStarContent.gameObject.SetActive(false);

        ui_TitleTxt.text = BeanFactory.getLanguageContent(20277);
        SingletonEx<PlaceSelectCtr>.Singleton.reqSelectStar();
    }

    /**隐藏输入界面 */
    private void hideUserNamePanel()
    {
        ui_UserNamePanel.gameObject.SetActive(false);
        ui_AllStarContent.gameObject.SetActive(true);
        ui_TitleTxt.text = BeanFactory.getLanguageContent(20278);
    }



    /// <summary>
    /// Shows the name and description of the selected star, and the recommended marker and panel
    /// when it is the recommended star. With no selection, or no description bean for its id, both
    /// texts are cleared.
    /// </summary>
    public void showStarDes()
    {
        if (selectStarInfo != null)
        {
            var b = BeanFactory.getStarDesBean(selectStarInfo.starId);
            if (b != null)
            {
                ui_StarNameTip.text = b.name + ":  ";
                // The name text is resized to its content first, because the recommended title is
                // placed from its width.
                ZUITools.FixTextBoundsToItsContent(ui_StarNameTip, true, false, 0f);
                ui_StarDesTxt.text = BeanFactory.getLanguageContent(b.describe);

                if (recommondStarInfo != null && recommondStarInfo.starId == selectStarInfo.starId)
                {
                    // The title sits 30 units past the right edge of the name: a name at x 100
                    // with width 120 puts the title at x 250, on the same y and z.
                    ui_RecommendedTitle.transform.localPosition = new Vector3(ui_StarNameTip.transform.localPosition.x + ui_StarNameTip.transform.GetComponent<RectTransform>().sizeDelta.x + 30, ui_StarNameTip.transform.localPosition.y, ui_StarNameTip.transform.localPosition.z);
                    ui_RecommendedTitle.gameObject.SetActive(true);
                    ui_RecommendedPanel.gameObject.SetActive(true);
                    // recommendCoord holds 'x;y' local coordinates for the marker, so '12.5;-40'
                    // places it at x 12.5 and y -40 and keeps its z.
                    var coords = b.recommendCoord.split(';');

                    if (recommendSelectPlanetBean != null)
                    {
                        SingletonTemplate<Res>.Singleton.SetImageSprite(ui_CountryIcon, recommendSelectPlanetBean.IconId);
                    }
                    ui_StarRecommended.localPosition = new Vector3((float)Convert.ToDouble(coords[0]), (float)Convert.ToDouble(coords[1]), ui_StarRecommended.localPosition.z);
                    ui_StarRecommended.gameObject.SetActive(true);
                }
                else
                {
                    ui_RecommendedTitle.gameObject.SetActive(false);
                    ui_RecommendedPanel.gameObject.SetActive(false);
                }
                return;
            }
        }
        ui_StarNameTip.text = string.Empty;
        ui_StarDesTxt.text = string.Empty;
    }


    private void randomNameClick()
    {
        // Replaces whatever was typed with a name from RandName.
        ui_NameInputField.text = SingletonEx<PlaceSelectCtr>.Singleton.onChangeName();
    }

    private void sureClick()
    {
        if (!checkStar(selectStarInfo))
        {
            return;
        }
        // An empty name is rejected here with the same notice the server's result 4 shows in
        // PlaceSelectCtr.
        if (string.IsNullOrEmpty(ui_NameInputField.text))
        {
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(20270), 2);

            return;

        }
        // 0 is sent when no star was recommended.
        int recommendStarId = recommondStarInfo != null ? recommondStarInfo.starId : 0;
        SingletonEx<PlaceSelectCtr>.Singleton.reqCreatePlayer(selectStarInfo.starId, ui_NameInputField.text, recommendStarId);
    }

    /**设置点击事件 */
    public void setupView()
    {
        // Comlist is rebuilt on every call, and slot i gets star id i for i from 1 to 13.
        Comlist = new List<OneStarView>();
        for (int i = 1; i < 14; i++)
        {
            OneStarView a = new OneStarView();
            if (i == 1)
            {
                a.doStart(ui_starMap1.gameObject, i);
            }
            else if (i == 2)
            {
                a.doStart(ui_starMap2.gameObject, i);
            }
            else if (i == 3)
            {
                a.doStart(ui_starMap3.gameObject, i);
            }

            else if (i == 4)
            {
                a.doStart(ui_starMap4.gameObject, i);
            }
            else if (i == 5)
            {
                a.doStart(ui_starMap5.gameObject, i);
            }
            else if (i == 6)
            {
                a.doStart(ui_starMap6.gameObject, i);
            }
            else if (i == 7)
            {
                a.doStart(ui_starMap7.gameObject, i);
            }
            else if (i == 8)
            {
                a.doStart(ui_starMap8.gameObject, i);
            }
            else if (i == 9)
            {
                a.doStart(ui_starMap9.gameObject, i);
            }
            else if (i == 10)
            {
                a.doStart(ui_starMap10.gameObject, i);
            }
            else if (i == 11)
            {
                a.doStart(ui_starMap11.gameObject, i);
            }
            else if (i == 12)
            {
                a.doStart(ui_starMap12.gameObject, i);
            }
            else if (i == 13)
            {
                a.doStart(ui_starMap13.gameObject, i);
            }
            else
            {
                continue;
            }

            Comlist.Add(a);
        }
    }

    /**设置推荐的星球 */
    public void onRecommendStarClicked(StarInfo info, Data.Beans.t_selectPlanetBean selectPlanetBean)
    {
        // The recommendation is stored before onStarclicked, so that showStarDes, called from it,
        // can compare the selection with it. A null info clears both the recommendation and the
        // selection.
        recommendSelectPlanetBean = selectPlanetBean;
        recommondStarInfo = info;
        onStarclicked(info);
    }

    /***玩家选择星球成功 */
    public void onStarclicked(StarInfo info)
    {
        // The selection is set and described even when null, so a null info clears the texts; only
        // the highlighting is skipped then.
        selectStarInfo = info;
        showStarDes();
        if (selectStarInfo == null)
        {
            return;
        }
        if (Comlist != null)
        {
            foreach (var a in Comlist)
            {
                a.selectedid(selectStarInfo.starId);
            }
        }
    }

    /**检测自己选择的星球是否是有效的*/
    public bool checkStar(StarInfo info)
    {
        // Returns true only for a star in the idle state; null, unusable and busy each show their
        // own notice and return false.
        if (info == null)
        {
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(20279), 2);
            return false;
        }
        var status = SingletonEx<PlaceSelectCtr>.Singleton.getStarStatus(info);
        if (status == PlaceSelectCtr.StarStatuEnum.noUseAble)
        {
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(20276), 2);
            return false;
        }
        if (status == PlaceSelectCtr.StarStatuEnum.busy)
        {
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(20280), 2);
            return false;
        }
        return true;
    }
}
