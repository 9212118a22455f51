/*
 * Runs the hero recruit screen: it lists recruit bags, swaps a 3D platform model with a door
 * animation when the player picks another bag, and shows the recruit buttons, prices and tips that
 * fit the bag's type. Button handlers check price, affordability and hero capacity, then send
 * requests through the RecruitHeroCtr singleton. When the server returns hero ids, the view may
 * first ask to auto-dismantle low-rank heroes, then plays a draw effect, fills a result grid and
 * flies each ranked hero card into its grid cell one after another. A second partial part drives
 * the custom batch recruit panel and its summary. OnLoadCompleted must run first, and most later
 * methods read the shared selectedData and selectedBean it sets up.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using Message;
using Data.Beans;

using DG.Tweening;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// 招募界面
/// </summary>
public partial class RecruitHeroView : UIView
{
    public Transform ui_RecruitHeroView;
    public Transform ui_RecruitHeroPanel;
    public Button ui_BackButton;
    public Text ui_TitleText;

    /// <summary>
    /// Toggle for auto-dismantle; its value is written from the data model in showAutoFjContent
    /// before its listener is attached.
    /// </summary>
    public Toggle ui_AutoFjTog;
    public Text ui_Label;

    public Button ui_LevPanelBtn;
    /// <summary>
    /// Tab list for dismantle levels; tab index n matches level id n + 1, so level 1 is tab 0.
    /// </summary>
    public ZUITable ui_PanelTag;
    public Text ui_1TagTxt;
    public Image ui_1MoneyIcon;
    public Text ui_2TagTxt;
    public Image ui_2MoneyIcon;
    public Text ui_3TagTxt;
    public Image ui_3MoneyIcon;
    public Text ui_4TagTxt;
    public Image ui_4MoneyIcon;
    public Text ui_5TagTxt;
    public Image ui_5MoneyIcon;
    public Text ui_6TagTxt;
    public Image ui_6MoneyIcon;
    public Text ui_7MoneyText;
    public Image ui_7MoneyIcon;
    public Text ui_8MoneyText;
    public Image ui_8MoneyIcon;

    public Button ui_LevButton;
    public Text ui_LevBtnTxt;
    public Image ui_LevImage;
    public Image ui_LevMoneyIcon;

    public Text ui_JiNengDian;
    public Text ui_JinengNumChangeTxt;

    public Image ui_GoldIcon;
    public Text ui_GoldNum;
    public Text ui_GoldNumChangeTxt;

    public Image ui_MoneyIcon;
    public Text ui_MoneyNum;
    public Text ui_MoneyNumChangeTxt;


    public Button ui_MoneyAddBtn;


    public Image ui_ImageNext;
    public Image ui_ImageLast;

    public Transform ui_MidContent;
    public Transform ui_ListPanel;
    /// <summary>
    /// Hidden template for bag cells; showMidPanel clones it once for each recruit bag.
    /// </summary>
    public Transform ui_BagCell;
    public Transform ui_BagListContent;
    public UIScrollRectEx ui_BagListView;

    public Transform ui_DownContent;
    //左下角
    public Button ui_HeroTjBtn;
    public Text ui_HeroTjTxt;
    //右侧按钮
    public Image ui_TipImg;
    public Text ui_TipTxt;

    public Transform ui_OnceObj;
    public Image ui_OnceMoneyIcon;
    public Text ui_OnceMoneyTxt;
    public Image ui_OnceLineImage;
    public Text ui_OnceDisMonTxt;
    public Button ui_OnceBtn;
    public Text ui_OnceBtnTxt;

    public Transform ui_MultObj;
    public Image ui_MultMoneyIcon;
    public Text ui_MultMoneyTxt;
    public Image ui_MultLineImage;
    public Text ui_MultDisMonTxt;
    public Button ui_MultBtn;
    public Text ui_MultBtnTxt;

    public Transform ui_FreeObj;
    public Button ui_FreeBtn;
    public Text ui_FreeBtnTxt;

    public Transform ui_CustomObj;
    public Button ui_CustomBtn;
    public Text ui_CustomBtnTxt;

    //动画关闭
    public Toggle ui_CloseEffectTog;
    public Text ui_CloseEffLabel;

    //中间招募伙伴信息
    public Transform ui_HeroInfoContent;
    /// <summary>
    /// Hidden template for result cells; disPlayRecruitHero clones it once for each recruited hero,
    /// in list order.
    /// </summary>
    public Transform ui_HeroCell;
    public Text ui_FenjieTxt;
    public Transform ui_HeroListView;
    public Transform ui_HeroListContent;

    //高级伙伴信息
    public Transform ui_HightLevHeroPanel;
    public Transform ui_HightLevHeroContent;
    /// <summary>
    /// Hidden template for the large card that disPlayHightLevHero clones for each ranked hero.
    /// </summary>
    public Transform ui_HeroCardPanel;

    //自定义
    public Button ui_CustomPanel;
    public Button ui_CloseBtn;
    public Text ui_TitleTxt;

    public Transform ui_CustomPanel1;

    public Toggle ui_ZDYCheck;
    public Text ui_ZDYLabel;
    public Button ui_ZDYBtn;
    public Text ui_TextTitle1;
    public Text ui_TextValue1;
    public Text ui_TextTitle2;
    public Text ui_TextValue2;
    public Image ui_IconImage;
    /// <summary>
    /// Each slider step stands for ten recruits; onSliderValueChange and SureBtnClick multiply its
    /// value by 10.
    /// </summary>
    public Slider ui_Slider;
    public Toggle ui_AutoCheck;
    public Text ui_AutoLabel;
    public Button ui_AutoBtn;
    public Text ui_TextTip;
    public Button ui_SureBtn;
    public Text ui_SureBtnTxt;
    public Transform ui_CustomPanel2;
    public UIScrollRectEx ui_InfoListView;
    public Transform ui_InfoPanel;
    /// <summary>
    /// Hidden template for summary rows; creatInfoCell clones it.
    /// </summary>
    public Transform ui_InfoCell;
    public Text ui_OKBtnTxt;
    public Button ui_OKBtn;


    // 抽卡特效相关
    public GameObject um_choukaSceneModel;

    /// <summary>
    /// Platform model for the selected bag; setSelectedBag replaces it whenever the bag config
    /// changes.
    /// </summary>
    public GameObject um_choukaTaizi; //招募钥匙动画material/UI_choukamen/choukamen
    /// <summary>
    /// Current single-draw effect instance; showRecruitResult destroys any earlier one before it
    /// makes a new one.
    /// </summary>
    public GameObject um_choukaDanchou;
    /// <summary>
    /// Current multi-draw effect instance, handled the same way as the single-draw one.
    /// </summary>
    public GameObject um_choukaShilianchou;
    /// <summary>
    /// Multiplier for the screen's UI tween durations and delays; 1 keeps the base timings.
    /// </summary>
    public float timeScale = 1;
    /// <summary>
    /// Multiplier passed to the platform moves in the bag-change sequence.
    /// </summary>
    public float zhaomuTimeScale = 1;

    /// <summary>
    /// Handle of the delayed call that destroys the draw effect; it is stopped before a new one is
    /// scheduled and when the view closes through the back path.
    /// </summary>
    long ret;

    /// <summary>
    /// True only while the view opens, so the first selection skips the door animation in
    /// setSelectedBag.
    /// </summary>
    bool isfirst;

    /// <summary>
    /// One controller per bag cell, in the same order as the list from getRecruitInfoList.
    /// </summary>
    List<BagCellComponet> comList;

    /// <summary>
    /// Server data of the selected bag; setSelectedBag reloads it by id, so it is not held as a
    /// stale copy.
    /// </summary>
    Message.RecruitInfo selectedData;
    /// <summary>
    /// Config row of the selected bag; showOrHideDownPanel sets it from selectedData.bagCId.
    /// </summary>
    t_recruitBean selectedBean;

    /// <summary>
    /// Result cell controllers in the same order as zhaomuHeroList and as the children of
    /// ui_HeroListContent.
    /// </summary>
    List<RecruitHeroCellComponent> recruitHeroCellComponentList = new List<RecruitHeroCellComponent>();
    /// <summary>
    /// Heroes from the last recruit response; their indices match the result grid's child indices,
    /// and the card animations depend on that.
    /// </summary>
    List<ZhaomuHeroMode> zhaomuHeroList = null; //招募到的
    List<c_HeroData> heroList = new List<c_HeroData>();      //英雄背包数据

    /// <summary>
    /// Render targets for the S and A card effects; taken in OnLoadCompleted and released in both
    /// paths of onCloseClick.
    /// </summary>
    RenderTexture S_Cardtexture;
    RenderTexture A_Cardtexture;

    /// <summary>
    /// Balance in the currency of the custom recruit price, read when showCustom1 opens.
    /// </summary>
    int myCoin;
    /// <summary>
    /// Price of a single recruit, worked out in showCustom1 from the multi-recruit price.
    /// </summary>
    int coinOneTime;

    /// <summary>
    /// Sets up the whole screen once it has loaded: it fills labels and icons, attaches listeners,
    /// builds the bag list, selects a bag and then creates the 3D scene objects. The steps depend
    /// on their order, as noted below.
    /// </summary>
    public override void OnLoadCompleted()
    {
        base.OnLoadCompleted();
        AutoSetGoProperty(this);
        // Stores this view on the controller singleton so the controller can reach it.
        SingletonEx<RecruitHeroCtr>.Singleton.view = this;
        this.RootObject.SetActive(true);
        // The region map is hidden while this screen is open; both close paths in onCloseClick
        // show it again.
        SingletonEx<RegionMapviewCtr>.Singleton.view.Hidden();
        // The same main UI camera is used later for screen-position conversions, so the canvas has
        // to render through it.
        ui_RecruitHeroView.gameObject.getComponent<Canvas>().worldCamera = SingletonEx<CommonCtr>.Singleton.view.ui_Camera_MainUI;

        ui_BackButton.onClick.AddListener(Back);
        ui_TitleText.text = BeanFactory.getLanguageContent(10057);
        ui_Label.text = BeanFactory.getLanguageContent(20259);

        // Tabs 1 to 8 take their name and icon from the level data with the same id, which keeps
        // the tab index equal to level id minus one.
        ui_1TagTxt.text = RecruitHeroModel.getlevDataById(1).levName;
        SingletonTemplate<Res>.Singleton.SetImageSprite(ui_1MoneyIcon, RecruitHeroModel.getlevDataById(1).imageName);
        ui_2TagTxt.text = RecruitHeroModel.getlevDataById(2).levName;
        SingletonTemplate<Res>.Singleton.SetImageSprite(ui_2MoneyIcon, RecruitHeroModel.getlevDataById(2).imageName);
        ui_3TagTxt.text = RecruitHeroModel.getlevDataById(3).levName;
        SingletonTemplate<Res>.Singleton.SetImageSprite(ui_3MoneyIcon, RecruitHeroModel.getlevDataById(3).imageName);
        ui_4TagTxt.text = RecruitHeroModel.getlevDataById(4).levName;
        SingletonTemplate<Res>.Singleton.SetImageSprite(ui_4MoneyIcon, RecruitHeroModel.getlevDataById(4).imageName);
        ui_5TagTxt.text = RecruitHeroModel.getlevDataById(5).levName;
        SingletonTemplate<Res>.Singleton.SetImageSprite(ui_5MoneyIcon, RecruitHeroModel.getlevDataById(5).imageName);
        ui_6TagTxt.text = RecruitHeroModel.getlevDataById(6).levName;
        SingletonTemplate<Res>.Singleton.SetImageSprite(ui_6MoneyIcon, RecruitHeroModel.getlevDataById(6).imageName);
        ui_7MoneyText.text = RecruitHeroModel.getlevDataById(7).levName;
        SingletonTemplate<Res>.Singleton.SetImageSprite(ui_7MoneyIcon, RecruitHeroModel.getlevDataById(7).imageName);
        ui_8MoneyText.text = RecruitHeroModel.getlevDataById(8).levName;
        SingletonTemplate<Res>.Singleton.SetImageSprite(ui_8MoneyIcon, RecruitHeroModel.getlevDataById(8).imageName);

        SingletonTemplate<Res>.Singleton.SetImageSprite(ui_GoldIcon, BeanFactory.getIconNameBeanById(6).pic);
        SingletonTemplate<Res>.Singleton.SetImageSprite(ui_MoneyIcon, BeanFactory.getIconNameBeanById(7).pic);

        // Called before the toggle and tab listeners are attached, so writing the saved values
        // here does not fire AutoFjTogClick or send a request.
        showTopContent();
        //进来伙伴等级界面默认不显示
        ui_LevPanelBtn.gameObject.SetActive(false);
        ui_LevPanelBtn.onClick.AddListener(showOrHideLevPanel); //伙伴分解等级界面显示、隐藏设置
        //自动分解
        ui_AutoFjTog.onValueChanged.AddListener(AutoFjTogClick);
        ui_LevButton.onClick.AddListener(levBtnClick);
        ui_PanelTag.AddChangeIndexCallback(onLevIndexchange);
        ui_PanelTag.onTapIndexCallBack = showOrHideLevPanel;

        ui_MoneyAddBtn.onClick.AddListener(onMoneyAddBtnClick);
        // Clears selection state so that a reopened view does not reuse the previous selection.
        comList = null;
        selectedData = null;
        selectedBean = null;

        //中间初始化
        ui_BagCell.gameObject.SetActive(false);
        showMidPanel();

        // Each bag cell starts flattened to 15% height and fully transparent; openWithAni later
        // tweens both back to 1.
        for (int i = 0; i < ui_BagListContent.childCount; i++)
        {
            var item = ui_BagListContent.GetChild(i);
            item.transform.setScaleY(0.15f);
            item.gameObject.getOrAddComponent<CanvasGroup>().alpha = 0;
        }

        ui_FenjieTxt.text = BeanFactory.getLanguageContent(20251);
        ui_HeroCell.gameObject.SetActive(false);
        ui_HeroInfoContent.gameObject.SetActive(false);
        zhaomuHeroList = new List<ZhaomuHeroMode>();

        //伙伴图鉴中动画打开设置
        ui_HeroTjBtn.onClick.AddListener(showTJView);
        ui_OnceBtn.onClick.AddListener(onceBtnClick);
        ui_MultBtn.onClick.AddListener(multBtnClick);
        ui_FreeBtn.onClick.AddListener(freeBtnClick);
        ui_CustomBtn.onClick.AddListener(showCustomPanelWihtType1);

        ui_HeroTjTxt.text = BeanFactory.getLanguageContent(20252);
        ui_FreeBtnTxt.text = BeanFactory.getLanguageContent(20253);
        ui_CustomBtnTxt.text = BeanFactory.getLanguageContent(19815031);

        ui_DownContent.gameObject.SetActive(false);
        // The preference value "1" means effects play (toggle off) and "0" means effects are
        // skipped (toggle on); showRecruitResult reads the toggle.
        if (LocalPlayerPrefs.HasKey("openRecruitEffect")) //判断是否设置过
        {
            // Any stored value other than "1" turns the toggle on.
            ui_CloseEffectTog.isOn = LocalPlayerPrefs.GetString("openRecruitEffect", string.Empty).Equals("1") ? false : true;
        }
        else
        {
            ui_CloseEffectTog.isOn = false;
            // On the first open it writes the default, so later opens take the branch above.
            LocalPlayerPrefs.SetString("openRecruitEffect", "1");
        }

        ui_CloseEffectTog.onValueChanged.AddListener(onToggle);
        ui_CloseEffLabel.text = BeanFactory.getLanguageContent(19801154);

        ui_HeroCardPanel.gameObject.SetActive(false);

        ui_HightLevHeroPanel.gameObject.SetActive(false);

        // getOrAddComponent makes sure the panel has a Button before its click is hooked up.
        ui_HightLevHeroPanel.gameObject.getOrAddComponent<Button>().onClick.AddListener(onHightLevHeroPanelClick);

        ui_CustomPanel.gameObject.SetActive(false);
        ui_CustomPanel.onClick.AddListener(hideCustomPanel);
        ui_CloseBtn.onClick.AddListener(hideCustomPanel);
        ui_TitleTxt.text = BeanFactory.getLanguageContent(19815031);

        ui_CustomPanel1.gameObject.SetActive(false);

        //选择消耗体力 自动领取
        ui_ZDYCheck.onValueChanged.AddListener(ZDYCheckChange);
        ui_ZDYBtn.onClick.AddListener(MoneyLowBtnClick);
        ui_ZDYLabel.text = BeanFactory.getLanguageContent(19815032);
        ui_TextTitle1.text = BeanFactory.getLanguageContent(19815033);
        ui_TextTitle2.text = BeanFactory.getLanguageContent(19815034);

        ui_Slider.onValueChanged.AddListener(onSliderValueChange);
        ui_AutoCheck.onValueChanged.AddListener(AutoCheckChange);
        ui_AutoBtn.onClick.AddListener(MoneyLowBtnClick);
        ui_AutoLabel.text = BeanFactory.getLanguageContent(19815035);

        ui_TextTip.text = BeanFactory.getLanguageContent(19815047);
        ui_SureBtn.onClick.AddListener(SureBtnClick);
        ui_SureBtnTxt.text = BeanFactory.getLanguageContent(30011);

        ui_CustomPanel2.gameObject.SetActive(false);
        ui_InfoCell.gameObject.SetActive(false);
        ui_OKBtn.onClick.AddListener(hideCustomPanel);
        ui_OKBtnTxt.text = BeanFactory.getLanguageContent(30011);
        #region 招募动画
        // The scene model is created only when none is assigned, then moved under this view's root
        // so it is removed with the view.
        if (um_choukaSceneModel == null)
        {
            um_choukaSceneModel = Res.Singleton.InstantiateModel("choukaModel");
        }

        um_choukaSceneModel.transform.SetParent(this.RootObject.transform);
        um_choukaSceneModel.SetActive(true);
        // Must be set before the selection below so that the opening selection shows the bottom
        // panel without the door animation.
        isfirst = true;

        // Builds on the comList filled by showMidPanel earlier; with no bags nothing is selected
        // and isfirst is still cleared.
        selectFirstBagWhenOpen();
        openWithAni();

        if (um_choukaTaizi == null)
        {
            // Reads selectedBean, which this method reset to null earlier and which is assigned
            // only in showOrHideDownPanel, so a bag selection must have reached that method by
            // this point.
            um_choukaTaizi = Res.Singleton.InstantiateModel(selectedBean.flat);
        }
        um_choukaTaizi.transform.SetParent(this.RootObject.transform);
        um_choukaTaizi.SetActive(true);

        // Two temporary 256 by 256 ARGB32 sRGB textures that showHeroCardEffect puts on card
        // RawImages; onCloseClick gives both back.
        S_Cardtexture = RenderTexture.GetTemporary(256, 256, 1, RenderTextureFormat.ARGB32, RenderTextureReadWrite.sRGB);
        S_Cardtexture.name = "S_CardRender";
        A_Cardtexture = RenderTexture.GetTemporary(256, 256, 1, RenderTextureFormat.ARGB32, RenderTextureReadWrite.sRGB);
        A_Cardtexture.name = "A_CardRender";
        #endregion
    }

    /// <summary>
    /// Saves the effect toggle as "0" when on and "1" when off; the value is read the next time the
    /// view opens.
    /// </summary>
    void onToggle(bool isOn)
    {
        if (isOn)
            LocalPlayerPrefs.SetString("openRecruitEffect", "0");
        else
            LocalPlayerPrefs.SetString("openRecruitEffect", "1");
    }

    /// <summary> 打开动画 </summary>
    void openWithAni()
    {
        // When the open animation ends and no sub-package download prompt was shown, event 2 is
        // sent with the once-button's screen position.
        ToolsEx.showViewWithAni(ui_RecruitHeroView.gameObject, () =>
        {
            if (!SingletonTemplate<SubPackageCom>.Singleton.tipDownLoadWhenOpenView())
                SingletonTemplate<GlobalED>.Singleton.ED.dispatchEvent(2, ui_OnceObj.transform.screenPosition(SingletonEx<CommonCtr>.Singleton.view.ui_Camera_MainUI));
        });

        for (int i = 0; i < ui_BagListContent.childCount; i++)
        {
            var item = ui_BagListContent.GetChild(i);
            // Staggers the cells: with timeScale 1, cell 0 starts at 0.3 s and cell 3 at 0.45 s,
            // each fading to full alpha and height over 0.1 s.
            float time = (0.3f + 0.05f * i) * timeScale;
            item.gameObject.getOrAddComponent<CanvasGroup>().DOFade(1, 0.1f * timeScale).SetEase(Ease.Linear).SetDelay(time).SetAs(item.transform.DOScaleY(1, 0.1f * timeScale).SetEase(Ease.Linear).SetDelay(time));
        }
    }

    /// <summary>
    /// Gives rank 4 cards the A texture and rank 5 cards the S texture, and adds the matching
    /// effect only if it is not already there, so many cards share one effect. Other ranks leave
    /// the RawImage unchanged.
    /// </summary>
    public void showHeroCardEffect(int rank, RawImage curRawImage)
    {
        if (rank == 4)
        {
            curRawImage.texture = A_Cardtexture;
            if (SingletonEx<CommonCtr>.Singleton.getEffect("UIeffect_zhaomuyingxiong_A") == null)
            {
                SingletonEx<CommonCtr>.Singleton.addEffect("UIeffect_zhaomuyingxiong_A", curRawImage);
            }
        }
        else if (rank == 5)
        {
            curRawImage.texture = S_Cardtexture;
            if (SingletonEx<CommonCtr>.Singleton.getEffect("UIeffect_zhaomuyingxiong_S") == null)
            {
                SingletonEx<CommonCtr>.Singleton.addEffect("UIeffect_zhaomuyingxiong_S", curRawImage);
            }
        }
    }

    /// <summary>
    /// Closes the screen. With isPopScene false, an open custom panel is closed first and the call
    /// ends there; if none is open, the back button animates and then the view is popped. With
    /// isPopScene true, the view is popped at once. Both paths show the map again, clean up effects
    /// and textures, and run complete after the pop.
    /// </summary>
    public void onCloseClick(bool isPopScene, UnityAction complete = null)
    {
        if (!isPopScene)
        {
            if (ui_CustomPanel.gameObject.activeSelf)
            {
                hideCustomPanel();
                return;
            }
            TweenerMgr.moveAni(ui_BackButton.transform, () =>
            {
                SingletonTemplate<UIMgr>.Singleton.PopView(true, () =>
                {
                    // Stops any pending effect cleanup before the view goes away.
                    CoroutineManager.Singleton.stopCoroutine(ret);
                    SingletonEx<RegionMapviewCtr>.Singleton.view.Show();
                    // Only while the guide is on step 32 does closing also show the guide mask and
                    // move the map to the main city.
                    if (SingletonEx<GuideCtr>.Singleton.isGuideOpen && SingletonEx<GuideCtr>.Singleton.curIndex == 32)
                    {
                        SingletonEx<GuideCtr>.Singleton.displayMask(true);
                        RegionMapManager.Singleton.toMoveToCoordinate(SingletonEx<DataMgr>.Singleton.getMainCity().coord.pointToVec2(), null);
                    }

                    SingletonEx<CommonCtr>.Singleton.removeEffect("UIeffect_zhaomuyingxiong_S");
                    SingletonEx<CommonCtr>.Singleton.removeEffect("UIeffect_zhaomuyingxiong_A");
                    // The card textures are given back here, so showHeroCardEffect must not run
                    // after this callback.
                    RenderTexture.ReleaseTemporary(A_Cardtexture);
                    A_Cardtexture.Release();
                    RenderTexture.ReleaseTemporary(S_Cardtexture);
                    S_Cardtexture.Release();
                    if (complete != null)
                        complete();
                });
            }, 0f, 0.1f, 0f, 1.55f, timeScale, HideAnimEnum.onClickBtn);
        }
        else
        {
            SingletonTemplate<UIMgr>.Singleton.PopView(true, () =>
            {
                SingletonEx<RegionMapviewCtr>.Singleton.view.Show();
                if (SingletonEx<GuideCtr>.Singleton.isGuideOpen && SingletonEx<GuideCtr>.Singleton.curIndex == 32)
                {
                    SingletonEx<GuideCtr>.Singleton.displayMask(true);
                    RegionMapManager.Singleton.toMoveToCoordinate(SingletonEx<DataMgr>.Singleton.getMainCity().coord.pointToVec2(), null);
                }

                SingletonEx<CommonCtr>.Singleton.removeEffect("UIeffect_zhaomuyingxiong_S");
                SingletonEx<CommonCtr>.Singleton.removeEffect("UIeffect_zhaomuyingxiong_A");
                RenderTexture.ReleaseTemporary(A_Cardtexture);
                A_Cardtexture.Release();
                RenderTexture.ReleaseTemporary(S_Cardtexture);
                S_Cardtexture.Release();
                if (complete != null)
                    complete();
            });
        }
    }

    /// <summary>
    /// Back goes through the animated close path, so an open custom panel is closed before the
    /// screen itself.
    /// </summary>
    public override void Back()
    {
        base.Back();
        onCloseClick(false);
    }

    /// <summary> 伙伴召唤转场动画 </summary>
    public void showChoukaScene()
    {
        SingletonEx<RegionMapviewCtr>.Singleton.view.Hidden();
        um_choukaSceneModel.gameObject.SetActive(false);
        um_choukaSceneModel.gameObject.SetActive(true);
    }

    public void showTopContent()
    {
        // Draws the auto-dismantle area first and then the currency numbers.
        showAutoFjContent();
        showNumContent();
    }

    /// <summary>
    /// Copies the saved auto-dismantle settings into the UI; for example autoLev 3 selects tab
    /// index 2 and shows level 3's name and icon.
    /// </summary>
    public void showAutoFjContent()
    {
        // Once its listener is attached, this assignment fires AutoFjTogClick, which stops at once
        // because the value equals the model.
        ui_AutoFjTog.isOn = SingletonEx<DataMgr>.Singleton.recruitHeroInfoModel.isAutoFJ;
        FjLevModel levelModel = RecruitHeroModel.getlevDataById(SingletonEx<DataMgr>.Singleton.recruitHeroInfoModel.autoLev);
        ui_LevBtnTxt.text = levelModel.levName;
        SingletonTemplate<Res>.Singleton.SetImageSprite(ui_LevMoneyIcon, levelModel.imageName);
        ui_PanelTag.CurrentIndex = SingletonEx<DataMgr>.Singleton.recruitHeroInfoModel.autoLev - 1;
    }

    public void showNumContent()
    {
        // Skill points and tokens are shown as raw numbers; only gold is shortened by
        // intTransformStringKTM.
        ui_JiNengDian.text = SingletonEx<DataMgr>.Singleton.user.skillExp + string.Empty;

        ui_GoldNum.text = SingletonEx<DataMgr>.Singleton.user.Coin.intTransformStringKTM();
        ui_MoneyNum.text = SingletonEx<DataMgr>.Singleton.user.token + string.Empty;
    }

    /// <summary>
    /// Sends the toggle change unless it already matches the model. The first time a given user id
    /// turns it on, the change is held behind a confirmation popup instead.
    /// </summary>
    public void AutoFjTogClick(bool ison)
    {
        if (ison == SingletonEx<DataMgr>.Singleton.recruitHeroInfoModel.isAutoFJ)
            return;
        if (ison)
        {
            // The key includes the user id, so each account on the device sees the confirmation
            // once.
            var key = "SetAutoFenjie" + SingletonEx<DataMgr>.Singleton.user.userId;
            if (LocalPlayerPrefs.GetInt(key, 0) == 0)
            {
                LocalPlayerPrefs.SetInt(key, 1);
                // OK sends the request; cancel sets the toggle back to false, which re-enters this
                // method and stops at the first check because the model is still off.
                SingletonEx<CommonCtr>.Singleton.ShowThirdView<string>(string.Empty, BeanFactory.getLanguageContent(19801181), PopupBtnType.DoubleBtn).setOk(null, setFJSatus).setTitle(EnumPopupTitleType.sure).setCancel(null, () => { ui_AutoFjTog.isOn = false; }).setCancel(null, () => { ui_AutoFjTog.isOn = false; });
                return;
            }
        }
        setFJSatus();
    }

    /// <summary> 显示、隐藏伙伴等级列表界面 </summary>
    public void showOrHideLevPanel(int index)
    {
        showOrHideLevPanel();
    }
    /// <summary> 显示、隐藏伙伴等级列表界面 </summary>
    public void showOrHideLevPanel()
    {
        // The arrow turns half a turn in one direction when opening and half a turn back when
        // closing, so it stays in step with the panel's visibility.
        bool isShow = ui_LevPanelBtn.gameObject.activeSelf;
        if (isShow)
            iTween.RotateBy(ui_LevImage.gameObject, new Vector3(0, 0, -0.5f), 0.5f);
        else
            iTween.RotateBy(ui_LevImage.gameObject, new Vector3(0, 0, 0.5f), 0.5f);

        ui_LevPanelBtn.gameObject.SetActive(!isShow);
    }

    public void levBtnClick()
    {
        showOrHideLevPanel();
    }

    /// <summary>
    /// The tab index starts at 0 and autoLev at 1, so index 2 compares with level 3; picking the
    /// current level sends nothing.
    /// </summary>
    public void onLevIndexchange(int index)
    {
        if (index + 1 == SingletonEx<DataMgr>.Singleton.recruitHeroInfoModel.autoLev)
            return;
        setFJSatus();
    }

    /// <summary> (开关，伙伴等级) </summary>
    private void setFJSatus()
    {
        // Sends the toggle state together with the level, so changing either one sends both
        // values.
        SingletonEx<RecruitHeroCtr>.Singleton.reqSetFJSatus(ui_AutoFjTog.isOn, ui_PanelTag.CurrentIndex + 1);
    }

    public void onMoneyAddBtnClick()
    {
        // The mall opens only after this view has fully closed, through the completion callback.
        onCloseClick(false, () =>
        {
            SingletonEx<MallCtr>.Singleton.showMallView();
        });
    }

    /// <summary>
    /// For each nonzero amount it clones the hidden change text, places it at its parent's origin
    /// and plays the flash on the clone; amounts of zero show nothing.
    /// </summary>
    public void showChangeFlash(int exp, int coin, int token)
    {
        if (exp != 0)
        {
            var Text = GameObject.Instantiate<GameObject>(ui_JinengNumChangeTxt.gameObject);
            Text.SetActive(true);
            Text.transform.SetParent(ui_JinengNumChangeTxt.transform.parent);
            Text.transform.localScale = Vector3.one;
            Text.transform.localPosition = Vector3.zero;
            Text.GetComponent<Text>().text = exp.getFlashTextWithColor();
            Text.GetComponent<Text>().textFlashMake();
        }
        if (coin != 0)
        {
            var Text = GameObject.Instantiate<GameObject>(ui_GoldNumChangeTxt.gameObject);
            Text.SetActive(true);
            Text.transform.SetParent(ui_GoldNumChangeTxt.transform.parent);
            Text.transform.localScale = Vector3.one;
            Text.transform.localPosition = Vector3.zero;
            Text.GetComponent<Text>().text = coin.getFlashTextWithColor();
            Text.GetComponent<Text>().textFlashMake();
        }
        if (token != 0)
        {
            var Text = GameObject.Instantiate<GameObject>(ui_MoneyNumChangeTxt.gameObject);
            Text.SetActive(true);
            Text.transform.SetParent(ui_MoneyNumChangeTxt.transform.parent);
            Text.transform.localScale = Vector3.one;
            Text.transform.localPosition = Vector3.zero;
            Text.GetComponent<Text>().text = token.getFlashTextWithColor();
            Text.GetComponent<Text>().textFlashMake();
        }
    }

    /// <summary>
    /// Holds a "coin:token" string between the two methods below while auto-dismantle is on.
    /// </summary>
    private string _myMoneyChangeStr;
    /// <summary> 自动分解函数 </summary>
    public void showMoneyNumChangeFlash(string str)
    {
        // With auto-dismantle on, only the first string is kept and nothing is shown yet;
        // showExpAndMoneyNumChangeFlash shows the change later. A second string arriving before
        // that is ignored.
        if (SingletonEx<DataMgr>.Singleton.recruitHeroInfoModel.isAutoFJ)
        {
            if (string.IsNullOrEmpty(_myMoneyChangeStr))
            {
                _myMoneyChangeStr = str;
                return;
            }
        }
        else
        {
            _myMoneyChangeStr = str;
            // For example "1200:30" gives a gold change of 1200 and a token change of 30, shown at
            // once.
            var splitArr = _myMoneyChangeStr.splitToIntArray(':');
            showChangeFlash(0, splitArr[0], splitArr[1]);
            _myMoneyChangeStr = string.Empty;
        }
    }

    /// <summary> 普通分解函数 </summary>
    public void showExpAndMoneyNumChangeFlash(int exp = 0, int coin = 0, int token = 0)
    {
        var expIncrease = 0;
        var coinIncrease = 0;
        var tokenIncrease = 0;

        expIncrease = exp;
        if (!string.IsNullOrEmpty(_myMoneyChangeStr))
        {
            var splitArr = _myMoneyChangeStr.splitToIntArray(':');
            // For example stored "1200:30" with coin 1000 and token 30 gives a gold flash of 200
            // and no token flash.
            coinIncrease = splitArr[0] - coin;
            tokenIncrease = splitArr[1] - token;
        }
        showChangeFlash(expIncrease, coinIncrease, tokenIncrease);
        _myMoneyChangeStr = string.Empty;
    }
    #region 伙伴背包信息
    //显示背包列表
    public void showMidPanel()
    {
        comList = new List<BagCellComponet>();

        // DestroyImmediate removes the child at once and lowers childCount, so the index is
        // stepped back to read slot 0 again.
        for (int i = 0; i < ui_BagListContent.childCount; i++)
        {
            GameObject.DestroyImmediate(ui_BagListContent.GetChild(i).gameObject);
            i--;
        }

        List<RecruitInfo> infoList = SingletonEx<RecruitHeroCtr>.Singleton.getRecruitInfoList();
        // With no bags the list panel is hidden and comList stays empty, so selectFirstBagWhenOpen
        // selects nothing.
        if (infoList == null || infoList.Count == 0)
        {
            onShowLastandNextImage(0);
            ui_ListPanel.gameObject.SetActive(false);
            Debug.LogError("没有英雄卡包数据");
            return;
        }
        ui_ListPanel.gameObject.SetActive(true);
        foreach (RecruitInfo item in infoList)
        {
            GameObject bagGo = GameObject.Instantiate<GameObject>(ui_BagCell.gameObject);
            bagGo.SetActive(true);
            bagGo.transform.SetParent(ui_BagListContent);
            bagGo.transform.localScale = Vector3.one;
            bagGo.transform.localPosition = Vector3.zero;
            BagCellComponet bagCell = new BagCellComponet();
            bagCell.DoStart(bagGo, item);
            comList.Add(bagCell);
        }
        // The offset is saved before relayout and restored after it, so rebuilding does not jump
        // the list.
        var offset = ui_BagListView.GetOffset();
        ui_BagListView.ReListChildern();
        ui_BagListView.Reposition(true);
        ui_BagListView.GotoOffset(offset);
        onShowLastandNextImage(infoList.Count);
    }
    #endregion
    /// <summary>
    /// Selects a bag by id, or with 0 reloads the current bag, which then needs selectedData to be
    /// set. When a later selection changes the bag config, the door animation swaps the platform
    /// model.
    /// </summary>
    public void setSelectedBag(long bagId = 0)
    {
        ui_HeroInfoContent.gameObject.SetActive(false);
        if (bagId != 0)
        {
            // A bag id with no matching data gives null, which hides the bottom panel below.
            selectedData = SingletonEx<DataMgr>.Singleton.getRecruitInfoById(bagId);
        }
        else
        {
            selectedData = SingletonEx<DataMgr>.Singleton.getRecruitInfoById(selectedData.UId);
        }
        if (selectedData == null)
        {
            Debug.LogError("没找到卡包数据");
            ui_DownContent.gameObject.SetActive(false);
            return;
        }
        var curBean = BeanFactory.getRecruitBeanById(selectedData.bagCId);
        // The door animation runs only after the first selection and only when the config row
        // differs from the one shown.
        if (!isfirst && curBean != null && (selectedBean == null || curBean.t_id != selectedBean.t_id))
        {
            // If the scene has no chouka_men child, no animation runs and the code goes straight
            // on to the bottom panel.
            var cardObj = um_choukaSceneModel.transform.FindChild("chouka_men");
            if (cardObj != null)
            {
                var ani = cardObj.GetComponent<Animation>();
                ui_DownContent.gameObject.SetActive(false);

                // A selection made during the animation cuts it short: tweens stop, the door goes
                // idle and the new model is swapped in place.
                if (isAnimating)
                {
                    if (um_choukaTaizi != null)
                    {
                        isAnimating = false;
                        um_choukaTaizi.transform.DOKill();
                        ani.Stop();
                        ani.PlayExt("chouka_men_idle");
                        GameObject.DestroyImmediate(um_choukaTaizi);
                        um_choukaTaizi = Res.Singleton.InstantiateModel(curBean.flat);
                        um_choukaTaizi.transform.SetParent(this.RootObject.transform);
                        um_choukaTaizi.SetActive(true);
                    }
                }
                else
                {
                    isAnimating = true;
                    // Sequence: the door opens, the old model moves by -540, is replaced by the
                    // new one placed 540 lower, which moves by 540, then the door closes and goes
                    // idle. Each step checks isAnimating, so an interruption ends the chain.
                    ani.PlayExt("chouka_men_open", () =>
    {
        if (!isAnimating)
            return;
        TweenerMgr.moveAni(um_choukaTaizi.transform, () =>
        {
            if (!isAnimating)
                return;
            GameObject.DestroyImmediate(um_choukaTaizi);
            um_choukaTaizi = Res.Singleton.InstantiateModel(curBean.flat);
            um_choukaTaizi.transform.SetParent(this.RootObject.transform);
            // Starts the new model 540 units below its prefab position, matching the 540 passed to
            // the move that follows.
            um_choukaTaizi.transform.localPosition = new Vector3(um_choukaTaizi.transform.localPosition.x, um_choukaTaizi.transform.localPosition.y - 540, um_choukaTaizi.transform.localPosition.z);
            um_choukaTaizi.SetActive(true);

            TweenerMgr.moveAni(um_choukaTaizi.transform, () =>
            {
                if (!isAnimating)
                    return;

                ani.PlayExt("chouka_men_close", () =>
                {
                    // Clears the flag before showing the bottom panel, so a later selection starts
                    // a new animation instead of cutting one short.
                    isAnimating = false;
                    showOrHideDownPanel(true);
                    ani.PlayExt("chouka_men_idle");
                });
            }, 0.2f, 0.25f, 1, 540, zhaomuTimeScale, HideAnimEnum.moveVect);
        }, 0f, 0.25f, 1, -540, zhaomuTimeScale, HideAnimEnum.moveVect);
    });
                }
            }
        }
        else if (!isfirst && bagId != 0)
        {
            return;
        }
        // Also reached right after an animation starts, so the bottom panel is refreshed then as
        // well.
        showOrHideDownPanel(true);
    }

    /// <summary>
    /// True from the door opening until its close callback; setSelectedBag reads it to cut the
    /// sequence short or start it.
    /// </summary>
    public bool isAnimating = false;


    /// <summary>
    /// Showing reloads selectedBean from the selected bag's config and hides everything if no
    /// config exists; hiding only turns off the bottom area.
    /// </summary>
    public void showOrHideDownPanel(bool isShow = true)
    {
        if (!isShow)
        {
            ui_DownContent.gameObject.SetActive(false);
        }
        else
        {
            selectedBean = BeanFactory.getRecruitBeanById(selectedData.bagCId);
            if (selectedBean == null)
            {
                Debug.LogError(" 找不到配置，数据错误");
                ui_DownContent.gameObject.SetActive(false);
                return;
            }
            showSelectData();
        }
    }
    public void showSelectData()
    {
        int tIndex = 0;
        // Gives every cell the selected id so each cell can draw or clear its own highlight.
        for (int i = 0; i < comList.Count; i++)
        {
            if (comList[i].setSelectedBg(selectedData.UId))
                tIndex = i;
        }

        showDownPanel();
    }

    /// <summary>
    /// 抽卡界面打开时默认选中一个卡包。
    /// </summary>
    public void selectFirstBagWhenOpen()
    {
        if (comList != null && comList.Count > 0)
        {
            if (SingletonEx<GuideCtr>.Singleton.isGuideOpen)
            {
                for(int i = 0; i < comList.Count; i++)
                {
                    if(comList[i].info.bagCId == 10001)
                    {
                        comList[i].selectClick();
                        return;
                    }
                }
                comList[0].selectClick();
            }
            else
            {
                comList[0].selectClick();
            }

        }

        // Cleared even when there are no bags, so later selections animate.
        isfirst = false;
    }


    /// <summary>
    /// Shows the next arrow only when the list content is at least as tall as its viewport.
    /// </summary>
    private void onShowLastandNextImage(int num)
    {
        if (ui_BagListContent.gameObject.GetComponent<RectTransform>().sizeDelta.y < ui_BagListView.gameObject.GetComponent<RectTransform>().rect.height)
        {
            ui_ImageNext.gameObject.SetActive(false);
        }
        else
        {
            ui_ImageNext.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Picks the bottom controls from the selected bag's type; locked bags and unknown types hide
    /// the whole area. The tip image is shown only when the tip text is not empty.
    /// </summary>
    public void showDownPanel()
    {
        if (!selectedData.isUnLock)
        {
            ui_DownContent.gameObject.SetActive(false);
            return;
        }
        ui_DownContent.gameObject.SetActive(true);
        // The custom recruit button appears only for on-demand bags while the server switch
        // recruitBatch is on.
        ui_CustomObj.gameObject.SetActive(selectedBean.type == (int)Message.EnumRecruitType.onDemand && SingletonEx<DataMgr>.Singleton.switchBuff.recruitBatch);

        if (selectedBean.type == (int)Message.EnumRecruitType.free)
        {
            ui_TipTxt.text = string.Format(BeanFactory.getLanguageContent(20144), selectedData.remainCount);
            // While time remains before endTime the paid buttons are shown; at 0 or below the free
            // button replaces them.
            int timeNum = (int)ToolsEx.getRemainTime(selectedData.endTime); //当前时间 1.获取剩余时间
            if (timeNum > 0)
            {
                ui_FreeObj.gameObject.SetActive(false);
                showTwoBtnWihtMoney(selectedBean);
            }
            else
            {
                ui_OnceObj.gameObject.SetActive(false);
                ui_MultObj.gameObject.SetActive(false);
                ui_FreeObj.gameObject.SetActive(true);
            }

        }
        else if (selectedBean.type == (int)Message.EnumRecruitType.onDemand)
        {
            ui_TipTxt.text = BeanFactory.getLanguageContent(20260);
            ui_FreeObj.gameObject.SetActive(false);
            showTwoBtnWihtMoney(selectedBean);
        }
        else if (selectedBean.type == (int)Message.EnumRecruitType.reFreshCard)
        {
            ui_TipTxt.text = string.Empty;
            ui_FreeObj.gameObject.SetActive(false);
            showTwoBtnWihtMoney(selectedBean);
        }
        else if (selectedBean.type == (int)Message.EnumRecruitType.revealedCard)
        {
            ui_FreeObj.gameObject.SetActive(false);
            // Remaining free uses come first; otherwise a limit of -1 means no cap. Else the tip
            // shows limit minus used, e.g. limit 10 and used 7 shows 3, and a used-up limit hides
            // the area.
            if (selectedData.remainCount > 0)
            {
                ui_TipTxt.text = string.Format(BeanFactory.getLanguageContent(20261), selectedData.remainCount);
                ui_OnceObj.gameObject.SetActive(false);
                ui_MultObj.gameObject.SetActive(false);
                ui_FreeObj.gameObject.SetActive(true);
            }
            else if (selectedBean.limit == -1)
            {
                ui_TipTxt.text = string.Empty;
                showTwoBtnWihtMoney(selectedBean);
            }
            else if (selectedData.usedCount < selectedBean.limit)
            {
                ui_TipTxt.text = BeanFactory.getLanguageContent(20262) + (selectedBean.limit - selectedData.usedCount);
                showTwoBtnWihtMoney(selectedBean);
            }
            else
            {
                ui_DownContent.gameObject.SetActive(false);
            }
        }
        else
        {
            ui_DownContent.gameObject.SetActive(false);
        }
        ui_TipImg.gameObject.SetActive(!string.IsNullOrEmpty(ui_TipTxt.text));
    }



    /// <summary>
    /// button2 drives the once button and button1 the multi button; an empty string hides that
    /// button. Each string is "currency+price+count" split on '+'.
    /// </summary>
    public void showTwoBtnWihtMoney(t_recruitBean bean)
    {
        if (!string.IsNullOrEmpty(bean.button2))
        {
            ui_OnceObj.gameObject.SetActive(true);
            ui_OnceBtn.gameObject.setToGray(isSetBtnBgGray(bean, RecruitHeroModel.RecruitTypeEnum.once));
            setIconAndBtnTxt(ui_OnceMoneyIcon, ui_OnceMoneyTxt, ui_OnceBtnTxt, bean.button2, bean.type);
            // A discount applies only when the bag flag is set and discount2 is neither empty nor
            // "0"; the discounted price goes on top with a line shown over the old one.
            if (selectedData.isOnceDisCount && !string.IsNullOrEmpty(bean.discount2) && bean.discount2 != "0")
            {
                ui_OnceMoneyTxt.color = Color.yellow;
                ui_OnceLineImage.gameObject.SetActive(true);
                string tStr = ui_OnceMoneyTxt.text;
                ui_OnceMoneyTxt.text = getDisCoutTxt(bean.button2, bean.discount2) + "\n" + tStr;
            }
            else
            {
                ui_OnceLineImage.gameObject.SetActive(false);
            }
        }
        else
        {
            ui_OnceObj.gameObject.SetActive(false);
        }

        if (!string.IsNullOrEmpty(bean.button1))
        {
            ui_MultObj.gameObject.SetActive(true);
            ui_MultBtn.gameObject.setToGray(isSetBtnBgGray(bean, RecruitHeroModel.RecruitTypeEnum.mult));
            setIconAndBtnTxt(ui_MultMoneyIcon, ui_MultMoneyTxt, ui_MultBtnTxt, bean.button1, bean.type);

            if (selectedData.isMultDisCount && !string.IsNullOrEmpty(bean.discount1) && bean.discount1 != "0")
            {
                ui_MultMoneyTxt.color = Color.yellow;
                ui_MultLineImage.gameObject.SetActive(true);
                string tStr = ui_MultMoneyTxt.text;
                ui_MultMoneyTxt.text = getDisCoutTxt(bean.button1, bean.discount1) + "\n" + tStr;
            }
            else
            {
                ui_MultLineImage.gameObject.SetActive(false);
            }
        }
        else
        {
            ui_MultObj.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Passes the selected bag id to the hero catalogue before that view is pushed.
    /// </summary>
    public void showTJView()
    {
        SingletonEx<HeroTujianCtr>.Singleton.Model.bagId = selectedData.UId;
        SingletonTemplate<UIMgr>.Singleton.PushView<HeroTujianView>(false);
    }

    /// <summary>
    /// Checks in order: grayed button, hero capacity, then affordability at the discounted or
    /// buffed price. Only then is a single recruit sent.
    /// </summary>
    public void onceBtnClick()
    {
        TweenerMgr.moveAni(ui_OnceBtn.transform, () => { }, 0f, 0.3f, 0f, 1.5f, timeScale, HideAnimEnum.onClickBtn);

        t_recruitBean bean = BeanFactory.getRecruitBeanById(selectedData.bagCId);
        int[] priceAry = bean.button2.splitToIntArray('+');

        if (isSetBtnBgGray(bean, RecruitHeroModel.RecruitTypeEnum.once))
        {
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(20146));
            return;
        }
        // For example 98 heroes, a count of 10 and a limit of 100 gives 108, so a popup offers the
        // dismantle screen instead.
        if (SingletonEx<DataMgr>.Singleton.heroDic.Count + priceAry[2] > SingletonEx<DataMgr>.Singleton.getHeroCountLimit())
        {
            SingletonEx<CommonCtr>.Singleton.ShowThirdView<string>(string.Empty, BeanFactory.getLanguageContent(20263), PopupBtnType.DoubleBtn).setOk(null, openFenjieHeroView).setTitle(EnumPopupTitleType.tip);
            return;
        }

        int curNeedNum = 0;
        if (selectedData.isOnceDisCount && !string.IsNullOrEmpty(bean.discount2) && bean.discount2 != "0")
        {
            // Parses the plain discounted number; if parsing fails the price stays 0.
            int.TryParse(getDisCoutTxt(bean.button2, bean.discount2, false), out curNeedNum);
        }
        else
        {
            curNeedNum = getNeedMoney(priceAry[1], bean.type);
        }

        string Txt = string.Empty;
        bool isHave = false;
        // Gold is checked here with a notification; tokens are left to ToolsEx.ShowIsCanUseToken,
        // which receives the top-up handler. Any other currency leaves isHave false and returns
        // silently.
        if (priceAry[0] == (int)GoodsTypeEnum.GoldCoin)
        {
            isHave = SingletonEx<DataMgr>.Singleton.user.Coin >= curNeedNum;
            Txt = BeanFactory.getLanguageContent(20056);
        }
        else if (priceAry[0] == (int)GoodsTypeEnum.Token)
        {
            isHave = ToolsEx.ShowIsCanUseToken(curNeedNum, onMoneyAddBtnClick);
        }
        if (!isHave)
        {
            if (!string.IsNullOrEmpty(Txt))
                SingletonEx<CommonCtr>.Singleton.view.AddNotify(Txt);
            return;
        }
        ZhaomuClick(false, true);
    }

    /// <summary>
    /// Same checks as onceBtnClick but with button1, discount1 and the multi discount flag, and it
    /// sends a multi recruit.
    /// </summary>
    public void multBtnClick()
    {
        TweenerMgr.moveAni(ui_MultBtn.transform, () => { }, 0f, 0.3f, 0f, 1.5f, timeScale, HideAnimEnum.onClickBtn);

        t_recruitBean bean = BeanFactory.getRecruitBeanById(selectedData.bagCId);
        int[] priceAry = bean.button1.splitToIntArray('+');

        if (isSetBtnBgGray(bean, RecruitHeroModel.RecruitTypeEnum.mult))
        {
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(20146));
            return;
        }
        if (SingletonEx<DataMgr>.Singleton.heroDic.Count + priceAry[2] > SingletonEx<DataMgr>.Singleton.getHeroCountLimit())
        {
            SingletonEx<CommonCtr>.Singleton.ShowThirdView<string>(string.Empty, BeanFactory.getLanguageContent(20263), PopupBtnType.DoubleBtn).setOk(null, openFenjieHeroView).setTitle(EnumPopupTitleType.tip);
            return;
        }

        int curNeedNum = 0;
        if (selectedData.isMultDisCount && !string.IsNullOrEmpty(bean.discount1) && bean.discount1 != "0")
        {
            int.TryParse(getDisCoutTxt(bean.button1, bean.discount1, false), out curNeedNum);
        }
        else
        {
            curNeedNum = getNeedMoney(priceAry[1], bean.type);
        }

        bool isHave = false;
        string Txt = string.Empty;
        if (priceAry[0] == (int)GoodsTypeEnum.GoldCoin)
        {
            isHave = SingletonEx<DataMgr>.Singleton.user.Coin >= curNeedNum;
            Txt = BeanFactory.getLanguageContent(20056);
        }
        else if (priceAry[0] == (int)GoodsTypeEnum.Token)
        {
            isHave = ToolsEx.ShowIsCanUseToken(curNeedNum, onMoneyAddBtnClick);
        }
        if (!isHave)
        {
            if (!string.IsNullOrEmpty(Txt))
                SingletonEx<CommonCtr>.Singleton.view.AddNotify(Txt);
            return;
        }
        ZhaomuClick(false, false);
    }

    /// <summary>
    /// The free draw checks capacity for one hero against config value 110 instead of
    /// getHeroCountLimit, and skips price checks.
    /// </summary>
    public void freeBtnClick()
    {
        TweenerMgr.moveAni(ui_FreeBtn.transform, () => { }, 0f, 0.3f, 0f, 1.5f, timeScale, HideAnimEnum.onClickBtn);

        if (SingletonEx<DataMgr>.Singleton.heroDic.Count + 1 > BeanFactory.getAnythingBean(110).value)
        {
            SingletonEx<CommonCtr>.Singleton.ShowThirdView<string>(string.Empty, BeanFactory.getLanguageContent(20263), PopupBtnType.DoubleBtn).setOk(null, openFenjieHeroView).setTitle(EnumPopupTitleType.tip);
            return;
        }
        // isOnce keeps its default of true, so a free draw is sent as a single recruit.
        ZhaomuClick(true);
    }

    /// <summary>
    /// With auto-dismantle on, ToolsEx.ShowSkillExpOver gets a callback that sends the request;
    /// when it returns true the direct send is skipped.
    /// </summary>
    private void ZhaomuClick(bool isFree, bool isOnce = true)
    {
        if (selectedData != null)
        {
            if (SingletonEx<DataMgr>.Singleton.recruitHeroInfoModel.isAutoFJ && ToolsEx.ShowSkillExpOver(() => { SingletonEx<RecruitHeroCtr>.Singleton.reqRecruitHeroNew(selectedData.UId, isOnce); }))
                return;
            SingletonEx<RecruitHeroCtr>.Singleton.reqRecruitHeroNew(selectedData.UId, isOnce);
        }
    }


    /// <summary>
    /// Fills a button's currency icon, price and label from a "currency+price+count" string. The
    /// price is the buffed undiscounted one and its colour shows whether the balance covers it.
    /// </summary>
    private void setIconAndBtnTxt(Image MIcon, Text MTxt, Text BTxt, string beanStr, int type)
    {
        int[] priceAry = beanStr.splitToIntArray('+');
        bool isHave = false;
        string Icon = string.Empty;
        int curNeedNum = getNeedMoney(priceAry[1], type);

        if (priceAry[0] == (int)GoodsTypeEnum.GoldCoin)
        {
            Icon = BeanFactory.getIconNameBeanById(6).pic;
            isHave = SingletonEx<DataMgr>.Singleton.user.Coin >= curNeedNum;

        }
        else if (priceAry[0] == (int)GoodsTypeEnum.Token)
        {
            Icon = BeanFactory.getIconNameBeanById(7).pic;
            isHave = SingletonEx<DataMgr>.Singleton.user.token >= curNeedNum;
        }

        SingletonTemplate<Res>.Singleton.SetImageSprite(MIcon, Icon);
        if (!isHave)
            MTxt.text = "<color=#ff0707>" + curNeedNum + "</color>";
        else
            MTxt.text = "<color=#ffd964>" + curNeedNum + "</color>";

        // A count of 1 uses format 20339 and any other count uses 20145, each given the count.
        if (priceAry[2] == 1)
            BTxt.text = string.Format(BeanFactory.getLanguageContent(20339), priceAry[2]);
        else
            BTxt.text = string.Format(BeanFactory.getLanguageContent(20145), priceAry[2]);
    }

    /// <summary> 获取实际需求数量（超卡打折）</summary>
    private int getNeedMoney(int value, int type)
    {
        int curNeedNum = value;
        if (type == 2)
        {
            curNeedNum = (int)((float)curNeedNum * (1 - SingletonEx<DataMgr>.Singleton.roleBuff.cashRecruit * 0.0001f));
        }
        return curNeedNum;
    }

    /// <summary>
    /// Applies the discount in whole percent from the second '+' field: 300 with 20 gives 300 × 0.8
    /// = 240. showColor false returns just the number so click handlers can parse it.
    /// </summary>
    private string getDisCoutTxt(string beanStr, string beanDisStr, bool showColor = true)
    {
        int[] priceAry = beanStr.splitToIntArray('+');
        int[] disAry = beanDisStr.splitToIntArray('+');
        bool isHave = false;

        int curNeesNum = (int)((float)priceAry[1] * (1 - disAry[1] / 100f));
        if (priceAry[0] == (int)GoodsTypeEnum.GoldCoin)
        {
            isHave = SingletonEx<DataMgr>.Singleton.user.Coin >= curNeesNum;
        }
        else if (priceAry[0] == (int)GoodsTypeEnum.Token)
        {
            isHave = SingletonEx<DataMgr>.Singleton.user.token >= curNeesNum;
        }

        string Txt = curNeesNum.ToString();
        if (showColor)
        {
            if (!isHave)
                Txt = "<color=#ff0707>" + curNeesNum.ToString() + "</color>";
            else
                Txt = "<color=#ffd964>" + curNeesNum.ToString() + "</color>";
        }
        return Txt;
    }

    /// <summary> 抽卡按钮是否为灰 </summary>
    private bool isSetBtnBgGray(t_recruitBean bean, RecruitHeroModel.RecruitTypeEnum type)
    {
        bool isGray = false;
        if (bean.type == (int)Message.EnumRecruitType.reFreshCard)
        {
            int[] priceAry;
            if (type == RecruitHeroModel.RecruitTypeEnum.once)
            {
                priceAry = bean.button2.splitToIntArray('+');
            }
            else
            {
                priceAry = bean.button1.splitToIntArray('+');
            }
            if (selectedData.remainCount >= priceAry[2])
            {
                isGray = false;
            }
            else
            {
                isGray = true;
            }
        }
        else
        {
            isGray = false;
        }
        return isGray;
    }

    /// <summary>
    /// Closes through the immediate pop path and opens the skill-exp screen only after the pop is
    /// done.
    /// </summary>
    void openFenjieHeroView()
    {
        onCloseClick(true, () =>
        {
            SingletonEx<ObtainSkillExpCtr>.Singleton.show();
        });
    }


    /// <summary>
    /// Finishes any running tween, collapses the catalogue button's width when bagId differs from
    /// the held selectedData, then grows it back over 0.7 s; the same bag gives no visible change.
    /// </summary>
    public void SelectCardchangedWithFlash(long bagId)
    {
        ui_HeroTjBtn.transform.DOComplete();
        if (selectedData != null && selectedData.UId != bagId)
        {
            ui_HeroTjBtn.transform.setScaleX(0);
        }
        ui_HeroTjBtn.transform.DOScaleX(1, 0.7f);
    }


    //每个粒子系统播放时长的最大值
    static float ParticleSystemLength(Transform transform)
    {
        var particleSystems = transform.GetComponentsInChildren<ParticleSystem>();
        var length = 0f;
        foreach (var item in particleSystems)
        {
            if (item.enableEmission)
            {
                var temp = 0f;
                if (item.loop == true)
                {
                    temp = 0;
                }
                // With no emission rate a system lasts delay plus lifetime; otherwise delay plus
                // the longer of duration and lifetime. Delay 0.2, duration 1 and lifetime 1.5
                // gives 1.7.
                if (item.emissionRate <= 0)
                {
                    temp = item.startDelay + item.startLifetime;
                }
                else
                {
                    temp = item.startDelay + Mathf.Max(item.duration, item.startLifetime);
                }
                if (temp > length)
                {
                    length = temp;
                }
            }
        }
        return length;
    }


    public void receiveRecruitHeroList(List<long> heroIdList)
    {
        displayRecriuteHero(heroIdList);
    }

    void displayRecriuteHero(List<long> heroIdList)
    {
        showRecruitResWithHeroList(heroIdList);
    }

    /// <summary>
    /// 显示招募到的卡牌结果
    /// </summary>
    /// <param name="heroIdList"></param>
    public void showRecruitResWithHeroList(List<long> heroIdList)
    {
        // Hidden here and shown again by showRecruitResult.
        SingletonEx<Common_SecCtr>.Singleton.view.showBackground(false);
        //刷新
        zhaomuHeroList = new List<ZhaomuHeroMode>();
        foreach (var heroId in heroIdList)
        {
            ZhaomuHeroMode heroData = new ZhaomuHeroMode(heroId);
            zhaomuHeroList.Add(heroData);
        }

        if (SingletonEx<DataMgr>.Singleton.recruitHeroInfoModel.isAutoFJ)
        {
            List<long> FJHeroList = new List<long>();
            FjLevModel recruitData = RecruitHeroModel.getlevDataById(SingletonEx<DataMgr>.Singleton.recruitHeroInfoModel.autoLev);
            foreach (var item in zhaomuHeroList)
            {
                // A hero qualifies when its rank is at or below the level's rankId and the balance
                // covers every fee so far: with a fee of 100 and 250 gold the first two qualify
                // and the third stops the loop.
                if (item.cHeroData.heroConfig != null && item.cHeroData.heroConfig.rank <= recruitData.rankId)
                {
                    if (recruitData.moneyType == Message.EnumPayType.gold && SingletonEx<DataMgr>.Singleton.user.Coin >= (FJHeroList.Count + 1) * recruitData.moneyNum)
                    {
                        FJHeroList.Add(item.heroId);
                    }
                    else if (recruitData.moneyType == Message.EnumPayType.diamond && SingletonEx<DataMgr>.Singleton.user.token >= (FJHeroList.Count + 1) * recruitData.moneyNum)
                    {
                        FJHeroList.Add(item.heroId);
                    }
                    else
                    {
                        // break ends the whole scan, so later cheap heroes are not dismantled once
                        // one cannot be paid for; a currency type other than gold or diamond stops
                        // at the first hero.
                        break;
                    }
                }
            }
            if (FJHeroList.Count > 0)
            {
                SingletonEx<RecruitHeroCtr>.Singleton.qingqiuFenjieHero(FJHeroList, recruitData.moneyType);
                return;
            }
        }
        showRecruitResult();
    }

    /// <summary> 收到自动分解伙伴 </summary>
    public void receiveFenjieHeroList(List<long> heroIdList = null)
    {
        if (zhaomuHeroList != null && heroIdList != null)
        {
            foreach (var item in zhaomuHeroList)
            {
                if (heroIdList.IndexOf(item.heroId) > -1 && item.cHeroData.heroSD != null)
                    item.setHeroFjinfo(item.cHeroData.heroSD.cId);
            }
        }
        showRecruitResult();
    }

    /// <summary>
    /// 显示招募结果
    /// </summary>
    public void showRecruitResult()
    {
        SingletonEx<Common_SecCtr>.Singleton.view.showBackground(true);
        if (ui_CloseEffectTog.isOn)
        {
            //没有特效
        }
        else if (zhaomuHeroList.Count == 1)
        {
            if (um_choukaDanchou != null)
            {
                GameObject.DestroyImmediate(um_choukaDanchou);
            }
            um_choukaDanchou = Res.Singleton.InstantiateCEffect(getZhaomuEffectName(selectedBean, true));
            um_choukaDanchou.transform.SetParent(this.RootObject.transform);
            // Cancels any pending cleanup of an earlier effect, then schedules this effect's
            // destruction for when its longest particle system ends.
            CoroutineManager.Singleton.stopCoroutine(ret);
            ret = CoroutineManager.Singleton.delayedCall(ParticleSystemLength(um_choukaDanchou.transform), () =>
       {
           GameObject.DestroyImmediate(um_choukaDanchou);
       });
        }
        else if (zhaomuHeroList.Count > 1)
        {

            if (um_choukaShilianchou != null)
            {
                GameObject.DestroyImmediate(um_choukaShilianchou);
            }
            um_choukaShilianchou = Res.Singleton.InstantiateCEffect(getZhaomuEffectName(selectedBean, false));
            um_choukaShilianchou.transform.SetParent(this.RootObject.transform);
            CoroutineManager.Singleton.stopCoroutine(ret);
            ret = CoroutineManager.Singleton.delayedCall(ParticleSystemLength(um_choukaShilianchou.transform), () =>
           {
               GameObject.DestroyImmediate(um_choukaShilianchou);
           });
        }

        if (zhaomuHeroList != null && zhaomuHeroList.Count > 0)
        {
            ui_HeroInfoContent.gameObject.SetActive(true);

            ui_HeroInfoContent.gameObject.getOrAddComponent<CanvasGroup>().alpha = 1;

            indexTime = 0;

            ui_HeroListContent.GetComponent<ZUIGridLayoutGroup>().AutoLayout = true;
            disPlayRecruitHero(zhaomuHeroList);
            ui_HeroListContent.GetComponent<ZUIGridLayoutGroup>().SetLayoutAndClose();//露出背景的错位问题
            // -1 makes the scan start at index 0, because disPlayHightLevHero searches from the
            // given index plus one.
            disPlayHightLevHero(-1);

            playGetHightHeroMusic(zhaomuHeroList);
        }
        else
        {
            ui_HeroInfoContent.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Clears old grid cells and big cards, then adds one hidden cell per hero in list order; the
    /// card sequence later shows them.
    /// </summary>
    public void disPlayRecruitHero(List<ZhaomuHeroMode> list)
    {
        for (int i = 0; i < ui_HeroListContent.childCount; i++)
        {
            // Pending tweens on old cells are completed and killed before destruction so none
            // keeps running on a destroyed object.
            ui_HeroListContent.GetChild(i).DOComplete();
            ui_HeroListContent.GetChild(i).DOKill();
            GameObject.DestroyImmediate(ui_HeroListContent.GetChild(i).gameObject);
            i--;
        }
        for (int i = 0; i < ui_HightLevHeroContent.childCount; i++)
        {
            ui_HightLevHeroContent.GetChild(i).DOComplete();
            ui_HightLevHeroContent.GetChild(i).DOKill();
            GameObject.DestroyImmediate(ui_HightLevHeroContent.GetChild(i).gameObject);
            i--;
        }
        recruitHeroCellComponentList.Clear();
        //每个招募到的伙伴
        foreach (var item in list)
        {
            GameObject curHeroGo = GameObject.Instantiate<GameObject>(ui_HeroCell.gameObject);
            curHeroGo.SetActive(true);
            RecruitHeroCellComponent curHeroOBJ = new RecruitHeroCellComponent();
            curHeroOBJ.DoStart(curHeroGo, item);
            recruitHeroCellComponentList.add(curHeroOBJ);

            curHeroGo.SetActive(true);
            curHeroGo.transform.SetParent(ui_HeroListContent);
            curHeroGo.transform.localScale = Vector3.one;
            curHeroGo.transform.localPosition = Vector3.zero;

            // Cells start invisible; getZhaomuHeroDataIndex reveals unranked heroes and each
            // flying card's end reveals its ranked cell.
            curHeroGo.gameObject.getOrAddComponent<CanvasGroup>().alpha = 0f;
        }
    }



    /// <summary>
    /// Redraws result cells from current hero data: a hero still owned gets fresh data, and one no
    /// longer in the list has heroSD cleared before redrawing.
    /// </summary>
    public void refreshRecruitHeros()
    {

        heroList = SingletonEx<DataMgr>.Singleton.getAllHerosWithSquad();
        for (int i = 0; i < recruitHeroCellComponentList.Count; i++)
        {
            bool isNewHero = true;
            for (int j = 0; j < heroList.Count; j++)
            {
                if (recruitHeroCellComponentList[i]._data.cHeroData != null && recruitHeroCellComponentList[i]._data.cHeroData.heroSD != null && recruitHeroCellComponentList[i]._data.cHeroData.heroSD.uId == heroList[j].heroSD.uId)
                {
                    ZhaomuHeroMode heroData = new ZhaomuHeroMode(heroList[j].heroSD.uId);
                    recruitHeroCellComponentList[i].replayView(heroData);
                    isNewHero = false;
                    break;
                }
            }
            if (isNewHero)
            {
                recruitHeroCellComponentList[i]._data.cHeroData.heroSD = null;
                recruitHeroCellComponentList[i].replayView(recruitHeroCellComponentList[i]._data);
            }
        }
    }

    /// <summary>
    /// Joins the single or multi prefix with the bag's effect value; an effect value of 3 gives
    /// "danchou_03" for a single draw.
    /// </summary>
    public string getZhaomuEffectName(t_recruitBean recruiteBean, bool isOnce)
    {
        string effectName = string.Empty;
        if (isOnce)
        {
            effectName = "danchou_0";
        }
        else
        {
            effectName = "shilianchouchou_0";
        }
        effectName += recruiteBean.effect;
        return effectName;
    }

    /// <summary>
    /// Index of the hero whose big card was shown last; the next search starts one past it.
    /// </summary>
    int lastDisplayHeroIndex = 0;
    /// <summary>
    /// Total reveal time of the unranked heroes passed in the last scan, 0.3 s each, handed to the
    /// next big card.
    /// </summary>
    public float indexTime = 0;//动画开始的时间

    /// <summary>
    /// 展示高品质英雄的界面
    /// </summary>
    /// <param name="index">起始数组指针</param>
    public void disPlayHightLevHero(int index = 999)
    {
        if (index != 999)
            lastDisplayHeroIndex = index;

        int tIndex = getZhaomuHeroDataIndex(lastDisplayHeroIndex + 1);
        lastDisplayHeroIndex = tIndex;

        if (tIndex > -1 && tIndex < zhaomuHeroList.Count)
        {
            ui_HightLevHeroPanel.gameObject.SetActive(true);

            GameObject curHeroCard = GameObject.Instantiate<GameObject>(ui_HeroCardPanel.gameObject);
            curHeroCard.SetActive(true);
            curHeroCard.transform.SetParent(ui_HightLevHeroContent);
            curHeroCard.transform.localScale = Vector3.one;
            curHeroCard.transform.localPosition = Vector3.zero;

            HightLevHeroCellComponent curHeroOBJ = new HightLevHeroCellComponent();
            Vector3 tVec3 = um_choukaTaizi.transform.GetChild(0).GetLocalPosition(um_choukaTaizi.transform.GetChild(0).position, um_choukaSceneModel.transform.FindChild("Main Camera").GetComponent<Camera>());
            curHeroOBJ.DoStart(curHeroCard, zhaomuHeroList[tIndex].cHeroData, GetCardEnum.recruitGot, tVec3, indexTime, tIndex);
        }
    }
    /// <summary>
    /// 伙伴移动到位置动效
    /// </summary>
    /// <param name="heroData"></param>
    /// <param name="curGo"></param>
    public void heroCardMoveToLoc(c_HeroData heroData, GameObject curGo, int idx)
    {
        SingletonEx<Common_SecCtr>.Singleton.view.showBackground(true);

        c_HeroData recruitHeroData = zhaomuHeroList[idx].cHeroData;

        if (heroData != null)
        {
            Transform curHeroCard = ui_HeroListContent.GetChild(idx);   //命名不统一，先取下

            Vector2 curHeroCardLoc = curHeroCard.screenPosition(SingletonEx<CommonCtr>.Singleton.view.ui_Camera_MainUI);    //初始位置
            Vector2 HeroCardPanelLoc = curGo.transform.screenPosition(SingletonEx<CommonCtr>.Singleton.view.ui_Camera_MainUI);   //最终落点

            Vector2 cardLocalPos, panelLocalPos;
            // Both screen points are converted into the big-card panel's local space so the path
            // runs in one coordinate system.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(ui_HightLevHeroPanel as RectTransform, curHeroCardLoc, SingletonEx<CommonCtr>.Singleton.view.ui_Camera_MainUI, out cardLocalPos);
            RectTransformUtility.ScreenPointToLocalPointInRectangle(ui_HightLevHeroPanel as RectTransform, HeroCardPanelLoc, SingletonEx<CommonCtr>.Singleton.view.ui_Camera_MainUI, out panelLocalPos);

            //头顶中点
            Vector2 startLoc = new Vector2((panelLocalPos.x + cardLocalPos.x) * 0.5f, cardLocalPos.y + curHeroCard.GetComponent<RectTransform>().sizeDelta.y * 0.5f);

            curGo.transform.DOComplete();
            curGo.transform.DOKill();
            // Delay grows with the index: card 0 waits 0.82 s and card 4 waits 1.22 s, so cards
            // land in order.
            curGo.transform.DOScale(new Vector3(0.452f, 0.4541f, 1f), 0.5f).SetDelay(0.72f + 0.1f * (idx + 1)).OnComplete(() => { });


            //算法计算
            Vector3 moveDirection1 = new Vector3(startLoc.x - panelLocalPos.x, startLoc.y - panelLocalPos.y);
            // The bend is half the path length scaled by the ratio of horizontal to vertical
            // distance, so flatter paths bend more.
            float halfParabola = moveDirection1.magnitude / 2 * Mathf.Abs(startLoc.x - panelLocalPos.x) / Mathf.Abs(startLoc.y - panelLocalPos.y);  //左右偏移方式 根据0.3s 结束点方向调整
            Vector3 midVerR;
            // Crossing the path with the z axis gives a sideways vector; its sign follows whether
            // the card starts left or right of the cell.
            if (panelLocalPos.x < cardLocalPos.x)
            {
                midVerR = (new Vector3(panelLocalPos.x + startLoc.x, panelLocalPos.y + startLoc.y, 0) * 0.5f) - halfParabola * Vector3.Cross(moveDirection1, new Vector3(0, 0, 1)).normalized;
            }
            else
            {
                midVerR = (new Vector3(panelLocalPos.x + startLoc.x, panelLocalPos.y + startLoc.y, 0) * 0.5f) + halfParabola * Vector3.Cross(moveDirection1, new Vector3(0, 0, 1)).normalized;
            }
            Vector3[] wps = new Vector3[3] { midVerR, new Vector3(startLoc.x, startLoc.y, 0), new Vector3(cardLocalPos.x, cardLocalPos.y, 0) };
            var tweener = curGo.transform.DOLocalPath(wps, 0.5f, PathType.CatmullRom, PathMode.Full3D, 10).SetDelay(0.72f + 0.1f * (idx + 1)).OnComplete(() =>
            {
                // The last grid index ends the sequence by hiding the background and the guide
                // mask.
                if (idx + 1 == ui_HeroListContent.childCount)
                {
                    SingletonEx<Common_SecCtr>.Singleton.view.showBackground(false);
                    SingletonEx<GuideCtr>.Singleton.displayMask(false);
                }

                (curHeroCard.gameObject as GameObject).getOrAddComponent<CanvasGroup>().alpha = 1;
                curHeroCard.localScale = Vector3.one;
                // DestroyImmediate lowers the child count at once, so the empty check below sees
                // this card as gone.
                GameObject.DestroyImmediate(curGo);
                if (ui_HightLevHeroContent.childCount <= 0)
                {
                    ui_HightLevHeroPanel.gameObject.SetActive(false);
                }
            });

            tweener.OnPlay(() =>
            {
                // The flying card becomes visible only when its delayed path tween starts.
                curGo.getOrAddComponent<CanvasGroup>().alpha = 1;
            });

            //移动的2.展示下一个 动画
            disPlayHightLevHero();
        }
    }

    /// <summary>
    /// Starting at index, reveals each hero of rank 0 or lower with a staggered flip, scale and
    /// fade, and returns the first index with rank above 0, or -1. Ranks [0, 0, 3] from 0 animate
    /// two cells 0.1 s apart, set indexTime to 0.6 and return 2.
    /// </summary>
    private int getZhaomuHeroDataIndex(int index)
    {
        int tIndex = -1;
        indexTime = 0;//重置

        if (zhaomuHeroList != null && zhaomuHeroList.Count > 0)
        {
            for (int i = index; i < zhaomuHeroList.Count; i++)
            {
                // Reads grid child i for hero i, so the grid order must match zhaomuHeroList.
                var item = ui_HeroListContent.GetChild(i);
                if (zhaomuHeroList[i].cHeroData.heroConfig.rank > 0)
                {
                    tIndex = i;
                    break;
                }
                item.gameObject.GetComponent<CanvasGroup>().alpha = 0f;
                TweenerMgr.dispalyAni(item,
                    () =>
                    {
                        TweenerMgr.dispalyAni(item, null, 0f, 0.15f, item.localScale.x, 1, timeScale, AnimType.bigXAni, false);
                    },
                    0.1f * timeScale * (i - index), 0.1f, item.localRotation.y, -0.5f, timeScale, AnimType.rotationY, false
                    );
                TweenerMgr.dispalyAni(item, null, 0.1f * timeScale * (i - index), 0.3f, 0f, 1f, timeScale, AnimType.fadeAni, false);
                indexTime += 0.3f;
            }
        }

        return tIndex;
    }

    void onHightLevHeroPanelClick()
    {
    }

    /// <summary>
    /// Plays sound 14 if any hero is S, else sound 4 if any is A, else nothing; the loop stops at
    /// the first S because S wins over A.
    /// </summary>
    void playGetHightHeroMusic(List<ZhaomuHeroMode> list)
    {
        string rank = string.Empty;
        foreach (var item in list)
        {
            if (item.cHeroData == null || item.cHeroData.heroConfig == null)
                continue;
            if (item.cHeroData.heroConfig.rank == (int)QUALITY.eQ_A)
            {
                rank = "A";
            }
            else if (item.cHeroData.heroConfig.rank == (int)QUALITY.eQ_S)
            {
                rank = "S";
                break;
            }
        }
        if (rank == "A")
        {
            AudioAssetManager.Singleton.PlaySoundById(4, AudioAssetManager.SingleUIMusicEnumType.getHeroSA);
        }
        else if (rank == "S")
        {
            AudioAssetManager.Singleton.PlaySoundById(14, AudioAssetManager.SingleUIMusicEnumType.getHeroSA);
        }
    }
}
#region 自定义抽卡
public partial class RecruitHeroView
{
    /// <summary>
    /// Animates the custom panel out and turns it off once the animation ends.
    /// </summary>
    public void hideCustomPanel()
    {
        ToolsEx.hideViewWithAni(ui_CustomPanel.gameObject, () =>
        {
            ui_CustomPanel.gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// If auto-dismantle is on and the chosen level pays in diamonds, a confirmation comes before
    /// the setup panel; otherwise the panel opens directly.
    /// </summary>
    public void showCustomPanelWihtType1()
    {
        FjLevModel levelModel = RecruitHeroModel.getlevDataById(SingletonEx<DataMgr>.Singleton.recruitHeroInfoModel.autoLev);
        if (SingletonEx<DataMgr>.Singleton.recruitHeroInfoModel.isAutoFJ && levelModel != null && levelModel.moneyType == Message.EnumPayType.diamond)
        {
            SingletonEx<CommonCtr>.Singleton.showThirdView<string>(BeanFactory.getLanguageContent(19815048), null).setOk(null, ss);
        }
        else
        {
            ss();
        }
    }
    public void ss()
    {
        showCustomPanel(1);
    }

    /// <summary>
    /// Hides both sub-panels first so only one shows: type 1 opens setup, type 2 with data opens
    /// the summary, and any other input returns with the panel unchanged.
    /// </summary>
    public void showCustomPanel(int type = 1, ResCustomRecruitHero data = null)
    {
        ui_CustomPanel1.gameObject.SetActive(false);
        ui_CustomPanel2.gameObject.SetActive(false);
        if (type == 2 && data != null)
        {
            showCustom2(data);
        }
        else if (type == 1)
        {
            showCustom1();
        }
        else
        {
            return;
        }
        ui_CustomPanel.gameObject.SetActive(true);
        ToolsEx.showViewWithAni(ui_CustomPanel.gameObject, null);


    }
    /// <summary>
    /// Sets up the batch slider from the multi price. For a price of 2800 for 10 recruits, each
    /// recruit costs 280, and 9000 in balance gives a maximum of 9000 / 2800 = 3 steps, capped at
    /// config value 236 divided by 10.
    /// </summary>
    public void showCustom1()
    {
        int[] priceAry = selectedBean.button1.splitToIntArray('+');
        string Icon = string.Empty;
        if (priceAry[0] == (int)GoodsTypeEnum.GoldCoin)
        {
            Icon = BeanFactory.getIconNameBeanById(6).pic;
            myCoin = SingletonEx<DataMgr>.Singleton.user.Coin;
        }
        else if (priceAry[0] == (int)GoodsTypeEnum.Token)
        {
            Icon = BeanFactory.getIconNameBeanById(7).pic;
            myCoin = SingletonEx<DataMgr>.Singleton.user.token;
        }
        else
        {
            // A currency other than gold or token returns before panel 1 is shown, though
            // showCustomPanel still opens the outer panel.
            return;
        }

        coinOneTime = priceAry[1] / priceAry[2];
        ui_Slider.maxValue = myCoin / (10 * coinOneTime);
        int tmpMaxTimes = BeanFactory.getAnythingBean(236).value / 10;
        ui_Slider.maxValue = ui_Slider.maxValue > tmpMaxTimes ? tmpMaxTimes : ui_Slider.maxValue;

        SingletonTemplate<Res>.Singleton.SetImageSprite(ui_IconImage, Icon);
        ui_Slider.value = 0;
        ui_Slider.minValue = 0;
        // With a maximum of 0 the manual option is switched off and both blocker buttons are
        // enabled; their clicks only show a notice.
        if (ui_Slider.maxValue == 0) //当所剩钻石不足10时只能自动招募
        {
            ui_ZDYBtn.gameObject.SetActive(true);
            ui_ZDYCheck.isOn = false;
            ui_AutoBtn.gameObject.SetActive(true);
        }
        else
        {
            ui_ZDYBtn.gameObject.SetActive(false);
            ui_ZDYCheck.isOn = true;
            ui_AutoBtn.gameObject.SetActive(false);
        }
        ui_AutoCheck.isOn = false;
        // Writes the value texts for 0 at once, because setting the slider to its current value
        // fires no change event.
        onSliderValueChange(0);
        ui_CustomPanel1.gameObject.SetActive(true);
    }

    /// <summary>
    /// Unchecking the manual option sets the slider to 0, which fires onSliderValueChange and
    /// updates both texts.
    /// </summary>
    public void ZDYCheckChange(bool ison)
    {
        if (!ison)
        {
            ui_Slider.value = 0;
        }
    }
    public void AutoCheckChange(bool ison)
    {

    }

    public void MoneyLowBtnClick()
    {
        SingletonEx<CommonCtr>.Singleton.view.AddNotify(19815049);
    }

    public void onSliderValueChange(float val)
    {
        // A positive value while manual recruiting is off is pushed back to 0; that write fires
        // this method again with 0, which passes the guard.
        if (val > 0 && !ui_ZDYCheck.isOn)
        {
            ui_Slider.value = 0;
            return;
        }

        // Value 3 with a single cost of 280 shows "30" recruits and "8400/" followed by the
        // balance.
        ui_TextValue1.text = ((int)val * 10).ToString();
        ui_TextValue2.text = (coinOneTime * 10 * (int)val).ToString() + "/" + myCoin;
    }

    public void SureBtnClick()
    {
        // A request with neither option checked is refused, and one with the manual option but a
        // zero slider is refused too.
        int type = 0;//  1按次数抽取 2体力不足时自动抽取 3前两者同时发生

        if (!ui_ZDYCheck.isOn && !ui_AutoCheck.isOn)
        {
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(19815036);
            return;
        }
        if (ui_ZDYCheck.isOn && ui_AutoCheck.isOn) //type = 3
        {
            type = 3;
        }
        else if (ui_ZDYCheck.isOn)     //type = 1
        {
            type = 1;
        }
        else if (ui_AutoCheck.isOn)      //type = 2
        {
            type = 2;
        }

        if (type == 1 || type == 3)
        {
            if ((int)ui_Slider.value == 0)
            {
                SingletonEx<CommonCtr>.Singleton.view.AddNotify(19815050);
                return;
            }
        }
        // For type 2 the manual option is off, which holds the slider at 0, so a count of 0 is
        // sent.
        SingletonEx<RecruitHeroCtr>.Singleton.reqCustomRecruitHero(selectedData.UId, type, (int)ui_Slider.value * 10);
    }

    /// <summary>
    /// Rebuilds the summary rows in order: total with its stop reason, recruit cost, dismantle rows
    /// when both values are above 0, then D, C, B counts and grouped A heroes.
    /// </summary>
    public void showCustom2(ResCustomRecruitHero data)
    {
        for (int i = 0; i < ui_InfoPanel.childCount; i++)
        {
            GameObject.DestroyImmediate(ui_InfoPanel.GetChild(i).gameObject);
            i--;
        }
        CustomoRecuitResCellComponent cell = null;
        string Txt = string.Empty;
        string kaShu = BeanFactory.getLanguageContent(20334);
        // A reason other than 1, 2 or 3 leaves the reason text empty.
        if (data.reason == 1)
        {
            Txt = BeanFactory.getLanguageContent(19815038);
        }
        else if (data.reason == 2)
        {
            Txt = BeanFactory.getLanguageContent(19815039);
        }
        else if (data.reason == 3)
        {
            Txt = BeanFactory.getLanguageContent(19815040);
        }

        cell = creatInfoCell();
        cell.initData(BeanFactory.getLanguageContent(19815041), data.allCount + string.Format(kaShu, Txt), string.Empty);
        cell = creatInfoCell();
        cell.initData(BeanFactory.getLanguageContent(19815042), data.recruitMoney + string.Empty, BeanFactory.getIconNameBeanById(6).pic);
        if (data.skillMoney > 0 && data.skillNum > 0)
        {
            var levelBean = RecruitHeroModel.getlevDataById(SingletonEx<DataMgr>.Singleton.recruitHeroInfoModel.autoLev);
            cell = creatInfoCell();
            cell.initData(BeanFactory.getLanguageContent(19815043), data.skillMoney + string.Empty, levelBean.imageName);
            cell = creatInfoCell();
            cell.initData(BeanFactory.getLanguageContent(19815044), data.skillNum + string.Format(string.Format(BeanFactory.getLanguageContent(19815045), levelBean.levName)), BeanFactory.getIconNameBeanById(20).pic);
        }
        string replaceLang = BeanFactory.getLanguageContent(19815046);
        if (data.heroD > 0)
        {
            cell = creatInfoCell();
            cell.initData(string.Format(replaceLang, "D"), data.heroD + string.Empty, string.Empty);
        }
        if (data.heroC > 0)
        {
            cell = creatInfoCell();
            cell.initData(string.Format(replaceLang, "C"), data.heroC + string.Empty, string.Empty);
        }
        if (data.heroB > 0)
        {
            cell = creatInfoCell();
            cell.initData(string.Format(replaceLang, "B"), data.heroB + string.Empty, string.Empty);
        }
        if (data.heroAIdList.Count > 0)
        {
            // Counts repeats per hero id, so [5, 5, 7] becomes 5 → 2 and 7 → 1; a count above 1
            // adds format 20333 after the name. Hashtable order is unspecified, so names may not
            // follow heroAIdList.
            Hashtable heroTable = new Hashtable();
            foreach (int item in data.heroAIdList)
            {
                if (heroTable.Contains(item))
                {
                    heroTable[item] = (int)heroTable[item] + 1;
                }
                else
                {
                    heroTable.Add(item, 1);
                }
            }
            Txt = string.Empty;
            string langStr = BeanFactory.getLanguageContent(20333);
            foreach (DictionaryEntry item in heroTable)
            {
                if (Txt != string.Empty)
                {
                    Txt += "、";
                }
                var herolistBean = BeanFactory.getHerolistBean((int)item.Key);
                if (herolistBean != null)
                {
                    Txt += herolistBean.name + ((int)item.Value <= 1 ? string.Empty : string.Format(langStr, item.Value.ToString()));
                }
            }


            cell = creatInfoCell();
            cell.initData(string.Format(replaceLang, "A"), Txt, string.Empty);
        }
        // Keeps the summary's scroll position across the relayout, as the bag list does.
        float offset = ui_InfoListView.GetOffset();
        ui_InfoListView.ReListChildern();
        ui_InfoListView.Reposition();
        ui_InfoListView.GotoOffset(offset);

        ui_CustomPanel2.gameObject.SetActive(true);
    }

    /// <summary>
    /// Clones the hidden row template into the info panel and sets up its controller; rows appear
    /// in the order this is called.
    /// </summary>
    public CustomoRecuitResCellComponent creatInfoCell()
    {
        GameObject curCell = GameObject.Instantiate<GameObject>(ui_InfoCell.gameObject);
        curCell.SetActive(true);
        curCell.transform.SetParent(ui_InfoPanel);
        curCell.transform.localPosition = Vector3.zero;
        curCell.transform.localScale = Vector3.one;
        CustomoRecuitResCellComponent cell = new CustomoRecuitResCellComponent();
        cell.DoStart(curCell);
        return cell;
    }
}

#endregion
