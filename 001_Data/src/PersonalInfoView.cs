/*
 * Builds the personal information screen from user data held in DataMgr. On load it registers
 * itself with PersonalInfoCtr, sets the labels from language content, starts a repeating fade on
 * the three hint texts, asks for the rank and fills the intro, force and resource sections.
 * Clicking the force panel opens the territory sub-panel straight away, while clicking the
 * resource panel only sends a request; the resource sub-panel opens when the controller passes the
 * response to displayResPanel. A non-null territoryInfoComp or resourceInfoComp marks an open
 * sub-panel, and Back uses that to either close the sub-panel or pop the whole screen. OnDestroy
 * removes the listeners that AddListener added and stops the fade timer.
 */
using System;
using DG.Tweening;
using Message;
using UnityEngine;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using DG.Tweening.Core.Enums;
using UnityEngine.Events;
using UnityEngine.UI;
using Data.Beans;

public class PersonalInfoView : UIView
{
	#region define
	public Transform ui_PersonalInformationView;
	public Button ui_BackButton;
	public Text ui_TitleText;
	public Transform ui_DownLineImage;

	public TerritoryInfoComp territoryInfoComp;
	public ResourceInfoComp resourceInfoComp;

	public Transform ui_MiddleContentPlane;
	public Transform ui_ResInfoView;
	public Transform ui_TerritoryInfoView;

	public Button ui_PersonalIntroduce;
	public Text ui_PlayerNameText;
	public Text ui_PlayerIdText;
	public Text ui_WeiwangText;
	public Text ui_StarText;
	public Text ui_RankText;
	public Text ui_IntroduceTitleText;
	public Text ui_IntroduceText;
	public Text ui_ClickRankText;
	public Button ui_EditIntroButton;

	public Button ui_ForceInfoPanel;
	public Text ui_UnionTitleText;
	public Text ui_UnionNameText;
	public Text ui_UnionZhiweiText;
	public Text ui_ShangjiText;
	public Text ui_ShangjiUnionText;
	public Text ui_FroceInfoText;
	public Text ui_ClickForceText;
	public Text ui_WujiangTitleText;
	public Text ui_WujiangNumText;
	public Text ui_TroopTitleText;
	public Text ui_TroopNumText;
	public Text ui_BingliTitleText;
	public Text ui_BingliNumText;
	public Text ui_LingdiTitleText;
	public Text ui_LingdiNumText;
	public Text ui_FenchengTitleText;
	public Text ui_FenchengNumText;
	public Text ui_YaosaiTitleText;
	public Text ui_YaosaiNumText;

	public Button ui_ResourceInfoPanel;
	public Text   ui_TaxTitleText;
	public Text   ui_ResChanliangText;
	public Text ui_ClickResText;
	public Text ui_GoldText;
	public Text ui_GoldNumText;
	public Text ui_SteelText;
	public Text ui_SteelNum;
	public Text ui_CyrstalText;
	public Text ui_CyrstalNum;
	public Text ui_HText;
	public Text ui_HNum;
	public Text ui_WaterText;
	public Text ui_WaterNum;

	public Image ui_GoldImage;
	public Image ui_SteelImage;
	public Image ui_CyrstalImage;
	public Image ui_HImage;
	public Image ui_WaterImage;

	/// <summary>
	/// Timer handle returned by AddTimer and kept so that OnDestroy can stop the same timer.
	/// </summary>
	private long shanshuoTime;

	#endregion

	public override void OnLoadCompleted()
	{
		base.OnLoadCompleted();

		AutoSetGoProperty(this);
		// Registered before reqPersonalRank below so that the controller's rank handler and
		// refresh calls have a view to update.
		SingletonEx<PersonalInfoCtr>.Singleton.view = this;
		RootObject.SetActive(true);
		// The canvas renders through the main UI camera held by CommonCtr's view.
		ui_PersonalInformationView.gameObject.getComponent<Canvas>().worldCamera = SingletonEx<CommonCtr>.Singleton.view.ui_Camera_MainUI;
		ui_TitleText.text = BeanFactory.getLanguageContent(10265);
		ui_IntroduceTitleText.text = BeanFactory.getLanguageContent(10268);
		ui_ClickRankText.text = BeanFactory.getLanguageContent(10269);
		ui_UnionTitleText.text = BeanFactory.getLanguageContent(10088);
		ui_ShangjiText.text = BeanFactory.getLanguageContent(10270);
		ui_FroceInfoText.text = BeanFactory.getLanguageContent(10271);
		ui_ClickForceText.text = BeanFactory.getLanguageContent(10272);
		ui_WujiangTitleText.text = BeanFactory.getLanguageContent(10116);
		ui_TroopTitleText.text = BeanFactory.getLanguageContent(10241);
		ui_BingliTitleText.text = BeanFactory.getLanguageContent(10012);
		ui_LingdiTitleText.text = BeanFactory.getLanguageContent(10273);
		ui_FenchengTitleText.text = BeanFactory.getLanguageContent(30063);
		ui_YaosaiTitleText.text = BeanFactory.getLanguageContent(30062);
		ui_TaxTitleText.text = BeanFactory.getLanguageContent(10274);
		ui_ResChanliangText.text = BeanFactory.getLanguageContent(10275);
		ui_ClickResText.text = BeanFactory.getLanguageContent(10276);
		ui_GoldText.text = BeanFactory.getLanguageContent(10277);
		ui_SteelText.text = BeanFactory.getLanguageContent(10046);
		ui_CyrstalText.text = BeanFactory.getLanguageContent(10047);
		ui_HText.text = BeanFactory.getLanguageContent(10048);
		ui_WaterText.text = BeanFactory.getLanguageContent(10049);

		SingletonTemplate<Res>.Singleton.SetImageSprite(ui_GoldImage, BeanFactory.getIconNameBeanById(6).pic);

		ZUIFixScreen.init(ui_DownLineImage);

		// Runs once at once so the hint texts start fading on open, then on the timer; each run
		// lasts 4 s (2 s down to 0.2 alpha, 2 s back up).
		shanshuo();
		shanshuoTime = SingletonBase<TimeInfoMgr>.Singleton.AddTimer(4.5f, shanshuo, -1, string.Empty);

		// The rank text is filled later, when the response reaches updateRank through the
		// controller.
		SingletonEx<PersonalInfoCtr>.Singleton.reqPersonalRank();
		displayPersonalIntro();
		displayForceInfo();
		displayResInfo();
		openWithAni();
	}

	public override void AddListener()
	{
		base.AddListener();

		ui_BackButton.onClick.AddListener(Back);
		ui_EditIntroButton.onClick.AddListener(editIntroduce);
		ui_PersonalIntroduce.onClick.AddListener(onClickRank);
		ui_ForceInfoPanel.onClick.AddListener(onClickLand);
		ui_ResourceInfoPanel.onClick.AddListener(onClickRes);
	}

	public override void OnDestroy ()
	{
		base.OnDestroy ();

		// Mirrors AddListener one for one.
		ui_BackButton.onClick.RemoveListener(Back);
		ui_EditIntroButton.onClick.RemoveListener(editIntroduce);
		ui_PersonalIntroduce.onClick.RemoveListener(onClickRank);
		ui_ForceInfoPanel.onClick.RemoveListener(onClickLand);
		ui_ResourceInfoPanel.onClick.RemoveListener(onClickRes);

		// Stops the repeating timer so that shanshuo is not called again for texts that belong to
		// the destroyed view.
		SingletonBase<TimeInfoMgr>.Singleton.StopTimer(shanshuoTime);
	}

	private void shanshuo()
	{
		// The fade back to full opacity is chained in OnComplete, so it starts only after the
		// fade-out finishes.
		ui_ClickResText.DOFade (.2f, 2f).OnComplete (() => ui_ClickResText.DOFade (1, 2f));
		ui_ClickForceText.DOFade (.2f, 2f).OnComplete (() => ui_ClickForceText.DOFade (1, 2f));
		ui_ClickRankText.DOFade (.2f, 2f).OnComplete (() => ui_ClickRankText.DOFade (1, 2f));
	}

	private void openWithAni()
	{
		ToolsEx.showViewWithAni(ui_PersonalInformationView.gameObject, null);
	}

	public override void Back()
	{
		base.Back();

		// A non-null component means a sub-panel is open, so Back closes it and restores the main
		// title instead of leaving the screen.
		if(resourceInfoComp!= null || territoryInfoComp!=null)
		{
			ui_TitleText.text = BeanFactory.getLanguageContent(10265);
			if(resourceInfoComp!=null)
			{
				// Cleared before the fade starts, so a second Back press, even during the 0.5 s
				// fade, finds both components null and pops the view.
				resourceInfoComp = null;
				// Fades the sub-panel out over 0.5 s, then hides it and shows the middle content.
				// That content's alpha was left at 0 by the opening fade, so it must be faded back
				// to 1.
				ui_ResInfoView.gameObject.GetComponent<CanvasGroup>().DOFade(0, 0.5f).OnComplete(()=>
					{
						ui_ResInfoView.gameObject.SetActive(false);
						ui_MiddleContentPlane.gameObject.SetActive(true);
						ui_MiddleContentPlane.gameObject.GetComponent<CanvasGroup>().DOFade(1, 1f);
					});
			}
			if(territoryInfoComp != null)
			{
				territoryInfoComp = null;
				ui_TerritoryInfoView.gameObject.GetComponent<CanvasGroup>().DOFade(0, 0.5f).OnComplete(()=>
					{
						ui_TerritoryInfoView.gameObject.SetActive(false);
						ui_MiddleContentPlane.gameObject.SetActive(true);
						ui_MiddleContentPlane.gameObject.GetComponent<CanvasGroup>().DOFade(1, 1f);
					});
			}
			return;
		}
		else
		{
			// No sub-panel is open, so the whole screen is popped.
			SingletonTemplate<UIMgr>.Singleton.PopView (true, null);
		}
	}

	private void editIntroduce()
	{
		// onSureEdit receives the entered text; the label is not changed here.
		SingletonEx<CommonCtr>.Singleton.showInputText(BeanFactory.getLanguageContent(10373),BeanFactory.getLanguageContent(10290),onSureEdit, 100);
	}

	private void onSureEdit(string personalDes)
	{
		// The label changes only when the controller later calls onModifySuc.
		SingletonEx<ReqCtr>.Singleton.reqPersonalDes (personalDes);
	}

	public void onModifySuc()
	{
		// Shows the description stored in DataMgr, not the typed text, and then hides the input
		// popup.
		ui_IntroduceText.text = SingletonEx<DataMgr>.Singleton.user.personalDes;
		SingletonEx<CommonCtr>.Singleton.hidePopUpView (null);
	}

	private void onClickRank()
	{
		SingletonTemplate<UIMgr>.Singleton.PushView<RankView>(false, LoadingType.invalid, null, true);
	}

	private void onClickLand()
	{
		ui_TitleText.text = BeanFactory.getLanguageContent(10279);
		// A new component is created on each open and started before the fade, so its content is
		// ready when the panel appears.
		territoryInfoComp = new TerritoryInfoComp();
		territoryInfoComp.DoStart (ui_TerritoryInfoView.gameObject);
		// The middle content fades out over 0.5 s; only then is it swapped for the territory view,
		// which fades in over 1 s.
		ui_MiddleContentPlane.gameObject.GetComponent<CanvasGroup>().DOFade(0, 0.5f).OnComplete(()=>
			{
				ui_TerritoryInfoView.gameObject.SetActive(true);
				ui_MiddleContentPlane.gameObject.SetActive(false);
				ui_TerritoryInfoView.gameObject.GetComponent<CanvasGroup>().DOFade(1, 1f);
			});
	}

	private void onClickRes()
	{
		// Opens nothing itself; the resource panel appears in displayResPanel once the bonus
		// response arrives through the controller.
		SingletonEx<ReqCtr>.Singleton.reqResourceBonus(SingletonEx<DataMgr>.Singleton.user.userId);
	}

	public void displayResPanel(ResResourceBonus res)
	{
		ui_TitleText.text = BeanFactory.getLanguageContent(10280);
		resourceInfoComp = new ResourceInfoComp();
		// The server response is handed to the component to fill the panel.
		resourceInfoComp.DoStart(ui_ResInfoView.gameObject, res);
		ui_MiddleContentPlane.gameObject.GetComponent<CanvasGroup>().DOFade(0, 0.5f).OnComplete(()=>
			{
				ui_ResInfoView.gameObject.SetActive(true);
				ui_MiddleContentPlane.gameObject.SetActive(false);
				ui_ResInfoView.gameObject.GetComponent<CanvasGroup>().DOFade(1, 1f);
			});
	}

	private void displayPersonalIntro()
	{
		ui_PlayerNameText.text = SingletonEx<DataMgr>.Singleton.user.userName;
		// Rich-text color tags show only the value in white, e.g. "ID:" followed by 12345 in
		// white.
		ui_PlayerIdText.text = "ID:<color=white>"+SingletonEx<DataMgr>.Singleton.user.userId+"</color> ";
		ui_WeiwangText.text = BeanFactory.getLanguageContent(10053) + ": <color=white>"+SingletonEx<DataMgr>.Singleton.user.forces+"</color> ";
		t_starDesBean starDesBean = BeanFactory.getStarDesBean(SingletonEx<DataMgr>.Singleton.getUserStarId());
		ui_StarText.text = BeanFactory.getLanguageContent(10266) + ": <color=white>"+starDesBean.name+"</color> ";
		// A null or empty description shows the placeholder language text instead.
		if (SingletonEx<DataMgr>.Singleton.user.personalDes.isNullOrEmpty () || SingletonEx<DataMgr>.Singleton.user.personalDes.Equals (string.Empty))
		{
			ui_IntroduceText.text = BeanFactory.getLanguageContent(10291);
		}
		else
		{
			ui_IntroduceText.text = SingletonEx<DataMgr>.Singleton.user.personalDes;
		}
	}

	private void displayForceInfo()
	{
		//军团部分
		if(SingletonEx<DataMgr>.Singleton.user.myUnion.unionId <= 0)
		{
			// A unionId of zero or less is treated as no union; the job line is then blanked.
			ui_UnionNameText.text = BeanFactory.getLanguageContent(10278);
			ui_UnionZhiweiText.text = string.Empty;
		}
		else
		{
			ui_UnionNameText.text = SingletonEx<DataMgr>.Singleton.user.myUnion.unionName;
			ui_UnionZhiweiText.text = ToolsEx.getUnionJobStr(SingletonEx<DataMgr>.Singleton.user.myUnion.unionJobType);
		}

		//上级部分
		if(SingletonEx<DataMgr>.Singleton.user.occupyUnion.unionId <= 0)
		{
			// With no occupying union both labels are hidden, and the placeholder text is set on
			// the hidden label.
			ui_ShangjiText.gameObject.SetActive(false);
			ui_ShangjiUnionText.gameObject.SetActive(false);
			ui_ShangjiUnionText.text = BeanFactory.getLanguageContent(30079);
		}
		else
		{
			ui_ShangjiText.gameObject.SetActive(true);
			ui_ShangjiUnionText.gameObject.SetActive(true);
			ui_ShangjiUnionText.text = SingletonEx<DataMgr>.Singleton.user.occupyUnion.unionName;
		}

		//武将数
		ui_WujiangNumText.text = "<color=white>" +	SingletonEx<DataMgr>.Singleton.getAllHerosWithSquad().Count+"</color>/"+BeanFactory.getAnythingBean(110).value;

		//领地数
		ui_LingdiNumText.text = "<color=white>"+	SingletonEx<DataMgr>.Singleton.user.land.value+"</color>/"+SingletonEx<DataMgr>.Singleton.user.land.limit;

		//分城,要塞
		int fenchenNum = 0;
		int yaosaiNum = 0;
		// cityDic holds nested collections of cities. Each city's element type is mapped through
		// RegionMapManager: FenJiDi adds to fenchenNum, and BingZhan or ShaoSuo adds to yaosaiNum.
		foreach (var item in SingletonEx<DataMgr>.Singleton.cityDic.Values) 
		{
			foreach (var cityItem in item.Values) 
			{
				if (RegionMapManager.Singleton.GetMapElementTypeById(cityItem.elementType) == TileTypeEnum.FenJiDi) 
				{
					fenchenNum ++;
				}
				if (RegionMapManager.Singleton.GetMapElementTypeById(cityItem.elementType) == TileTypeEnum.BingZhan || RegionMapManager.Singleton.GetMapElementTypeById(cityItem.elementType) == TileTypeEnum.ShaoSuo) 
				{
					yaosaiNum ++;
				}
			}
		}

		//兵团数 上限  领主兵力
		int bingtuanLimit = 0;
		int bingtuanNum = 0;
		int bingliNum = 0;
		// For each cityDic key a CityTroopGroup is built. Each city troop adds its city buff's
		// troopsCount to the limit when a buff exists, counts the troops that have showHeroData,
		// and adds its bingli.
		foreach (var key in SingletonEx<DataMgr>.Singleton.cityDic.Keys) 
		{
			CityTroopGroup troopGroup = new CityTroopGroup(key); 
			for (int j = 0; j < troopGroup.cityTroop.Count; j++) 
			{
				CityTroopItem city_troop = troopGroup.cityTroop [j];
				if(SingletonEx<DataMgr>.Singleton.getCityBuff(city_troop.city.uId) !=null)
				{
					bingtuanLimit += SingletonEx<DataMgr>.Singleton.getCityBuff (city_troop.city.uId).troopsCount;
				}
				for (int i = 0; i < city_troop.troops.Count; i++) 
				{
					TroopItem troop = city_troop.troops [i];
					// Troops without showHeroData do not count toward the troop number.
					if (troop.showHeroData != null) 
					{
						bingtuanNum ++;
					}			
				}
				bingliNum += ToolsEx.getCurCityBingli (city_troop);
			}
		}
		// E.g. 3 counted troops and buff limits summing to 5 give "3" in white followed by "/5".
		ui_TroopNumText.text = "<color=white>"+bingtuanNum+"</color>/"+bingtuanLimit;
		ui_BingliNumText.text = "<color=white>"+bingliNum+"</color>";

		// A limit of zero or less shows "--" instead of a count; the fortress line below does the
		// same.
		if(ToolsEx.getFenchengLimit() > 0)
		{
			ui_FenchengNumText.text = "<color=white>"+fenchenNum+"</color>/"+ToolsEx.getFenchengLimit();
		}
		else
		{
			ui_FenchengNumText.text = "--";
		}
		if(ToolsEx.getYaosaiLimit() > 0)
		{
			ui_YaosaiNumText.text = "<color=white>"+yaosaiNum+"</color>/"+ToolsEx.getYaosaiLimit();
		}
		else
		{
			ui_YaosaiNumText.text = "--";
		}
	}

	private void displayResInfo()
	{
		TaxViewInfo taxInfo = SingletonEx<DataMgr>.Singleton.taxViewInfo;
		// The gold figure is the city tax count plus the NPC tax count, e.g. 4 + 2 shows "6".
		int goldNum = taxInfo.curTaxCityNum + taxInfo.curTaxNPCNum;
		ui_GoldNumText.text = goldNum.ToString();
        ui_SteelNum.text = SingletonEx<DataMgr>.Singleton.user.steelRise.ToString();
        ui_CyrstalNum.text = SingletonEx<DataMgr>.Singleton.user.crystalRise.ToString();
        ui_HNum.text = SingletonEx<DataMgr>.Singleton.user.HRise.ToString();
        ui_WaterNum.text = SingletonEx<DataMgr>.Singleton.user.waterRise.ToString();

		// The gold icon was already set in OnLoadCompleted; the other four resource icons are set
		// here.
		SingletonTemplate<Res>.Singleton.SetImageSprite(ui_SteelImage, BeanFactory.getIconNameBeanById(1).pic);
		SingletonTemplate<Res>.Singleton.SetImageSprite(ui_WaterImage, BeanFactory.getIconNameBeanById(4).pic);
		SingletonTemplate<Res>.Singleton.SetImageSprite(ui_CyrstalImage, BeanFactory.getIconNameBeanById(2).pic);
		SingletonTemplate<Res>.Singleton.SetImageSprite(ui_HImage, BeanFactory.getIconNameBeanById(3).pic);
	}

	public void updateRank(int selfRank)
	{
		// Ranks above the configured threshold show "--". E.g. with a threshold of 100, rank 150
		// shows "--" and rank 100 shows "100".
		if (selfRank > BeanFactory.getAnythingBean(123).value) {
			ui_RankText.text = BeanFactory.getLanguageContent(10267) + ": <color=white>--</color> ";
		} else {
			ui_RankText.text = BeanFactory.getLanguageContent(10267) + ": <color=white>"+ selfRank +"</color> ";
		}
	}

	public void refreshLingdiPanel()
	{
		// Called through the controller's refreshTerritory; it relies on territoryInfoComp having
		// been created by onClickLand.
		territoryInfoComp.refreshView();
	}

}
