/*
 * Drives the soldier screen: three tabs pick soldier type 1, 2 or 3, SoldierMianModel loads the
 * current bean, the next-level bean, the player's soldier data and any running upgrade event, and
 * displayAllData fills the model view, stat columns, stars and upgrade panel from that state. The
 * main button either sends an upgrade request after a resource check or, while an event runs, asks
 * to cancel it. The controller calls EventChangeCb when an event changes, which reloads the same
 * type. A separate Yulan panel browses grades 1 to 4 of the same arms. Render textures and two
 * delayed-call ids live in fields shared by these paths, and OnDestroy releases them.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/* 军团界面 */
public class SoldierMianView : UIView
{
	/* 上层panel */
	public Transform ui_SoldierMianView;
	public Transform ui_ImageBg;
	public Transform ui_SoldierMain;
	public Text ui_TitleText;
	public Button ui_BackButton;
	public Button ui_HelpBtn;
	public ZUITable ui_BtnPanel;
	public Image ui_Type1Tag;
	public Image ui_Type2Tag;
	public Image ui_Type3Tag;
	public Transform ui_Type1Tip;
	public Transform ui_Type2Tip;
	public Transform ui_Type3Tip;
	public Button ui_YulanBtn;
	public Text ui_YulanBtnTxt;
	public Text ui_LastName;
	public ZUISmoothWithMouse ui_modeObj;
	public RawImage ui_RawImage;
	public Camera ui_Camera;
	public Transform ui_Module;
	public RawImage ui_ModelTaiziRawImage;
	public RawImage ui_ModelQiehuanRawImage;
	/// <summary>
	/// Texture behind ui_ModelTaiziRawImage, taken in origin_Start and released in OnDestroy.
	/// </summary>
	private RenderTexture modelTaizitexture;
	public Button ui_TechBtn;
	public Image ui_TechBtnTip;
	public Text ui_TechBtnTxt;
	public Text ui_TechPointTxt;
	public Text ui_SoldierNameTxt;
	public Image ui_SoldierTypeIcon;
	public ZUIScrollText ui_RightTopDownPanel;
	public Text ui_SXTitle;
	public Text ui_SXTitle1;
	public Transform ui_LastDataPanel;
	public Image ui_iocn1;
	public Image ui_iocn2;
	public Image ui_iocn3;
	public Image ui_iocn4;
	public Text ui_Txt1;
	public Text ui_Txt2;
	public Text ui_Txt3;
	public Text ui_Txt4;
	public Text ui_MaxLevTip;
	public Transform ui_NextDataPanel;
	public Image ui_iocn11;
	public Image ui_iocn12;
	public Image ui_iocn13;
	public Image ui_iocn14;
	public Text ui_Txt11;
	public Text ui_Txt12;
	public Text ui_Txt13;
	public Text ui_Txt14;
	public Transform ui_StarPanel;
	public Image ui_StarImage1;
	public Image ui_StarImage2;
	public Image ui_StarImage3;
	public Image ui_StarImage4;
	public Image ui_StarImage5;
	public Image ui_StarImage6;
	public Image ui_StarImage7;
	public Image ui_StarImage8;
	public Image ui_StarImage9;
	public Image ui_StarImage10;
	public Transform ui_UpgradeInfoPanel;
	public Text ui_MaxLevTip1;
	public Transform ui_EventPanel;
	public Text ui_eventTitle;
	public Image ui_TimePercent;
	public Text ui_TimePercentTxt;
	public Image ui_Icon2;
	public Text ui_LantuNumTxt;
	public Transform ui_NeedPanel;
	public Image ui_Icon;
	public Image ui_Icon1;
	public Text ui_ResLimit;
	public Text ui_ResLimit1;
	public Button ui_Btn;
	public Text ui_BtnTxt;
	public Image ui_TipImage;
	public RawImage ui_YulanRawImage;
	public RawImage ui_YulanQiehuanRawImage;
	public Button ui_YulanPanel;
	public Text ui_YulanName;
	public ZUISmoothWithMouse ui_modeObj1;
	public RawImage ui_RawImage1;
	public Camera ui_Camera1;
	public Transform ui_Module1;
	public Button ui_LeftBtn;
	public Button ui_RightBtn;
	/// <summary>
	/// Holds the selected type and its cur/next beans; created in origin_Start and read by nearly
	/// every display method.
	/// </summary>
	private SoldierMianModel model;
	/// <summary>
	/// Camera target for the main 3D model. Created on the first delayed show and reused for later
	/// shows.
	/// </summary>
	private RenderTexture renderTextureHou;
	/// <summary>
	/// Camera target for the Yulan panel model, created lazily by displayYulanView or showModel1.
	/// </summary>
	private RenderTexture renderTextureHou1;
	/// <summary>
	/// While true, showModel builds the model with no delay and changeSoldierTypeOrData skips the
	/// switch effect. The first completed showModel clears it, and EventChangeCb sets it again.
	/// </summary>
	private bool firstHideEfft = true;
	/// <summary>
	/// Id of the running countdown timer; 0 means none is running.
	/// </summary>
	private long timerId;
	/// <summary>
	/// Seconds left on the current event; EventCountdownCB lowers it by one each tick.
	/// </summary>
	private int remainTime;
	/// <summary>
	/// Length of the whole event in seconds; divides remainTime to get the progress fill.
	/// </summary>
	private int totalTime;
	/// <summary>
	/// Texture for the Yulan panel effect, created once in showYukanPanel.
	/// </summary>
	private RenderTexture texture;
	/// <summary>
	/// Texture for the "bingzhongzhanshi01" switch effect. Tab switching and Yulan browsing share
	/// it.
	/// </summary>
	private RenderTexture qiehuantexture;
	/// <summary>
	/// Bean shown in the Yulan panel. It starts at model.curBean and moves one grade per arrow
	/// press.
	/// </summary>
	private Data.Beans.t_soldierBean yulanBean;
	/// <summary>
	/// Ids of the pending destroy and build calls. showModel and showModel1 both reuse them, so
	/// each cancels the other's pending calls.
	/// </summary>
	private long delayCallId;
	private long showDelayCallId;
	/// <summary>
	/// Speed factor passed to the button press animations in Back and onBtnClicked.
	/// </summary>
	public float timeScale = 1f;
	public override void OnLoadCompleted()
	{
		base.OnLoadCompleted();
		AutoSetGoProperty(this);
		// Registers this view with the controller, which uses it to reach EventChangeCb.
		SingletonEx<SoldierMianCtr>.Singleton.view = this;
		RootObject.SetActive(true);
		// Points this canvas at the shared main UI camera so it renders with the other UI.
		GameObjectExtension.getComponent<Canvas>(ui_SoldierMianView.gameObject).worldCamera = SingletonEx<CommonCtr>.Singleton.view.ui_Camera_MainUI;
	}

	public override void origin_Start()
	{
		base.origin_Start();
		ZUIFixScreen.init(ui_ImageBg);
		// The model must exist before the tab callback is registered and the index set below,
		// because togIndexChangeCb reads it.
		model = new SoldierMianModel();
		ui_TitleText.text = BeanFactory.getLanguageContent(10113);
		ui_Camera.gameObject.SetActive(false);
		firstHideEfft = true;
		ui_BtnPanel.AddChangeIndexCallback(togIndexChangeCb);
		// Opens on the tab the controller remembers.
		ui_BtnPanel.CurrentIndex = SingletonEx<SoldierMianCtr>.Singleton.starIndex;
		ui_YulanBtnTxt.text = BeanFactory.getLanguageContent(20338);
		ui_TechBtnTxt.text = BeanFactory.getLanguageContent(16120001);
		ui_SXTitle.text = BeanFactory.getLanguageContent(20222);
		ui_SXTitle1.text = BeanFactory.getLanguageContent(20223);
		ui_MaxLevTip.text = BeanFactory.getLanguageContent(20224);
		// The same four icon ids fill the current and next columns so their rows line up.
		SingletonTemplate<Res>.Singleton.SetImageSprite(ui_iocn1, BeanFactory.getIconNameBeanById(1).pic);
		SingletonTemplate<Res>.Singleton.SetImageSprite(ui_iocn2, BeanFactory.getIconNameBeanById(3).pic);
		SingletonTemplate<Res>.Singleton.SetImageSprite(ui_iocn3, BeanFactory.getIconNameBeanById(4).pic);
		SingletonTemplate<Res>.Singleton.SetImageSprite(ui_iocn4, BeanFactory.getIconNameBeanById(72).pic);
		SingletonTemplate<Res>.Singleton.SetImageSprite(ui_iocn11, BeanFactory.getIconNameBeanById(1).pic);
		SingletonTemplate<Res>.Singleton.SetImageSprite(ui_iocn12, BeanFactory.getIconNameBeanById(3).pic);
		SingletonTemplate<Res>.Singleton.SetImageSprite(ui_iocn13, BeanFactory.getIconNameBeanById(4).pic);
		SingletonTemplate<Res>.Singleton.SetImageSprite(ui_iocn14, BeanFactory.getIconNameBeanById(72).pic);
		ui_MaxLevTip1.text = BeanFactory.getLanguageContent(20224);
		ui_eventTitle.text = BeanFactory.getLanguageContent(20233);
		ui_TipImage.gameObject.getOrAddComponent<GuideNotice>().Type = GuideNotice.NoticeType.Shine;
		// Prop 5 and prop 13 supply icons and click tips. Prop 13's icon appears in both the need
		// panel and the event panel.
		Data.Beans.t_propBean propBean = BeanFactory.getPropBean(5);
		SingletonTemplate<Res>.Singleton.SetImageSprite(ui_Icon, BeanFactory.getIconNameBeanById(propBean.icon).pic);
		ui_Icon.gameObject.getOrAddComponent<ClickTipComp>().setTipId(propBean.purpose);
		Data.Beans.t_propBean propBean1 = BeanFactory.getPropBean(13);
		SingletonTemplate<Res>.Singleton.SetImageSprite(ui_Icon1, BeanFactory.getIconNameBeanById(propBean1.icon).pic);
		ui_Icon1.gameObject.getOrAddComponent<ClickTipComp>().setTipId(propBean1.purpose);
		SingletonTemplate<Res>.Singleton.SetImageSprite(ui_Icon2, BeanFactory.getIconNameBeanById(propBean1.icon).pic);
		ui_Icon2.gameObject.getOrAddComponent<ClickTipComp>().setTipId(propBean1.purpose);
		ui_YulanName.text = BeanFactory.getLanguageContent(19801124);
		// Hides the Yulan panel at once, without the hide animation.
		closeYulanPanel();
		texture = null;
		qiehuantexture = null;
		modelTaizitexture = null;
		openWithAni();
		// The field was set to null just above, so each start takes a fresh 1024x1024 texture.
		if(modelTaizitexture == null)
		{
			modelTaizitexture = null;
			modelTaizitexture = RenderTexture.GetTemporary(1024, 1024, 1, RenderTextureFormat.ARGB32, RenderTextureReadWrite.sRGB);
			modelTaizitexture.name = "bingzhongzhanshi02";
		}
		ui_ModelTaiziRawImage.texture = modelTaizitexture;
		// Plays the named effect into the raw image that displays this texture.
		SingletonEx<CommonCtr>.Singleton.view.addEffect("bingzhongzhanshi02", ui_ModelTaiziRawImage);
		ui_ModelTaiziRawImage.gameObject.SetActive(true);
	}

	public override void AddListener()
	{
		base.AddListener();
		ui_TechBtn.onClick.AddListener(onTechBtnClick);
		ui_BackButton.onClick.AddListener(Back);
		ui_HelpBtn.onClick.AddListener(onhelp);
		ui_LeftBtn.onClick.AddListener(showLastYulan);
		ui_RightBtn.onClick.AddListener(showNextYulan);
		ui_YulanBtn.onClick.AddListener(showYukanPanel);
		ui_Btn.onClick.AddListener(onBtnClicked);
		ui_YulanPanel.onClick.AddListener(hideYulanPanel);
	}

	public void onTechBtnClick()
	{
		// Opens the tech view for whichever type is currently selected.
		SingletonEx<SoldierTechCtr>.Singleton.openSoldierTechView(model.soldierType);
	}

	public void onhelp()
	{
		SingletonEx<CommonCtr>.Singleton.showTextTipWithNOBtn(19815009, 19815003);
	}

	public override void Back()
	{
		base.Back();
		// The back press first plays its button animation. When it finishes, an open Yulan panel
		// is closed instead of the view being popped, so a back press while browsing only returns
		// to the main screen.
		TweenerMgr.moveAni(ui_BackButton.transform, delegate
		{
			if(ui_YulanPanel.gameObject.activeSelf)
			{
				hideYulanPanel();
				return;
			}
			SingletonTemplate<UIMgr>.Singleton.PopView();
			return;
		}, 0f, 0.1f, 0f, 1.55f, timeScale);
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
		// Removes both named effects this view may have started, then returns every render texture
		// it may hold and clears the fields.
		SingletonEx<CommonCtr>.Singleton.removeEffect("bingzhongzhanshi01");
		SingletonEx<CommonCtr>.Singleton.removeEffect("bingzhongzhanshi02");
		if(qiehuantexture != null)
		{
			RenderTexture.ReleaseTemporary(qiehuantexture);
			qiehuantexture.Release();
			qiehuantexture = null;
		}
		if(texture != null)
		{
			RenderTexture.ReleaseTemporary(texture);
			texture.Release();
			texture = null;
		}
		if(modelTaizitexture != null)
		{
			RenderTexture.ReleaseTemporary(modelTaizitexture);
			modelTaizitexture.Release();
			modelTaizitexture = null;
		}
		if(renderTextureHou != null)
		{
			RenderTexture.ReleaseTemporary(renderTextureHou);
			renderTextureHou.Release();
			renderTextureHou = null;
		}
		if(renderTextureHou1 != null)
		{
			RenderTexture.ReleaseTemporary(renderTextureHou1);
			renderTextureHou1.Release();
			renderTextureHou1 = null;
		}
		// Cancels pending model destroy and build calls so they do not run after the view is gone.
		CoroutineManager.Singleton.stopCoroutine(delayCallId);
		CoroutineManager.Singleton.stopCoroutine(showDelayCallId);
	}

	private void openWithAni()
	{
		ToolsEx.showViewWithAni(ui_SoldierMain.gameObject);
	}

	public void togIndexChangeCb(int index)
	{
		// All three tags are dimmed to half alpha, then only the selected one is raised back to
		// full.
		Color nor_color = Color.white;
		nor_color.a = 0.5f;
		/* 非激活态 */ ui_Type1Tag.color = nor_color;
		/* 非激活态 */ ui_Type2Tag.color = nor_color;
		/* 非激活态 */ ui_Type3Tag.color = nor_color;
		nor_color.a = 1f;
		// Tab index maps to soldier type as index + 1. Any index other than 0 or 1 falls through
		// to type 3; for example index 2 gives type 3.
		int soldierBeanType = 1;
		if(index == 0)
		{
			soldierBeanType = 1;
			/* 激活态 */ ui_Type1Tag.color = nor_color;
		}
		else if(index == 1)
		{
			soldierBeanType = 2;
			/* 激活态 */ ui_Type2Tag.color = nor_color;
		}
		else
		{
			soldierBeanType = 3;
			/* 激活态 */ ui_Type3Tag.color = nor_color;
		}
		changeYulanBtnScale();
		// Tab switches pass showAni true, so the switch effect plays unless this is the first
		// display.
		changeSoldierTypeOrData(soldierBeanType, true);
	}

	private void changeYulanBtnScale()
	{
		// Completes any running scale tween first, so rapid tab switches restart from 0 instead of
		// stacking tweens.
		ui_YulanBtn.transform.DOComplete();
		ui_YulanBtn.transform.setScaleX(0f);
		ui_YulanBtn.transform.DOScaleX(1f, 0.5f);
	}

	private void showBtnTip()
	{
		// Entry i of the list drives the tip of tab i+1, and every index from 2 up drives
		// Type3Tip. A tip with no entry keeps its previous state.
		System.Collections.Generic.List<bool> boolList = ToolsEx.judgeSoldierCanUpgrade();
		for(int i = 0;i < boolList.Count;i++)
		{
			bool can_upgrade = boolList[i];
			if(i == 0)
			{
				ui_Type1Tip.gameObject.SetActive(can_upgrade);
			}
			else if(i == 1)
			{
				ui_Type2Tip.gameObject.SetActive(can_upgrade);
			}
			else
			{
				ui_Type3Tip.gameObject.SetActive(can_upgrade);
			}
		}
	}

	private void changeSoldierTypeOrData(int soldierType, bool showAni = false, bool showUpgrade = false)
	{
		// Nothing is redrawn unless the model reports that it loaded data for this type.
		if(model.updateModelData(soldierType))
		{
			// The switch effect needs both a tab switch (showAni) and a finished first display.
			// EventChangeCb never sets showAni, so it can only reach the upgrade branch.
			if(!firstHideEfft && showAni != false)
			{
				if(qiehuantexture == null)
				{
					qiehuantexture = null;
					qiehuantexture = RenderTexture.GetTemporary(512, 512, 1, RenderTextureFormat.ARGB32, RenderTextureReadWrite.sRGB);
					qiehuantexture.name = "bingzhongzhanshi01";
				}
				ui_ModelQiehuanRawImage.texture = qiehuantexture;
				SingletonEx<CommonCtr>.Singleton.view.addEffect("bingzhongzhanshi01", ui_ModelQiehuanRawImage);
				// The plain model image is swapped for the effect image until the effect finishes,
				// and the shared background is shown for that time.
				ui_ModelTaiziRawImage.gameObject.SetActive(false);
				ui_ModelQiehuanRawImage.gameObject.SetActive(true);
				SingletonEx<Common_SecCtr>.Singleton.view.showBackground(true);
				// When the effect completes, the background and images are restored and the effect
				// is removed so it can be added again on the next switch.
				SingletonEx<CommonCtr>.Singleton.effectComplete("bingzhongzhanshi01", delegate
				{
					SingletonEx<Common_SecCtr>.Singleton.view.showBackground(false);
					ui_ModelTaiziRawImage.gameObject.SetActive(true);
					ui_ModelQiehuanRawImage.gameObject.SetActive(false);
					SingletonEx<CommonCtr>.Singleton.removeEffect("bingzhongzhanshi01");
					return;
				});
			}
			else if(showUpgrade)
			{
				// The upgrade effect plays over the model and removes itself when it completes.
				ui_ModelQiehuanRawImage.gameObject.SetActive(true);
				SingletonEx<CommonCtr>.Singleton.addEffect("jianzhushengji", ui_ModelQiehuanRawImage);
				SingletonEx<Common_SecCtr>.Singleton.view.showBackground(true);
				SingletonEx<CommonCtr>.Singleton.effectComplete("jianzhushengji", delegate
				{
					SingletonEx<Common_SecCtr>.Singleton.view.showBackground(false);
					ui_ModelQiehuanRawImage.gameObject.SetActive(false);
					SingletonEx<CommonCtr>.Singleton.removeEffect("jianzhushengji");
					return;
				});
			}
			// Runs whether or not an effect was started, so data is always refreshed on a
			// successful update.
			displayAllData();
		}
	}

	private void displayAllData()
	{
		showModelPanel();
		showRightPanel();
		showDownPanel();
		showBtnTip();
	}

	private void showModelPanel()
	{
		ui_LastName.text = model.curBean.name;
		showModel();
	}

	private void showRightPanel()
	{
		SingletonTemplate<Res>.Singleton.SetImageSprite(ui_SoldierTypeIcon, model.curBean.icon);
		// Tech points are formatted into language entry 16120006, and the tip shows whenever the
		// count is not zero.
		ui_TechPointTxt.text = string.Format(BeanFactory.getLanguageContent(16120006), model.curSoldierData.techPointCount);
		ui_TechBtnTip.gameObject.SetActive(!(model.curSoldierData.techPointCount == 0));
		ui_SoldierNameTxt.text = model.curBean.name + ": <color=#FFFFFF>" + string.Format(BeanFactory.getLanguageContent(20039), model.curBean.level) + "</color>";
		ui_RightTopDownPanel.SetText(model.curBean.desc);
		ui_Txt1.text = model.curBean.titanium.ToString();
		ui_Txt2.text = model.curBean.H2.ToString();
		ui_Txt3.text = model.curBean.water.ToString();
		// Water cost is shown as a per-hour rate.
		ui_Txt4.text = model.curBean.waterCost + "/h";
		// The next-level column exists only when the model has a next bean; otherwise the
		// max-level tip replaces it.
		if(model.nextBean != null)
		{
			ui_NextDataPanel.gameObject.SetActive(true);
			ui_MaxLevTip.gameObject.SetActive(false);
			ui_Txt11.text = model.nextBean.titanium.ToString();
			ui_Txt12.text = model.nextBean.H2.ToString();
			ui_Txt13.text = model.nextBean.water.ToString();
			ui_Txt14.text = model.nextBean.waterCost + "/h";
			// A next value turns red when it differs from the current one and stays white when
			// equal; for example titanium 100 then 120 shows the 120 in red.
			ui_Txt11.color = (model.nextBean.titanium != model.curBean.titanium) ? ColorEx.redNormal : Color.white;
			ui_Txt12.color = (model.nextBean.H2 != model.curBean.H2) ? ColorEx.redNormal : Color.white;
			ui_Txt13.color = (model.nextBean.water != model.curBean.water) ? ColorEx.redNormal : Color.white;
			ui_Txt14.color = (model.nextBean.waterCost != model.curBean.waterCost) ? ColorEx.redNormal : Color.white;
		}
		else
		{
			ui_NextDataPanel.gameObject.SetActive(false);
			ui_MaxLevTip.gameObject.SetActive(true);
		}
	}

	private void showDownPanel()
	{
		showStarPanel();
		showUpgradeInfoPanel();
	}

	private void showStarPanel()
	{
		// Star k shows when level >= k. Level 3 lights stars 1 to 3, any level above 10 lights all
		// ten, and level 0 lights none.
		int curBeanLev = model.curBean.level;
		ui_StarImage1.gameObject.SetActive((curBeanLev >= 1));
		ui_StarImage2.gameObject.SetActive((curBeanLev >= 2));
		ui_StarImage3.gameObject.SetActive((curBeanLev >= 3));
		ui_StarImage4.gameObject.SetActive((curBeanLev >= 4));
		ui_StarImage5.gameObject.SetActive((curBeanLev >= 5));
		ui_StarImage6.gameObject.SetActive((curBeanLev >= 6));
		ui_StarImage7.gameObject.SetActive((curBeanLev >= 7));
		ui_StarImage8.gameObject.SetActive((curBeanLev >= 8));
		ui_StarImage9.gameObject.SetActive((curBeanLev >= 9));
		ui_StarImage10.gameObject.SetActive((curBeanLev >= 10));
	}

	private void showUpgradeInfoPanel()
	{
		// No next bean means the top level, so the upgrade panel is hidden and the max-level tip
		// shown.
		if(model.nextBean == null)
		{
			ui_UpgradeInfoPanel.gameObject.SetActive(false);
			ui_MaxLevTip1.gameObject.SetActive(true);
		}
		else
		{
			ui_UpgradeInfoPanel.gameObject.SetActive(true);
			ui_MaxLevTip1.gameObject.SetActive(false);
			showEventAndNeedPanel();
		}
	}

	private void showEventAndNeedPanel()
	{
		// With no running event, the need panel lists costs and the button starts an upgrade.
		if(model.curevent == null)
		{
			ui_EventPanel.gameObject.SetActive(false);
			ui_NeedPanel.gameObject.SetActive(true);
			// The button label depends on whether the next bean keeps the same grade or moves to a
			// new one.
			if(model.nextBean.grade == model.curBean.grade)
			{
				ui_BtnTxt.text = BeanFactory.getLanguageContent(10058);
			}
			else
			{
				ui_BtnTxt.text = BeanFactory.getLanguageContent(30083);
			}
			// Greyed when either coin or blue falls short of the current bean's cost. checkRes
			// repeats the same test on click and shows the notice.
			ui_Btn.gameObject.setToGray((SingletonEx<DataMgr>.Singleton.user.Coin < model.curBean.upgradeCash || SingletonEx<DataMgr>.Singleton.user.blue < model.curBean.upgradeBlueprint) ? true : false);
			SingletonTemplate<Res>.Singleton.SetImageSprite(ui_Btn.GetComponent<Image>(), "tongyong_anniu1");
			showNeedPanel();
			// The guide tip shows only for the type the controller marked in tipType.
			ui_TipImage.gameObject.SetActive(/* 升级兵种的type */ model.soldierType == SingletonEx<SoldierMianCtr>.Singleton.tipType);
		}
		else
		{
			ui_EventPanel.gameObject.SetActive(true);
			ui_NeedPanel.gameObject.SetActive(false);
			// While an event runs, the button keeps its normal look with a different sprite, and
			// onBtnClicked turns a press into a cancel prompt.
			ui_BtnTxt.text = BeanFactory.getLanguageContent(10060);
			ui_Btn.gameObject.setToGray(false);
			SingletonTemplate<Res>.Singleton.SetImageSprite(ui_Btn.GetComponent<Image>(), "tongyong_anniu11");
			showEventPanel();
		}
	}

	private void showNeedPanel()
	{
		// Language entry 20249 is used when the player has enough and 20331 when short. Each is
		// formatted with the cost, then "/" and the amount owned. For example, a cost of 500 with
		// 300 owned gives the 20331 text for 500 followed by "/300".
		string format = BeanFactory.getLanguageContent((SingletonEx<DataMgr>.Singleton.user.Coin >= model.curBean.upgradeCash) ? 20249 : 20331);
		ui_ResLimit.text = string.Format(format, model.curBean.upgradeCash) + "/" + SingletonEx<DataMgr>.Singleton.user.Coin;
		format = BeanFactory.getLanguageContent((SingletonEx<DataMgr>.Singleton.user.blue >= model.curBean.upgradeBlueprint) ? 20249 : 20331);
		ui_ResLimit1.text = string.Format(format, model.curBean.upgradeBlueprint) + "/" + SingletonEx<DataMgr>.Singleton.user.blue;
	}

	private void showEventPanel()
	{
		// Stops any previous countdown so a refresh never leaves two timers ticking.
		if(timerId > 0)
		{
			SingletonBase<TimeInfoMgr>.Singleton.StopTimer(timerId);
			timerId = 0;
		}
		if(model.curevent != null)
		{
			remainTime = (int)ToolsEx.getRemainTime(model.curevent.endTime);
			// The event span is scaled by 0.001, so start and end are treated as milliseconds. For
			// example, start 0 and end 600000 give 600 seconds; with 150 left, the fill is 1 -
			// 150/600 = 0.75.
			totalTime = (int)((float)(model.curevent.endTime - model.curevent.startTime) * 0.001f);
			// Negative remaining time is clamped to 0, which shows a full bar and starts no timer.
			remainTime = (remainTime >= 0) ? remainTime : 0;
			ui_TimePercentTxt.text = ToolsEx.CoverttoCountdown(remainTime);
			ui_TimePercent.fillAmount = 1f - (float)remainTime / (float)totalTime;
			if(remainTime > 0)
			{
				// Ticks once per second into EventCountdownCB while time remains.
				timerId = SingletonBase<TimeInfoMgr>.Singleton.AddTimer(1f, EventCountdownCB, remainTime);
			}
		}
		ui_LantuNumTxt.text = SingletonEx<DataMgr>.Singleton.user.blue.ToString();
	}

	private void EventCountdownCB()
	{
		// Decrements before drawing. At 1 the tick shows 0; the next tick reaches -1 and stops the
		// timer.
		remainTime--;
		// The null check goes through Unity's object comparison, so a destroyed text also stops
		// the timer.
		if(ui_TimePercentTxt != null && remainTime >= 0)
		{
			ui_TimePercentTxt.text = ToolsEx.CoverttoCountdown(remainTime);
			ui_TimePercent.fillAmount = 1f - (float)remainTime / (float)totalTime;
		}
		else
		{
			SingletonBase<TimeInfoMgr>.Singleton.StopTimer(timerId);
			timerId = 0;
		}
	}

	private void onBtnClicked()
	{
		// Pressing the button for the marked type clears the tip and sets tipType to -1 so it
		// stays hidden.
		if(model.soldierType == SingletonEx<SoldierMianCtr>.Singleton.tipType)
		{
			ui_TipImage.gameObject.SetActive(false);
			SingletonEx<SoldierMianCtr>.Singleton.tipType = -1;
		}
		TweenerMgr.moveAni(ui_Btn.transform, delegate
		{
			return;
		}, 0f, 0.3f, 0f, 1.5f, timeScale);
		if(model.curevent != null)
		{
			// During an event, a two-button dialog asks for confirmation and only its OK path
			// calls cancelUpgrade.
			SingletonEx<CommonCtr>.Singleton.ShowThirdView<string>(BeanFactory.getLanguageContent(20001), BeanFactory.getLanguageContent(19801063), PopupBtnType.DoubleBtn).setOk(null, cancelUpgrade);
		}
		else if(model.nextBean != null && model.curBean != null)
		{
			// The guide mask goes up only when the request is actually sent after the resource
			// check passes.
			if (checkRes(model.curBean))
			{
				SingletonEx<GuideCtr>.Singleton.displayMask(true);
				SingletonEx<SoldierMianCtr>.Singleton.reqUpgradeSoldier(model.soldierType, Message.SoldierEventHandleType.soldierUpgra);
			}
		}
		else
		{
			// Reached only at top level with no event, where no upgrade exists.
			Debug.LogError("非法操作");
		}
	}

	private void cancelUpgrade()
	{
		// Sends the same request type as an upgrade but with the cancel handle type.
		SingletonEx<SoldierMianCtr>.Singleton.reqUpgradeSoldier(model.soldierType, Message.SoldierEventHandleType.soldierCancel);
	}

	private bool checkRes(Data.Beans.t_soldierBean bean)
	{
		if(bean == null)
		{
			return false;
		}
		// Coin is checked before blue, so only the first shortfall found raises a notice.
		if(SingletonEx<DataMgr>.Singleton.user.Coin < bean.upgradeCash)
		{
			SingletonEx<CommonCtr>.Singleton.view.AddNotify(20056, 2f);
			return false;
		}
		if(SingletonEx<DataMgr>.Singleton.user.blue < bean.upgradeBlueprint)
		{
			SingletonEx<CommonCtr>.Singleton.view.AddNotify(20282, 2f);
			return false;
		}
		return true;
	}

	private void showModel()
	{
		// Both pending calls are cancelled first, so fast switching keeps only the latest rebuild.
		CoroutineManager.Singleton.stopCoroutine(delayCallId);
		CoroutineManager.Singleton.stopCoroutine(showDelayCallId);
		// The old model is destroyed at 0.15 s and the new one built at 0.35 s, so the two never
		// overlap in the module; on first display both run with no delay.
		delayCallId = CoroutineManager.Singleton.delayedCall(firstHideEfft ? 0f : 0.15f, delegate
		{
			destoryModelObj(ui_modeObj, ui_Module);
			return;
		});
		showDelayCallId = CoroutineManager.Singleton.delayedCall(firstHideEfft ? 0f : 0.35f, delegate
		{
			if(model.curBean != null)
			{
				// The render texture and camera are set up once, on the first build, and the
				// camera is switched on only then.
				if(renderTextureHou == null)
				{
					renderTextureHou = createTexture("testBag");
					ui_Camera.targetTexture = renderTextureHou;
					ui_RawImage.texture = ui_Camera.targetTexture;
					ui_Camera.gameObject.SetActive(true);
				}
				displayMod(ui_modeObj, ui_Module, model.curBean);
				// From here on, switches use the delays and the switch effect.
				firstHideEfft = false;
			}
			return;
		});
	}

	private RenderTexture createTexture(string name, int width = 536, int heigh = 330)
	{
		// Defaults to 536x330 when no size is given.
		RenderTexture renderTexture = RenderTexture.GetTemporary(width, heigh, 1, RenderTextureFormat.ARGB32, RenderTextureReadWrite.sRGB);
		renderTexture.name = name;
		return renderTexture;
	}

	private void destoryModelObj(ZUISmoothWithMouse mouseCom, Transform Module)
	{
		// Each pass does i-- then i++, so the index stays at 0. DestroyImmediate removes child 0
		// at once, and the loop ends when the module has no children left.
		for(int i = 0;i < Module.childCount;
		i--,
		i++)
		{
			Object.DestroyImmediate(Module.GetChild(i).gameObject);
		}
		if(mouseCom != null)
		{
			// Clears the drag target so the component does not refer to the destroyed model.
			mouseCom.Target = null;
		}
	}

	private void displayMod(ZUISmoothWithMouse mouseCom, Transform Module, Data.Beans.t_soldierBean soliderBean)
	{
		// The controller loads the model; on null the method returns and leaves the module empty.
		Transform gameObject_tra = SingletonEx<SoldierMianCtr>.Singleton.LoadModle(soliderBean);
		if(gameObject_tra == null)
		{
			return;
		}
		gameObject_tra.SetParent(Module, false);
		Animation anim = gameObject_tra.GetComponent<Animation>();
		AnimationClip animationClip = anim.GetClipExt(AnimationExtension.getClipName(AnimStateEnum.idle));
		// The idle clip loops for as long as the model is shown.
		anim.wrapMode = WrapMode.Loop;
		anim.PlayExt(AnimStateEnum.idle);
		if(gameObject_tra != null)
		{
			// Scale and offset come from the bean as strings and are parsed, while the roll values
			// are already numbers.
			float tempScaleX = float.Parse(soliderBean.scaleX_UI);
			float tempScaleY = float.Parse(soliderBean.scaleY_UI);
			float tempScaleZ = float.Parse(soliderBean.scaleZ_UI);
			float tempOffsetX = float.Parse(soliderBean.offsetX_UI);
			float tempOffsetY = float.Parse(soliderBean.offsetY_UI);
			float tempOffsetZ = float.Parse(soliderBean.offsetZ_UI);
			float tempRollX = soliderBean.rollX_UI;
			float tempRollY = soliderBean.rollY_UI;
			float tempRollZ = soliderBean.rollZ_UI;
			gameObject_tra.localScale = new Vector3(tempScaleX, tempScaleY, tempScaleZ);
			gameObject_tra.localPosition = new Vector3(tempOffsetX, tempOffsetY, tempOffsetZ);
			gameObject_tra.localRotation = Quaternion.Euler(new Vector3(tempRollX, tempRollY, tempRollZ));
		}
		if(mouseCom != null)
		{
			// Hands the new model to the drag component so the player can rotate it.
			mouseCom.Target = gameObject_tra;
		}
	}

	public void EventChangeCb(int soldierType)
	{
		// Events for other types are ignored because only the selected type is on screen.
		if(soldierType == model.soldierType)
		{
			// Forces an immediate model rebuild with no delay and no switch effect.
			firstHideEfft = true;
			SingletonEx<GuideCtr>.Singleton.dispatchNextGuide("91+92");
			bool showUpgrade = false;
			Message.SoldierData sData = SingletonEx<DataMgr>.Singleton.getSoldierdata(soldierType);
			// Compares the model's data from before the update with the fresh data in DataMgr. A
			// changed soldierCid means the level changed, so the upgrade effect plays. This check
			// must run before changeSoldierTypeOrData replaces the model's data.
			if(model.curSoldierData != null && sData != null && model.curSoldierData.soldierCid != sData.soldierCid)
			{
				showUpgrade = true;
			}
			changeSoldierTypeOrData(soldierType, false, showUpgrade);
		}
	}

	private void showYukanPanel()
	{
		// Stops here when the sub-package check reports that a download tip was shown instead.
		if(SingletonTemplate<SubPackageCom>.Singleton.tipDownLoadWhenOpenView())
		{
			return;
		}
		if(texture == null)
		{
			texture = null;
			texture = RenderTexture.GetTemporary(512, 512, 1, RenderTextureFormat.ARGB32, RenderTextureReadWrite.sRGB);
			texture.name = "bingzhongzhanshi02";
		}
		ui_YulanRawImage.texture = texture;
		SingletonEx<CommonCtr>.Singleton.view.addEffect("bingzhongzhanshi02", ui_YulanRawImage);
		ui_YulanRawImage.gameObject.SetActive(true);
		ui_YulanPanel.gameObject.SetActive(true);
		// Browsing always starts from the currently selected soldier.
		yulanBean = model.curBean;
		displayYulanView();
		ToolsEx.showViewWithAni(ui_YulanPanel.gameObject);
	}

	private void hideYulanPanel()
	{
		// The effect image hides at once, and the panel turns inactive only after its hide
		// animation ends.
		ui_YulanRawImage.gameObject.SetActive(false);
		ToolsEx.hideViewWithAni(ui_YulanPanel.gameObject, delegate
		{
			closeYulanPanel();
			return;
		});
	}

	private void closeYulanPanel()
	{
		ui_YulanPanel.gameObject.SetActive(false);
	}

	private void displayYulanView()
	{
		if(yulanBean != null)
		{
			// Rebuilds immediately with no delay, unlike showModel1.
			destoryModelObj(ui_modeObj1, ui_Module1);
			if(renderTextureHou1 == null)
			{
				renderTextureHou1 = createTexture("testBag1");
				ui_Camera1.targetTexture = renderTextureHou1;
				ui_RawImage1.texture = ui_Camera1.targetTexture;
			}
			displayMod(ui_modeObj1, ui_Module1, yulanBean);
			// Grades run from 1 to 4. The left arrow shows from grade 2 and the right arrow up to
			// grade 3; at grade 1 only the right arrow shows.
			ui_LeftBtn.gameObject.SetActive((yulanBean.grade - 1 >= 1));
			ui_RightBtn.gameObject.SetActive((yulanBean.grade + 1 <= 4));
		}
	}

	private void displayYulanData()
	{
		if(yulanBean != null)
		{
			// Unlike displayYulanView, this rebuilds through the delayed path so the switch effect
			// covers the swap.
			showModel1();
			ui_LeftBtn.gameObject.SetActive((yulanBean.grade - 1 >= 1));
			ui_RightBtn.gameObject.SetActive((yulanBean.grade + 1 <= 4));
		}
	}

	private void showModel1()
	{
		// Because these are the same ids showModel uses, browsing here cancels any pending
		// main-model rebuild.
		CoroutineManager.Singleton.stopCoroutine(delayCallId);
		CoroutineManager.Singleton.stopCoroutine(showDelayCallId);
		delayCallId = CoroutineManager.Singleton.delayedCall(0.15f, delegate
		{
			destoryModelObj(ui_modeObj1, ui_Module1);
			return;
		});
		showDelayCallId = CoroutineManager.Singleton.delayedCall(0.35f, delegate
		{
			if(renderTextureHou1 == null)
			{
				renderTextureHou1 = createTexture("testBag1");
				ui_Camera1.targetTexture = renderTextureHou1;
				ui_RawImage1.texture = ui_Camera1.targetTexture;
			}
			displayMod(ui_modeObj1, ui_Module1, yulanBean);
			return;
		});
	}

	public void showNextYulan()
	{
		if(yulanBean != null)
		{
			// Asks for the first bean of the same arms one grade up. An empty result, such as at
			// grade 4, leaves everything unchanged.
			System.Collections.Generic.List<Data.Beans.t_soldierBean> sbeans = BeanFactory.getSoldierBeanByType(yulanBean.arms, yulanBean.grade + 1, 1);
			if(sbeans.Count > 0)
			{
				yulanBean = sbeans[0];
				if(qiehuantexture == null)
				{
					qiehuantexture = null;
					qiehuantexture = RenderTexture.GetTemporary(512, 512, 1, RenderTextureFormat.ARGB32, RenderTextureReadWrite.sRGB);
					qiehuantexture.name = "bingzhongzhanshi01";
				}
				// Plays the shared switch effect over the Yulan model until it completes, the same
				// way tab switching does on the main model.
				ui_YulanQiehuanRawImage.texture = qiehuantexture;
				SingletonEx<CommonCtr>.Singleton.view.addEffect("bingzhongzhanshi01", ui_YulanQiehuanRawImage);
				ui_YulanRawImage.gameObject.SetActive(false);
				ui_YulanQiehuanRawImage.gameObject.SetActive(true);
				SingletonEx<Common_SecCtr>.Singleton.view.showBackground(true);
				SingletonEx<CommonCtr>.Singleton.effectComplete("bingzhongzhanshi01", delegate
				{
					SingletonEx<Common_SecCtr>.Singleton.view.showBackground(false);
					ui_YulanRawImage.gameObject.SetActive(true);
					ui_YulanQiehuanRawImage.gameObject.SetActive(false);
					SingletonEx<CommonCtr>.Singleton.removeEffect("bingzhongzhanshi01");
					return;
				});
				displayYulanData();
			}
		}
	}

	public void showLastYulan()
	{
		if(yulanBean != null)
		{
			// Mirror of showNextYulan one grade down; at grade 1 the lookup is expected to return
			// nothing.
			System.Collections.Generic.List<Data.Beans.t_soldierBean> sbeans = BeanFactory.getSoldierBeanByType(yulanBean.arms, yulanBean.grade - 1, 1);
			if(sbeans.Count > 0)
			{
				yulanBean = sbeans[0];
				if(qiehuantexture == null)
				{
					qiehuantexture = null;
					qiehuantexture = RenderTexture.GetTemporary(512, 512, 1, RenderTextureFormat.ARGB32, RenderTextureReadWrite.sRGB);
					qiehuantexture.name = "bingzhongzhanshi01";
				}
				ui_YulanQiehuanRawImage.texture = qiehuantexture;
				SingletonEx<CommonCtr>.Singleton.view.addEffect("bingzhongzhanshi01", ui_YulanQiehuanRawImage);
				ui_YulanRawImage.gameObject.SetActive(false);
				ui_YulanQiehuanRawImage.gameObject.SetActive(true);
				SingletonEx<Common_SecCtr>.Singleton.view.showBackground(true);
				SingletonEx<CommonCtr>.Singleton.effectComplete("bingzhongzhanshi01", delegate
				{
					SingletonEx<Common_SecCtr>.Singleton.view.showBackground(false);
					ui_YulanRawImage.gameObject.SetActive(true);
					ui_YulanQiehuanRawImage.gameObject.SetActive(false);
					SingletonEx<CommonCtr>.Singleton.removeEffect("bingzhongzhanshi01");
					return;
				});
				displayYulanData();
			}
		}
	}
}
