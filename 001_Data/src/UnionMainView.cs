/*
 * Drives the alliance main screen: union details, member and management entry points, a donation
 * pop-up, a dated log list, a notice editor and a relation setter. OnLoadCompleted registers the
 * view with UnionMainCtr, wires every button and slider, and hides the panels. They stay hidden
 * until diaplayAllData runs. diaplayAllData reads the controller model's unionDetailInfo and calls
 * updateTempData, which caches the detail record, the current and previous level configs and
 * whether the union is the player's own. All display and relation methods then read that shared
 * cache. Donation, notice and relation changes go out as requests through UnionMainCtr.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UnionMainView : UIView {
	public Transform ui_UnionMainView;
	public Transform ui_DownLineImage;
	public Text ui_TitleText;
	public Button ui_BackButton;
	public Button ui_helpBtn;
	public Transform ui_MidPanel;
	public Button ui_ContributePanel;
	public Transform ui_MianInfoPanel;
	public Text ui_UnionnameTitle;
	public Text ui_LeaderNameTitle;
	public Text ui_NumTitle;
	public Text ui_ShengwangTitle;
	public Text ui_UnionLvTitle;
	public Text ui_StarTitle;
	public Text ui_UnionNameTxt;
	public Text ui_LeaderNameTxt;
	public Text ui_NumTxt;
	public Text ui_ShengwangTxt;
	public Text ui_UnionLvTxt;
	public Text ui_StarNameTxt;
	public Image ui_PercentImage;
	public Text ui_contributeTxt;
	public Text ui_contributeTitle;
	public Button ui_contributeBtn;
	public Transform ui_ButtonPanel;
	public Image ui_UnionMgrTipIcon;
	public Button ui_UnionMgrBtn;
	public Button ui_UnionMemberBtn;
	public Button ui_UnionWaiJiaoBtn;
	public Button ui_UnionReportBtn;
	public Button ui_UnionLogBtn;
	public Button ui_UnionMarkBtn;
	public Button ui_UnionShengWangBtn;
	public Text ui_UnionMgrBtnTxt;
	public Text ui_UnionMemberBtnTxt;
	public Text ui_UnionWaiJiaoBtnTxt;
	public Text ui_UnionReportBtnTxt;
	public Text ui_UnionLogBtnTxt;
	public Text ui_UnionMarkBtnTxt;
	public Text ui_UnionShengwangBtnTxt;
	public Transform ui_WaijiaoPanel;
	public Button ui_SetWaijiaoBtn;
	public Text ui_SetWaijiaoBtnTxt;
	public Text ui_WiajiaoTxt;
	public Text ui_NoticeTitle;
	public Text ui_NoticeContenTxt;
	public Text ui_PropertTitle;
	public Text ui_PropertTitle11;
	public Text ui_PropertTitle12;
	public Image ui_ResIcon11;
	public Image ui_ResIcon12;
	public Image ui_ResIcon13;
	public Image ui_ResIcon14;
	public Image ui_ResIcon21;
	public Image ui_ResIcon22;
	public Image ui_ResIcon23;
	public Image ui_ResIcon24;
	public Text ui_resAddTxt11;
	public Text ui_resAddTxt12;
	public Text ui_resAddTxt13;
	public Text ui_resAddTxt14;
	public Text ui_resAddTxt21;
	public Text ui_resAddTxt22;
	public Text ui_resAddTxt23;
	public Text ui_resAddTxt24;
	public Text ui_LogTitle;
	public Text ui_LogContentTxt;
	public Button ui_NoticeModifyBtn;
	public Button ui_ContributeCloseBtn;
	public Image ui_ContentBg;
	public Text ui_ContributeTitleTxt;
	public Image ui_ImagePercent1;
	public Image ui_ImagePercent;
	public Text ui_ContributeValue;
	public Text ui_CUnionLevTitle;
	public Text ui_CUnionContriTitle;
	public Text ui_CunionLevTxt;
	public Text ui_CunionContuibuteTxt;
	public Slider ui_Slider1;
	public Image ui_ResIcon1;
	public Text ui_ResName1;
	public Text ui_ResValue1;
	public Text ui_ResMax1;
	public Slider ui_Slider2;
	public Image ui_ResIcon2;
	public Text ui_ResName2;
	public Text ui_ResValue2;
	public Text ui_ResMax2;
	public Slider ui_Slider3;
	public Image ui_ResIcon3;
	public Text ui_ResName3;
	public Text ui_ResValue3;
	public Text ui_ResMax3;
	public Slider ui_Slider4;
	public Image ui_ResIcon4;
	public Text ui_ResName4;
	public Text ui_ResValue4;
	public Text ui_ResMax4;
	public Text ui_TipText;
	public Button ui_btn1;
	public Text ui_Btn1Txt;
	public Transform ui_LogPanel;
	public Text ui_LogTitleTxt;
	public Text ui_NOLogTipTxt;
	public Transform ui_LogListView;
	public Transform ui_ListPanel;
	public Transform ui_ListPanelContent;
	public Transform ui_LogContentCell;
	public Transform ui_LogDayCell;
	public Transform ui_TempModNoticePanel;
	public Text ui_NoticeTitleTxt;
	public InputField ui_NoticeModifyContent;
	public Button ui_ModifyBtn;
	public Transform ui_SetRelationPanel;
	public Text ui_RelationTitleTxt;
	public Button ui_GoodBtn;
	public Text ui_GoodBtnTxt;
	public Button ui_BadBtn;
	public Text ui_BadBtnTxt;

	/// <summary>
	/// Cache filled by updateTempData: the previous and current level configs frame the experience
	/// bar, data is the detail record being shown, and isMyUnion switches between the own-union and
	/// foreign-union layouts. Methods that read these fields assume updateTempData has already
	/// succeeded.
	/// </summary>
	Data.Beans.t_unionBean LastUnionBean;
	Data.Beans.t_unionBean unionBean;
	Message.UnionDetailInfo data;
	bool isMyUnion;
	public override void OnLoadCompleted() {
		base.OnLoadCompleted();
		AutoSetGoProperty (this);
		// Registering the view lets the controller call back into diaplayAllData and the log
		// display methods when its data arrives.
		SingletonEx<UnionMainCtr>.Singleton.view = this;
		RootObject.SetActive(true);
		// Points the canvas at the shared main UI camera so this view renders with the rest of the
		// interface.
		ui_UnionMainView.gameObject.getComponent<Canvas>().worldCamera = SingletonEx<CommonCtr>.Singleton.view.ui_Camera_MainUI;
		ZUIFixScreen.init(this.ui_DownLineImage);
        ui_TitleText.text = BeanFactory.getLanguageContent(10088);
		ui_BackButton.onClick.AddListener(Back);
        ui_helpBtn.onClick.AddListener(OnHelp);
        ui_UnionnameTitle.text = BeanFactory.getLanguageContent(20033);
		ui_LeaderNameTitle.text = BeanFactory.getLanguageContent(20122);
		ui_NumTitle.text = BeanFactory.getLanguageContent(20123);
		ui_ShengwangTitle.text = BeanFactory.getLanguageContent(20124);
		ui_UnionLvTitle.text = BeanFactory.getLanguageContent(20125);
		ui_StarTitle.text = BeanFactory.getLanguageContent(19801139)+":";
		ui_contributeTitle.text = BeanFactory.getLanguageContent(20126);
		ui_UnionNameTxt.text = SingletonEx<DataMgr>.Singleton.user.myUnion.unionName;
		ui_contributeBtn.onClick.AddListener(showContributePanel);
		ui_UnionMgrBtnTxt.text = BeanFactory.getLanguageContent(20077);
		ui_UnionMemberBtnTxt.text = BeanFactory.getLanguageContent(20103);
		ui_UnionWaiJiaoBtnTxt.text = BeanFactory.getLanguageContent(20118);
		ui_UnionReportBtnTxt.text = BeanFactory.getLanguageContent(20127);
		ui_UnionLogBtnTxt.text = BeanFactory.getLanguageContent(20294);
		ui_UnionMarkBtnTxt.text = BeanFactory.getLanguageContent(20088);
		ui_UnionShengwangBtnTxt.text = BeanFactory.getLanguageContent(20293);
		ui_UnionMgrBtn.onClick.AddListener (onUnionMgrClick);
		ui_UnionMemberBtn.onClick.AddListener (onUnionMemberClick);
		ui_UnionWaiJiaoBtn.onClick.AddListener (onUnionWaijiaoClick);
		ui_UnionReportBtn.onClick.AddListener (onReportClick);
		ui_UnionLogBtn.onClick.AddListener (onLogClick);
		ui_UnionMarkBtn.onClick.AddListener (onMarkClick);
		ui_UnionShengWangBtn.onClick.AddListener (onShengwangTxtClick);

		ui_SetWaijiaoBtn.onClick.AddListener (onWaijiaoClick);
		ui_SetWaijiaoBtnTxt.text = BeanFactory.getLanguageContent(20129);
		ui_NoticeTitle.text = BeanFactory.getLanguageContent(20130);
		ui_PropertTitle.text = BeanFactory.getLanguageContent(20131);
		ui_PropertTitle11.text = BeanFactory.getLanguageContent(20132);
		ui_PropertTitle12.text = BeanFactory.getLanguageContent(20133);
		Res.Singleton.SetImageSprite (ui_ResIcon11, BeanFactory.getIconNameBeanById(1).pic);
		Res.Singleton.SetImageSprite (ui_ResIcon12, BeanFactory.getIconNameBeanById(2).pic);
		Res.Singleton.SetImageSprite (ui_ResIcon13, BeanFactory.getIconNameBeanById(3).pic);
		Res.Singleton.SetImageSprite (ui_ResIcon14, BeanFactory.getIconNameBeanById(4).pic);
		Res.Singleton.SetImageSprite (ui_ResIcon21, BeanFactory.getIconNameBeanById(1).pic);
		Res.Singleton.SetImageSprite (ui_ResIcon22, BeanFactory.getIconNameBeanById(2).pic);
		Res.Singleton.SetImageSprite (ui_ResIcon23, BeanFactory.getIconNameBeanById(3).pic);
		Res.Singleton.SetImageSprite (ui_ResIcon24, BeanFactory.getIconNameBeanById(4).pic);
		ui_LogTitle.text = BeanFactory.getLanguageContent(20128);
		ui_LogContentTxt.text = BeanFactory.getLanguageContent(10383);
		ui_ContributeTitleTxt.text = BeanFactory.getLanguageContent(20126);
		ui_CUnionLevTitle.text = BeanFactory.getLanguageContent(10384);
		ui_CUnionContriTitle.text = BeanFactory.getLanguageContent(10385);
		ui_Btn1Txt.text = BeanFactory.getLanguageContent(10386);
		// The tip shows the same configured force threshold that showContributePanel and
		// onContributeClick check against.
		ui_TipText.text = string.Format( BeanFactory.getLanguageContent(20150),BeanFactory.getAnythingBean(74).value);
		// The contribute panel root is itself a button, so a click on its backdrop closes it just
		// as the close button does.
		ui_ContributePanel.onClick.AddListener(hideContributePanel);
		ui_ContributeCloseBtn.onClick.AddListener(hideContributePanel);
		ui_btn1.onClick.AddListener(onContributeClick);
		Res.Singleton.SetImageSprite(ui_ResIcon1,BeanFactory.getIconNameBeanById(1).pic);
		ui_ResName1.text = BeanFactory.getLanguageContent(10046
			);
		Res.Singleton.SetImageSprite(ui_ResIcon2,BeanFactory.getIconNameBeanById(2).pic);
		ui_ResName2.text = BeanFactory.getLanguageContent(10047
			);
		Res.Singleton.SetImageSprite(ui_ResIcon3,BeanFactory.getIconNameBeanById(3).pic);
		ui_ResName3.text = BeanFactory.getLanguageContent(10048
			);
		Res.Singleton.SetImageSprite(ui_ResIcon4,BeanFactory.getIconNameBeanById(4).pic);
		ui_ResName4.text = BeanFactory.getLanguageContent(10049);
		// All four sliders share one handler, which ignores the passed value and recomputes every
		// slider together.
		ui_Slider1.onValueChanged.AddListener(onSilderValueChanged);
		ui_Slider2.onValueChanged.AddListener(onSilderValueChanged);
		ui_Slider3.onValueChanged.AddListener(onSilderValueChanged);
		ui_Slider4.onValueChanged.AddListener(onSilderValueChanged);
		ui_LogTitleTxt.text = BeanFactory.getLanguageContent(20128);
		// The log panel root carries a Button, so clicking outside the list closes it with the
		// hide animation.
		ui_LogPanel.gameObject.getComponent<Button>().onClick.AddListener(hideLogPanel);
        ui_NOLogTipTxt.gameObject.SetActive(true);
		ui_LogListView.gameObject.SetActive(false);
		ui_NoticeTitleTxt.text = BeanFactory.getLanguageContent(20130);
		ui_ModifyBtn.transform.Find("Text").GetComponent<Text>().text = BeanFactory.getLanguageContent(19801163);
		ui_NoticeModifyBtn.onClick.AddListener(showModifyPanel);
		ui_ModifyBtn.onClick.AddListener(onModifyNoticeClick);
		ui_TempModNoticePanel.gameObject.getComponent<Button>().onClick.AddListener(hideModifyPanel);
		ui_NoticeModifyContent.placeholder.GetComponent<Text>().text = BeanFactory.getLanguageContent(20307);
        // The input helper is a local that is only configured here; the length limit it applies
        // comes from anything bean 188.
        InputfieldComp input = new InputfieldComp();
        input.DoStart(ui_NoticeModifyContent.gameObject, null, false);
        input.limitLength = BeanFactory.getAnythingBean(188).value;
        ui_SetRelationPanel.gameObject.GetComponent<Button>().onClick.AddListener(hideSetRelationPanel);

		ui_RelationTitleTxt.text = BeanFactory.getLanguageContent(20134);
		ui_GoodBtn.onClick.AddListener(onGoodBtnClick);
		ui_BadBtn.onClick.AddListener(onBadBtnClick);

        // Each sub-panel starts hidden, so nothing shows stale data before diaplayAllData fills
        // it.
        ui_MidPanel.gameObject.SetActive (false);
		ui_ContributePanel.gameObject.SetActive (false);
		ui_LogPanel.gameObject.SetActive (false);
		ui_TempModNoticePanel.gameObject.SetActive (false);
		ui_SetRelationPanel.gameObject.SetActive (false);
		openWithAni ();

	}

	public override void AddListener ()
	{
		base.AddListener ();
		GlobalED.addListener (EventId.onUserApplyUniomNotice, onUnionMgrTipChange);
	}

	public override void OnDestroy ()
	{
		base.OnDestroy ();
		GlobalED.removeListener (EventId.onUserApplyUniomNotice, onUnionMgrTipChange);
	}

	// 刷新数据
	public bool updateTempData(){
		// Loads the level configs for the current level and the one below it, which bound the
		// experience bar. At level 1 this needs a config for level 0 to exist. If either is
		// missing it logs and returns false, but isMyUnion is still refreshed.
		bool res = true;
		data = SingletonEx<UnionMainCtr>.Singleton.Model.unionDetailInfo;
		LastUnionBean = BeanFactory.getUnionBean (data.level - 1 );
		unionBean = BeanFactory.getUnionBean (data.level);
		if(unionBean==null ||LastUnionBean==null ){
			Debug.LogError ("找不到联盟配置 "+data.level);
			res = false;
		}
		// Compares the shown union's id with the player's own union id; every own-versus-foreign
		// branch in the view depends on this flag.
		isMyUnion = SingletonEx<DataMgr>.Singleton.user.myUnion.unionId == data.unionId ;
		return res;
	}

	void openWithAni(){
		ToolsEx.showViewWithAni (ui_UnionMainView.gameObject, null );
	}


	public override void Back ()
	{
		// The base Back runs first. Then the first open sub-panel, checked in the order
		// contribute, log, notice editor, relation, is closed and the method returns. Only when
		// none is open is the model reset and the view popped, with the controller's close
		// callback run after the pop completes.
		base.Back ();
		if (ui_ContributePanel.gameObject.activeSelf) {
			hideContributePanel ();
			return;
		} else if (ui_LogPanel.gameObject.activeSelf) {
			hideLogPanel ();
			return;
		} else if (ui_TempModNoticePanel.gameObject.activeSelf) {
			hideModifyPanel ();
			return;
		} else if (ui_SetRelationPanel.gameObject.activeSelf) {
			hideSetRelationPanel ();
			return;
		}
		SingletonEx<UnionMainCtr>.Singleton.Model = new UnionMainModel ();
		SingletonTemplate<UIMgr>.Singleton.PopView (true, () => {
			SingletonEx<UnionMainCtr>.Singleton.executeCloseCb ();
		});
	}

    private void OnHelp()
    {
        SingletonEx<CommonCtr>.Singleton.showTextTipWithNOBtn(19815009,19815029);
    }

	/// <summary>
	/// Entry point for a full refresh. With no detail info it only hides the middle and contribute
	/// panels. If the level configs cannot be found it returns without changing anything.
	/// </summary>
	public void  diaplayAllData(){
		if (SingletonEx<UnionMainCtr>.Singleton.Model.unionDetailInfo != null) {
			if(!updateTempData ()){
				return;
			}
			ui_MidPanel.gameObject.SetActive(true);
			displayMidPanel();
			displayContributePanel();
			displaySetRelationPanelData ();
		}else{
			ui_MidPanel.gameObject.SetActive(false);
			ui_ContributePanel.gameObject.SetActive(false);
		}
	}

	// 显示上面两个盒子里面的数据
	public void displayMidPanel(){

		// A foreign union gets the relation panel instead of the action buttons, and the relation
		// button shows only with the waijiao right. For the player's own union, the contribute and
		// notice edit buttons each depend on their own right.
		if (!isMyUnion) {
			ui_ButtonPanel.gameObject.SetActive(false);
			ui_contributeBtn.gameObject.SetActive (false);
			ui_NoticeModifyBtn.gameObject.SetActive (false);
			ui_WaijiaoPanel.gameObject.SetActive(true);
			ui_SetWaijiaoBtn.gameObject.SetActive(ToolsEx.hasUnionRight(ToolsEx.UnionRightType.waijiao));

		} else {
			ui_ButtonPanel.gameObject.SetActive(true);
			ui_WaijiaoPanel.gameObject.SetActive(false);
			ui_contributeBtn.gameObject.SetActive(ToolsEx.hasUnionRight(ToolsEx.UnionRightType.contribute));
			ui_NoticeModifyBtn.gameObject.SetActive(ToolsEx.hasUnionRight(ToolsEx.UnionRightType.notice));
			onUnionMgrTipChange ();
		}

		ui_UnionNameTxt.text = data.unionName;
		ui_LeaderNameTxt.text = data.leaderName;
		// Shows members as current over limit, for example 18/30.
		ui_NumTxt.text = data.member.value+"/"+ data.member.limit;
		ui_ShengwangTxt.text = data.shengwang+"";
		ui_UnionLvTxt.text = "Lv."+data.level;
		Data.Beans.t_starDesBean starBean = BeanFactory.getStarDesBean (data.starId);
		// An unknown star id leaves the star name empty instead of failing.
		ui_StarNameTxt.text = starBean ==null ?string.Empty: starBean.name;
		// Experience is shown relative to the current level's span. With data.exp 1500, previous
		// config exp 1000 and current config exp 2000, this shows 500/1000 and the bar below is
		// scaled to 0.5. The clamp keeps the bar within 0 to 1.
		ui_contributeTxt.text = (data.exp-LastUnionBean.exp) +"/"+ (unionBean.exp - LastUnionBean.exp);
		// 显示进度条
		ui_PercentImage.transform.setScaleX(Mathf.Clamp((data.exp -LastUnionBean.exp)/(float)(unionBean.exp-LastUnionBean.exp),0,1f));

		// 显示公告
		ui_NoticeContenTxt.text = !string.IsNullOrEmpty(data.notice)?data.notice: BeanFactory.getLanguageContent(20135);

		// 显示加成
		// 显示资源加成
		ui_resAddTxt11.text = (data.steelAdd/10000f).ToString("0.00%");
		ui_resAddTxt12.text = (data.crystalAdd/10000f).ToString("0.00%");
		ui_resAddTxt13.text = (data.h2Add/10000f).ToString("0.00%");
		ui_resAddTxt14.text = (data.waterAdd/10000f).ToString("0.00%");
		ui_resAddTxt21.text = data.steelCityAdd+"";
		ui_resAddTxt22.text = data.crystalCityAdd+"";
		ui_resAddTxt23.text = data.h2CityAdd+"";
		ui_resAddTxt24.text = data.waterCityAdd+"";
		// 只有当显示的是自己联盟的加成，并且联盟获得了佣兵护主权，所有资源加成才会为零
		if (isMyUnion && data.isOccupied) {  
			// The red colour and the extra title text are set only in this branch; nothing in this
			// view sets them back.
			ui_resAddTxt11.color = Color.red;
			ui_resAddTxt12.color = Color.red;
			ui_resAddTxt13.color = Color.red;
			ui_resAddTxt14.color = Color.red;

			ui_resAddTxt21.color = Color.red;
			ui_resAddTxt22.color = Color.red;
			ui_resAddTxt23.color = Color.red;
			ui_resAddTxt24.color = Color.red;
			ui_PropertTitle.text = ui_PropertTitle.text = BeanFactory.getLanguageContent(20131)+ BeanFactory.getLanguageContent(19806002);
		}

		// Uses the relation stored for this union id, which for a foreign union is the player
		// union's stance toward it.
		ui_WiajiaoTxt.text = ToolsEx.getRelationStr(SingletonEx<DataMgr>.Singleton.getUnionRelation (data.unionId));

		if (!isMyUnion) {
			// For a foreign union the main log box gets this fixed text instead of log entries.
			ui_LogContentTxt.text = BeanFactory.getLanguageContent(20136);
		}
	}

	// 显示贡献盒子里面的数据
	public void displayContributePanel(){
		// Only the player's own union can receive donations, so the panel is forced shut for any
		// other union.
		if (!isMyUnion) {
			ui_ContributePanel.gameObject.SetActive(false);
			return;
		}
		ui_CunionLevTxt.text = "Lv."+data.level;
		ui_ContributeValue.text = (data.exp-LastUnionBean.exp) +"/"+(unionBean.exp - LastUnionBean.exp);
		// Uses the same clamped ratio as the main panel bar; refreshSilderData then draws the
		// second bar that previews the donation.
		float t =  Mathf.Clamp((data.exp -LastUnionBean.exp)/(float)(unionBean.exp-LastUnionBean.exp),0,1f);
		ui_ImagePercent.transform.setScaleX(t);

		refreshSilderData ();
	}



	// 6.显示和关闭弹出框声望
	public void onShengwangTxtClick(){

		// Like the other navigation handlers, this pushes a new view and hides the region map once
		// that view has been pushed.
		SingletonTemplate<UIMgr>.Singleton.PushView<UnionPowerView>(true, LoadingType.invalid,  (View view)=>{
			SingletonEx<RegionMapviewCtr>.Singleton.isHideMap(true);
		});
		
	}

	public void onWaijiaoClick(){
			showSetRelationPanel();
	}

	public void onUnionMgrClick(){

		SingletonTemplate<UIMgr>.Singleton.PushView<UnionManagerView>(true, LoadingType.invalid,  (View view)=>{
			SingletonEx<RegionMapviewCtr>.Singleton.isHideMap(true);
		});
	}

	public void onUnionMemberClick(){
		// Requests the member list before pushing the view, so the view can fill in when the reply
		// arrives.
		SingletonEx<UnionMembersCtr>.Singleton.reqUnionMemberList();
		SingletonTemplate<UIMgr>.Singleton.PushView<UnionMembersView>(true, LoadingType.invalid,  (View view)=>{
			SingletonEx<RegionMapviewCtr>.Singleton.isHideMap(true);
		});
	}

	public void onUnionWaijiaoClick(){

		// Requests the relationship list, with 0 as the argument, before opening the diplomacy
		// view.
		SingletonEx<UnionWaijiaoCtr>.Singleton.reqRelationshipList(0);
		SingletonTemplate<UIMgr>.Singleton.PushView<UnionWaijiaoView>(true, LoadingType.invalid,  (View view)=>{
			SingletonEx<RegionMapviewCtr>.Singleton.isHideMap(true);
		});
	}

	// 7.战争报告
	public  void onReportClick(){
		// 不打开其他联盟的报告
		if (isMyUnion) {
			// Marks the report view as union-wide before it opens.
			SingletonEx<BattleReportCtr>.Singleton.Model.isPresonReport = false;
			SingletonTemplate<UIMgr>.Singleton.PushView<BattleReportView>(true, LoadingType.invalid,  (View view)=>{
				SingletonEx<RegionMapviewCtr>.Singleton.isHideMap(true);
			});
		}
	}

	public void onLogClick(){
		showLogPanel ();
	}

	public void onMarkClick(){
		// Unlike the other pushes, this passes false for the first argument, passes no callback
		// and adds a trailing true, so the region map is not hidden here.
		SingletonTemplate<UIMgr>.Singleton.PushView<UnionMarkView>(false, LoadingType.invalid, null,true);
	}

	/// <summary>
	/// The default parameter lets this serve both as the global event handler and as a direct call
	/// from displayMidPanel. The badge shows only when the player holds the member-apply right and
	/// has at least one pending application. For a foreign union the badge is left as it is.
	/// </summary>
	void onUnionMgrTipChange(BaseEvent evt=null){
		if (isMyUnion) {
			ui_UnionMgrTipIcon.gameObject.SetActive(ToolsEx.hasUnionRight(ToolsEx.UnionRightType.memberApply) && SingletonEx<DataMgr>.Singleton.getUserInfoApplyUnionList().Count >0);
		}
	}

	// 弹出框 一键升级

	public void hideContributePanel(){
		// The panel is deactivated only after the hide animation finishes, in popUpViewClose.
		ToolsEx.hideViewWithAni (ui_ContributePanel.gameObject, () => {
			popUpViewClose();
		});
	}

	void popUpViewClose(){
		ui_ContributePanel.gameObject.SetActive (false);
	}

	public void showContributePanel(){
		// The donate button appears only when the player's forces reach the configured threshold;
		// otherwise the tip text is shown in its place.
		ToolsEx.showViewWithAni (ui_ContributePanel.gameObject);
		ui_ContributePanel.gameObject.SetActive(true);
		bool hasRight = SingletonEx<DataMgr>.Singleton.user.forces >= BeanFactory.getAnythingBean(74).value;
		ui_btn1.gameObject.SetActive(hasRight);
		ui_TipText.gameObject.SetActive (!hasRight);

	}

	public void onSilderValueChanged(float val){
		refreshSilderData ();
	}

	/// <summary>
	/// Each slider's maximum is the player's current stock, but a donation is capped at a third of
	/// it. When a slider is over its cap, only that one slider is pulled back and the method
	/// returns. Setting Slider.value raises onValueChanged, which calls this method again to finish
	/// the update. Example: with 900 steel and the slider at 400, the value is set to 300 and the
	/// next pass shows 300.
	/// </summary>
	public void refreshSilderData(){
		int res1 = (int)ui_Slider1.value;
		int res2 = (int)ui_Slider2.value;
		int res3 = (int)ui_Slider3.value;
		int res4 = (int)ui_Slider4.value;

		int res1Max = SingletonEx<DataMgr>.Singleton.user.steel;
		int res2Max = SingletonEx<DataMgr>.Singleton.user.crystal;
		int res3Max = SingletonEx<DataMgr>.Singleton.user.H;
		int res4Max = SingletonEx<DataMgr>.Singleton.user.water;

		ui_ResMax1.text = res1Max+"";
		ui_ResMax2.text = res2Max+"";
		ui_ResMax3.text = res3Max+"";
		ui_ResMax4.text = res4Max+"";

		ui_Slider1.maxValue = res1Max;
		ui_Slider2.maxValue = res2Max;
		ui_Slider3.maxValue = res3Max;
		ui_Slider4.maxValue = res4Max;
		// Only the first slider over its cap is corrected on each pass; any other slider is
		// handled by the re-entry that the value change causes.
		if (res1 > res1Max/3) {
			ui_Slider1.value = res1Max/3;
			return;
		} else if (res2 > res2Max/3) {
			ui_Slider2.value = res2Max/3;
			return;
		} else if (res3 > res3Max/3) {
			ui_Slider3.value = res3Max/3;
			return;
		} else if (res4 > res4Max/3) {
			ui_Slider4.value = res4Max/3;
			return;
		}
		ui_ResValue1.text = res1+"";
		ui_ResValue2.text = res2+"";
		ui_ResValue3.text = res3+"";
		ui_ResValue4.text = res4+"";

		// Contribution is the sum of all four amounts divided by 100 with integer division, so 350
		// total resources give 3 and anything under 100 gives 0.
		ui_CunionContuibuteTxt.text = ((res1+res2+res3+res4)/100).ToString();
		// 显示进度条
		float percentValue = Mathf.Clamp((data.exp -LastUnionBean.exp  + (res1+res2+res3+res4)/100) / (float)(unionBean.exp - LastUnionBean.exp), 0, 1f);
		ui_ImagePercent1 .transform.setScaleX(percentValue);
	}

	public void onContributeClick(){
		// The force threshold is checked again here, even though showContributePanel already hides
		// the button when it is not met.
		if (SingletonEx<DataMgr>.Singleton.user.forces < BeanFactory.getAnythingBean (74).value) {
			SingletonEx<CommonCtr>.Singleton.view.AddNotify (
				string.Format (BeanFactory.getLanguageContent (20150), BeanFactory.getAnythingBean (74).value));
			return;
		}
		int res1 = (int)ui_Slider1.value;
		int res2 = (int)ui_Slider2.value;
		int res3 = (int)ui_Slider3.value;
		int res4 = (int)ui_Slider4.value;
		// At least one resource must be positive; otherwise a notice is shown and no request is
		// sent.
		if (res1 <= 0 && res2 <= 0 && res3 <= 0 && res4 <= 0) {
			SingletonEx<CommonCtr>.Singleton.view.AddNotify (10387);
			return;
		}

		SingletonEx<UnionMainCtr>.Singleton.reqUnionDonate (res1,res2,res3,res4);
		// 贡献成功之后重置
		ui_Slider1.value = 0;
		ui_Slider2.value = 0;
		ui_Slider3.value = 0;
		ui_Slider4.value = 0;
	}


	public void showLogPanel(){
		// The panel is activated before the show animation starts; this view does not load the log
		// entries itself, which are drawn by displayLogPanelData.
		ui_LogPanel.gameObject.SetActive (true);
		ToolsEx.showViewWithAni (ui_LogPanel.gameObject);
	}

	public void hideLogPanel(){
		ToolsEx.hideViewWithAni (ui_LogPanel.gameObject, () => {
			hideLogPanelTrue();
		});
	}
	void hideLogPanelTrue(){
		ui_LogPanel.gameObject.SetActive (false);
	}

	public void displayLogPanelData(){
		// The two templates stay inactive; copies of them are made for each header and entry.
		ui_LogDayCell.gameObject.SetActive (false);
		ui_LogContentCell.gameObject.SetActive (false) ;

		// The decrement and increment cancel out, so i stays 0. Each pass destroys the first
		// child, and DestroyImmediate lowers childCount right away, so the loop ends when the
		// content is empty. This also removes the templates if they sit under this content.
		for (int i = 0; i < ui_ListPanelContent.childCount; i--,i++) {
			GameObject.DestroyImmediate( ui_ListPanelContent.GetChild(i).gameObject);
		}
       
        if (SingletonEx<UnionMainCtr>.Singleton.Model.logList != null && SingletonEx<UnionMainCtr>.Singleton.Model.logList.Count > 0)
        {
            ui_NOLogTipTxt.gameObject.SetActive(false);
            ui_LogListView.gameObject.SetActive(true);
			// 今天之后的都不显示
			System.DateTime dayTime = DateTime.Now.AddDays(1);
			foreach (var item in SingletonEx<UnionMainCtr>.Singleton.Model.logList) {
				System.DateTime time = ToolsEx.coverttoDatetime (item.time.ToString ());
				// 如果是同一天
				if ( time.Year == dayTime.Year && time.Month == dayTime.Month && time.Day == dayTime.Day ) {
					
				} else {
					dayTime = time;
					// 添加天标题
					GameObject newDayCellGo = GameObject.Instantiate (ui_LogDayCell.gameObject);
					newDayCellGo.SetActive (true);
					newDayCellGo.transform.SetParent (ui_ListPanelContent);
					newDayCellGo.transform.localScale = Vector3.one;
					newDayCellGo.transform.localPosition = Vector3.zero;
					UnionLogDayCellComponent dayCell = new UnionLogDayCellComponent ();
					// The header text uses a month and day format with the Chinese month and day
					// characters.
					dayCell.DoStart (newDayCellGo, time.ToString ("MM月dd日"));
				}

				// 添加内容
				GameObject newContentGo = GameObject.Instantiate (ui_LogContentCell.gameObject);
				Text contextTxt = newContentGo.getComponent<Text> ();
				// Each entry shows its hour and minute followed by the converted server text. The
				// text bounds are then fitted to the content, so long entries get taller cells.
				contextTxt.text = time.ToString ("HH:mm  ") + ToolsEx.getServerToClientStr( item.word);
				contextTxt.FixTextBoundsToItsContent (false, true);
				newContentGo.SetActive (true);
				newContentGo.transform.SetParent (ui_ListPanelContent);
				newContentGo.transform.localScale = Vector3.one;
				newContentGo.transform.localPosition = Vector3.zero;
			}

			var scroll = ui_ListPanel.gameObject.GetComponent<UIScrollRectEx>();

			// The scroll offset is saved before the list is rebuilt and restored afterwards, so a
			// refresh does not jump back to the top.
			float offsetY = scroll.GetOffset();

			scroll.EnableAllChildren();
			scroll.ReListChildern();
			scroll.Reposition(true, true);

			scroll.GotoOffset(offsetY);
        }
        else
        {
            // An empty or null log list shows the no-log tip instead of the list.
            ui_NOLogTipTxt.gameObject.SetActive(true);
            ui_LogListView.gameObject.SetActive(false);
        }
	}

	// 更新主页面的日志
	public void displayLogInMainPanel(){
		// Shows at most the first three log entries, in list order, each followed by a space and a
		// newline. With no entries the existing text is kept: the loading text for the player's
		// union, or the foreign-union text set in displayMidPanel.
		if (SingletonEx<UnionMainCtr>.Singleton.Model.logList != null && SingletonEx<UnionMainCtr>.Singleton.Model.logList.Count > 0) {
			string content = string.Empty;
			for (int i = 0; i < SingletonEx<UnionMainCtr>.Singleton.Model.logList.Count && i < 3; i++) {
				Message.UnionLog log = SingletonEx<UnionMainCtr>.Singleton.Model.logList [i];
				content += ToolsEx.getServerToClientStr( log.word) + " \n";
			}
			ui_LogContentTxt.text =  content;
		}
	}


	// 显示改变公告层
	public void showModifyPanel(){
		ui_TempModNoticePanel.gameObject.SetActive (true);
		// Prefills the editor with the current notice, which needs the model's detail info to be
		// loaded.
		ui_NoticeModifyContent.text = SingletonEx<UnionMainCtr>.Singleton.Model.unionDetailInfo.notice;
		ToolsEx.showViewWithAni (ui_TempModNoticePanel.gameObject);
	}

	public void hideModifyPanel(){
		ToolsEx.hideViewWithAni (ui_TempModNoticePanel.gameObject,()=>{
			hideModifyPanelTrue();
		});
	}
	void hideModifyPanelTrue(){
		ui_TempModNoticePanel.gameObject.SetActive (false);
	}

	public void onModifyNoticeClick(){
		// The request is sent only after the hide animation completes, and it reads the input
		// field's text at that moment.
		ToolsEx.hideViewWithAni (ui_TempModNoticePanel.gameObject,()=>{
			onModifyNoticeClickTrue();
		});
	}
	void onModifyNoticeClickTrue(){
		ui_TempModNoticePanel.gameObject.SetActive (false);
		SingletonEx<UnionMainCtr>.Singleton.reqModifyUnionNotice (ui_NoticeModifyContent.text);
	}

	// 设置盟友关系
	public void hideSetRelationPanel(){
		// Unlike the other pop-ups, the relation panel opens and closes without animation.
		ui_SetRelationPanel.gameObject.SetActive (false);
	}

	public void showSetRelationPanel(){
		ui_SetRelationPanel.gameObject.SetActive (true);
	}

	public void displaySetRelationPanelData(){
		// Button labels depend on the current relation, so each button acts as a toggle. Relation
		// values other than these three leave the labels unchanged.
		Message.UnionRelationType type = SingletonEx<DataMgr>.Singleton.getUnionRelation(data.unionId);
		switch (type) {
		case Message.UnionRelationType.peace:
			ui_GoodBtnTxt.text = BeanFactory.getLanguageContent (20020);
			ui_BadBtnTxt.text = BeanFactory.getLanguageContent (20021);
			break;
		case Message.UnionRelationType.bad:
			ui_GoodBtnTxt.text = BeanFactory.getLanguageContent (20020);
			ui_BadBtnTxt.text = BeanFactory.getLanguageContent (20137);
			break;
		case Message.UnionRelationType.good:
			ui_GoodBtnTxt.text = BeanFactory.getLanguageContent (20138);
			ui_BadBtnTxt.text = BeanFactory.getLanguageContent (20021);
			break;
		}
	}

	public void onGoodBtnClick(){
		// If the union is already marked good, the request sets it back to peace. Otherwise the
		// player's friend list is checked against the limit from anything bean 71 before good is
		// requested. The relation shown on screen changes only when the controller handles the
		// reply.
		Message.UnionRelationType type = SingletonEx<DataMgr>.Singleton.getUnionRelation(data.unionId);
		if (type == Message.UnionRelationType.good) {
			SingletonEx<UnionMainCtr>.Singleton.reqChangeRelationship (data.unionId, Message.UnionRelationType.peace);
		} else {
			if (SingletonEx<DataMgr>.Singleton.user.myUnion.friendUnionIdList.Count >= BeanFactory.getAnythingBean (71).value) {
				SingletonEx<CommonCtr>.Singleton.view.AddNotify (BeanFactory.getLanguageContent (20139));
				return;
			}
			SingletonEx<UnionMainCtr>.Singleton.reqChangeRelationship (data.unionId, Message.UnionRelationType.good);

		}

	}

	public void onBadBtnClick(){
		// Mirrors onGoodBtnClick for the bad relation, checking the bad-union list against the
		// same configured limit.
		Message.UnionRelationType type = SingletonEx<DataMgr>.Singleton.getUnionRelation(data.unionId);
		if (type == Message.UnionRelationType.bad) {
			SingletonEx<UnionMainCtr>.Singleton.reqChangeRelationship (data.unionId, Message.UnionRelationType.peace);
		} else {
			if (SingletonEx<DataMgr>.Singleton.user.myUnion.badUnionIdList.Count >= BeanFactory.getAnythingBean (71).value) {
				SingletonEx<CommonCtr>.Singleton.view.AddNotify (BeanFactory.getLanguageContent (20139));
				return;
			}
			SingletonEx<UnionMainCtr>.Singleton.reqChangeRelationship (data.unionId, Message.UnionRelationType.bad);

		}
	}
}
