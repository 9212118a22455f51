/*
 * Runs the battle report screen. It builds a scrolling list of WarReport cells from the
 * BattleReportCtr model, opens one report in a detail panel, and offers a share panel that sends a
 * report to one of two chat channels. ui_ZhanbaoTag sets the model's isPresonReport flag, and
 * ui_PanelTag picks a category; together they set curReportType and the request code passed to
 * reqFetchWarReport. Each tab change clears the model list and destroys the cells before a new
 * request with time 0. filterReport and addReport then turn model data into cells, and
 * displayReport lays them out. Back closes the share panel first, then the detail panel, then the
 * view.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Message;

public class BattleReportView : UIView {
	public Transform ui_DownLineImage;
	public Text ui_TitleText;

	public Transform ui_BattleReportView;
	public Transform ui_BattleReportListView;
	public Transform ui_BattleReportListPanel;
	public Transform ui_BattleReportListCell;
	public Transform ui_BattleReportCell;
	public Transform ui_MoreBattleReportCell;

	public ZUITable ui_PanelTag;
	public Transform ui_4Tag;

	public Text ui_TotalReportText;
	public Text ui_GongjiText;
	public Text ui_FangyuText;

	public Text ui_GongchengText;

	public ZUITable ui_ZhanbaoTag;
	public Text ui_PersonalReportText;
	public Text ui_UnionText;
	public Transform ui_UnionTag;
	public Button ui_YiduButton;
	public Text ui_YiduText;
	public Text ui_shuaixuanTxt;
	public Button ui_QiehuanReportBtn;
	public Text ui_QiehuanText;
	public Button ui_BackButton;
	public Button ui_QieHuanZhanbao;
	public Button ui_QieHuanZhanbaoButton;
	public Text ui_ZhanbaoType;
	public Transform ui_TagBgImage;
	public Transform ui_MiddleContentPlane;
	public Transform ui_MiddleReportInfoPanel;

	public Transform ui_SharePanel;

	public Transform ui_ImageBG;
	public Button ui_CloseForPlane;

	public Text ui_ShareTitleTxt;

	public Button ui_btnStarChanle;
	public Text ui_btnStarchanleText;
	public Button ui_btnUnionChanle;
	public Text ui_btnUnionChanleText;

	public Transform ui_TempObj;

	/// <summary>
	/// True while the category dropdown (ui_TagBgImage) is open. onDisplayPanelTag flips it,
	/// hideTagBgImage forces it false, and it decides which way the toggle button rotates.
	/// </summary>
	bool panelTagIsDisplay;

	/// <summary>
	/// filterReport and addReport store the model's own list reference here, so clearing this list
	/// also clears the model list once either of them has run.
	/// </summary>
	public List<WarReport> allReportList;
	BattleReportInfoComponent curBattleReportInfoComp;
	PopUpViewComp comp;
	/// <summary>
	/// Holds the handle returned by delayedCall, so the delayed callback can stop its own
	/// coroutine.
	/// </summary>
	long btnEnable;

	/// <summary>
	/// The category being listed. onScrollToBottom maps it back to the request code that
	/// onTableChanged used, and setBattleType compares it to decide whether to refetch.
	/// </summary>
	ReportType curReportType; 
	public List<BattleReportListCellComp> curBattleReplistCellList;
	/// <summary>
	/// Set by getCurDisplayMoreReport. displayMoreReport hands its batch to the cell showing this
	/// report.
	/// </summary>
	WarReport curDisplayMoreRep;

	WarReport curSelReport;
	/// <summary>
	/// shareCurReport stores shareReportId and wordDate, and both channel buttons read them. The
	/// share panel therefore has to be opened through shareCurReport before either button sends
	/// anything useful.
	/// </summary>
	private string shareReportId;
	private ServerWordData wordDate;

	public override void OnLoadCompleted()
	{
		base.OnLoadCompleted ();

		AutoSetGoProperty(this);

		// Registers this instance as the controller's view, so controller code can call back into
		// it.
		SingletonEx<BattleReportCtr>.Singleton.view = this;
		
		RootObject.SetActive(true);

		ui_BattleReportView.gameObject.getComponent<Canvas>().worldCamera =  SingletonEx<CommonCtr>.Singleton.view.ui_Camera_MainUI;

		// The fourth category tab starts hidden; setBattleType shows it only in union mode.
		ui_4Tag.gameObject.SetActive(false);
		panelTagIsDisplay = false;

		ZUIFixScreen.init(ui_DownLineImage);
		
		ui_TitleText.text = BeanFactory.getLanguageContent(10083);
		ui_TotalReportText.text = BeanFactory.getLanguageContent(30065);
		ui_GongjiText.text = BeanFactory.getLanguageContent(20225);
		ui_FangyuText.text = BeanFactory.getLanguageContent(10220002);
		ui_GongchengText.text = BeanFactory.getLanguageContent(10127);
		ui_PersonalReportText.text = BeanFactory.getLanguageContent(19802003);
		ui_UnionText.text = BeanFactory.getLanguageContent(19802004);
		ui_YiduText.text = BeanFactory.getLanguageContent(19802005);
		ui_ShareTitleTxt.text = BeanFactory.getLanguageContent(10360);
		ui_btnStarchanleText.text = BeanFactory.getLanguageContent(10361);
		ui_btnUnionChanleText.text = BeanFactory.getLanguageContent(10362);
		
		curBattleReportInfoComp = new BattleReportInfoComponent();


		ui_shuaixuanTxt.text = BeanFactory.getLanguageContent(19801149);
		allReportList = new List<WarReport>();


		curBattleReplistCellList = new List<BattleReportListCellComp> ();

		comp = new PopUpViewComp();
	
		// Picks the tab that matches the model flag. This happens before the change callbacks are
		// attached below, so onZhanbaoTableChanged is not yet registered when this index is
		// assigned.
		if(SingletonEx<BattleReportCtr>.Singleton.Model.isPresonReport)
		{
			ui_ZhanbaoTag.CurrentIndex = (0);
		}
		else
		{
			ui_ZhanbaoTag.CurrentIndex = (1);
		}

		// On every scroll step, onScolling calls loadChild(false) on each tracked cell.
		ui_BattleReportListView.gameObject.GetComponent<UIScrollRectEx>().onScolling = onScolling;

		ui_ZhanbaoTag.AddChangeIndexCallback(onZhanbaoTableChanged);
		ui_PanelTag.AddChangeIndexCallback(onTableChanged);
		
		// Tapping a category also hides the dropdown through hideTagBgImage; the int it receives
		// is not used there.
		ui_PanelTag.onTapIndexCallBack = hideTagBgImage;

		// Players with no union, or a union id of 0 or less, get no union tab.
		if(SingletonEx<DataMgr>.Singleton.user.myUnion == null || SingletonEx<DataMgr>.Singleton.user.myUnion.unionId <= 0)
		{
			ui_UnionTag.gameObject.SetActive(false);
		}

		if(SingletonEx<GuideCtr>.Singleton.isGuideOpen)
		{
			// While the guide is open, the report list cannot be scrolled vertically.
			ui_BattleReportListView.GetComponent<ScrollRect>().vertical = false;
		}

		openWithAni ();
	}
	
	public override void AddListener()
	{
		base.AddListener ();
		ui_QiehuanReportBtn.onClick.AddListener(qiehuanReport);
		ui_YiduButton.onClick.AddListener(biaojiYidu);
		ui_BackButton.onClick.AddListener(Back);
		ui_QieHuanZhanbao.onClick.AddListener(onDisplayPanelTag);
		ui_QieHuanZhanbaoButton.onClick.AddListener(onDisplayPanelTag);
		ui_CloseForPlane.onClick.AddListener(closeSharePanel);
		ui_btnStarChanle.onClick.AddListener(shareReportInStarChanle);
		ui_btnUnionChanle.onClick.AddListener(shareReportInUnionChanle);
	}

	/// <summary>
	/// Removes the same listeners that AddListener attached, clears the scroll callback, destroys
	/// the cells and resets the model's stack data.
	/// </summary>
	public override void OnDestroy ()
	{
		base.OnDestroy ();
		ui_QiehuanReportBtn.onClick.RemoveListener(qiehuanReport);
		ui_YiduButton.onClick.RemoveListener(biaojiYidu);
		ui_BackButton.onClick.RemoveListener(Back);
		ui_QieHuanZhanbao.onClick.RemoveListener(onDisplayPanelTag);
		ui_QieHuanZhanbaoButton.onClick.RemoveListener(onDisplayPanelTag);
		ui_CloseForPlane.onClick.RemoveListener(closeSharePanel);
		ui_btnStarChanle.onClick.RemoveListener(shareReportInStarChanle);
		ui_btnUnionChanle.onClick.RemoveListener(shareReportInUnionChanle);

		ui_BattleReportListView.gameObject.GetComponent<UIScrollRectEx>().onScolling = null;

		DestroyBattleReportListPanelChilds ();

		SingletonEx<BattleReportCtr>.Singleton.Model.resetStackData ();
		// DestroyImmediate detaches the child at once, so childCount drops and i-- keeps the loop
		// at index 0 until no children are left. With 3 children, index 0 is removed three times.
		for (int i = 0; i < ui_TempObj.childCount; i++) {
			DestroyImmediate(ui_TempObj.GetChild(i).gameObject);
			i--;
		}
	}

	/// <summary>
	/// Calls loadChild(true) on each tracked cell and then destroys every child of the list panel.
	/// It leaves curBattleReplistCellList untouched; refreshReport clears it separately.
	/// </summary>
	void DestroyBattleReportListPanelChilds(){
		foreach (BattleReportListCellComp cell in curBattleReplistCellList) {
			cell.loadChild(true);
		}
		for(int i =0; i < ui_BattleReportListPanel.childCount; i++) {
			GameObject.DestroyImmediate(ui_BattleReportListPanel.GetChild(i).gameObject);
			i--;
		}
	}

	public void onScolling()
	{
		foreach (BattleReportListCellComp cell in curBattleReplistCellList) {
			cell.loadChild(false);
		}
	}
	
	/// <summary>
	/// Clears itself from onScollBottom first, so later bottom events do nothing until
	/// displayReport attaches it again after the next batch. The last model entry supplies the time
	/// cursor. curReportType picks the code: personAll 1, personAtk 2, personDfd 3, unionAll 4,
	/// unionAtk 5, unionDfd 6, unionGc 7. These are the same codes onTableChanged sends with time
	/// 0. If the model list is empty, nothing is requested.
	/// </summary>
	public void onScrollToBottom()
	{		
		ui_BattleReportListView.gameObject.GetComponent<UIScrollRectEx>().onScollBottom = null;
		if (SingletonEx<BattleReportCtr>.Singleton.Model.battleReport.Count > 0) {

			WarReport report = SingletonEx<BattleReportCtr>.Singleton.Model.battleReport [SingletonEx<BattleReportCtr>.Singleton.Model.battleReport.Count - 1];
			
			switch (curReportType) {
				case ReportType.personAll:
					SingletonEx<BattleReportCtr>.Singleton.reqFetchWarReport (1, report.time, 15);
					break;
				
				case ReportType.personAtk:
					SingletonEx<BattleReportCtr>.Singleton.reqFetchWarReport (2, report.time, 15);
					break;
				
				case ReportType.personDfd:
					SingletonEx<BattleReportCtr>.Singleton.reqFetchWarReport (3, report.time, 15);
					break;

				case ReportType.unionAll:
					SingletonEx<BattleReportCtr>.Singleton.reqFetchWarReport (4, report.time, 15);
					break;

				case ReportType.unionAtk:
					SingletonEx<BattleReportCtr>.Singleton.reqFetchWarReport (5, report.time, 15);
					break;

				case ReportType.unionDfd:
					SingletonEx<BattleReportCtr>.Singleton.reqFetchWarReport (6, report.time, 15);
					break;

				case ReportType.unionGc:
					SingletonEx<BattleReportCtr>.Singleton.reqFetchWarReport (7, report.time, 15);
					break;

			}
		}

	}

	private void openWithAni () {
		ToolsEx.showViewWithAni (ui_BattleReportView.gameObject, null);
	}

	/// <summary>
	/// Closes only one layer per call. If the share panel is open, only it closes. Otherwise, if
	/// the detail panel is open, the list and its title come back and the guide advances with "29".
	/// Otherwise the view is popped; at guide step 56 the map first moves to the main city.
	/// </summary>
	public override void Back()
	{
		base.Back();

		if (ui_SharePanel.gameObject.activeSelf) {
			closeSharePanel();
			return;
		}

		if (ui_MiddleReportInfoPanel.gameObject.activeSelf) {
			isDisPlayReporiInfo(false);
			ui_TitleText.text = BeanFactory.getLanguageContent(10083);
			SingletonEx<GuideCtr>.Singleton.displayMask(true);
			SingletonEx<GuideCtr>.Singleton.dispatchNextGuide("29");
		} else {
			if(SingletonEx<GuideCtr>.Singleton.isGuideOpen  && SingletonEx<GuideCtr>.Singleton.curIndex == 56)
			{
				SingletonEx<GuideCtr>.Singleton.displayMask(true);
				SingletonEx<Common_SecCtr>.Singleton.view.showBackground(true);
				RegionMapManager.Singleton.toMoveToCoordinate(SingletonEx<DataMgr>.Singleton.getMainCity().coord.pointToVec2());
			}
			UIMgr.Singleton.PopView();
		}
	}

	/// <summary>
	/// Fills the detail panel through BattleReportInfoComponent with the user's id, name and union
	/// id (0 when there is no union), then swaps it in for the list. At guide step 49 it also
	/// dispatches a guide event.
	/// </summary>
	public void chaKanZhanbao(WarReport battleReportInfo)
	{
		ui_YiduButton.gameObject.SetActive(SingletonEx<DataMgr>.Singleton.unreadWarReport > 0);
		curSelReport = battleReportInfo;
		curBattleReportInfoComp.DoStart(ui_MiddleReportInfoPanel.gameObject, battleReportInfo, SingletonEx<DataMgr>.Singleton.user.userId, SingletonEx<DataMgr>.Singleton.user.userName, SingletonEx<DataMgr>.Singleton.user.myUnion != null ? SingletonEx<DataMgr>.Singleton.user.myUnion.unionId : 0);
		isDisPlayReporiInfo(true);
		ui_TitleText.text = BeanFactory.getLanguageContent(10084);
		if (SingletonEx<GuideCtr>.Singleton.isGuideOpen && SingletonEx<GuideCtr>.Singleton.curIndex == 49) 
		{
			SingletonTemplate<GlobalED>.Singleton.ED.dispatchEvent(5000022, UIMgr.Current.Name);
		}

	}
	
	/// <summary>
	/// The detail panel and the list content are always shown one at a time, never together.
	/// </summary>
	void isDisPlayReporiInfo(bool isChaKan)
	{
		ui_MiddleReportInfoPanel.gameObject.SetActive(isChaKan);
		ui_MiddleContentPlane.gameObject.SetActive(!isChaKan);
	}

	/// <summary>
	/// Sends the mark-read request with 0 and hides the button at once, without waiting for a
	/// reply.
	/// </summary>
	void biaojiYidu()
	{
		SingletonEx<BattleReportCtr>.Singleton.reqMarkReportRead (0);
		ui_YiduButton.gameObject.SetActive(false);
	}


	/// <summary>
	/// Both toggle buttons are disabled for 0.5 s, the same length as the rotation, so taps cannot
	/// start overlapping rotations. Opening rotates by -0.5 on z and closing by +0.5, so one open
	/// followed by one close cancel out.
	/// </summary>
	void onDisplayPanelTag()
	{
		panelTagIsDisplay = !panelTagIsDisplay;
		ui_QieHuanZhanbao.enabled = false;
		ui_QieHuanZhanbaoButton.enabled = false;
		if(panelTagIsDisplay)
		{
			iTween.RotateBy(ui_QieHuanZhanbao.gameObject, new Vector3(0, 0, -0.5f), 0.5f);
		}
		else
		{
			iTween.RotateBy(ui_QieHuanZhanbao.gameObject, new Vector3(0, 0, 0.5f), 0.5f);
		}
		
		btnEnable = CoroutineManager.Singleton.delayedCall(0.5f, ()=>{
			ui_QieHuanZhanbao.enabled = true;
			ui_QieHuanZhanbaoButton.enabled = true;
			CoroutineManager.Singleton.stopCoroutine(btnEnable);
		} );
		ui_TagBgImage.gameObject.SetActive(panelTagIsDisplay);
	}
	
	/// <summary>
	/// Rotates back only if the dropdown is open. It has to run before panelTagIsDisplay is
	/// cleared, which is the order hideTagBgImage uses.
	/// </summary>
	void panelTagTucked()
	{
		if(panelTagIsDisplay)
		{
			iTween.RotateBy(ui_QieHuanZhanbao.gameObject, new Vector3(0, 0, 0.5f), 0.5f);
		}
	}

	/// <summary>
	/// Flips the mode flag without changing ui_ZhanbaoTag, then lets setBattleType restyle the tabs
	/// and refetch.
	/// </summary>
	void qiehuanReport()
	{
		SingletonEx<BattleReportCtr>.Singleton.Model.isPresonReport = !SingletonEx<BattleReportCtr>.Singleton.Model.isPresonReport;
		ui_PanelTag.CurrentIndex = 0;		
		ui_BattleReportListView.gameObject.SetActive(false);
		setBattleType ();
	}

	/// <summary>
	/// Resets the category tabs to index 0 by hand. Each child's ZUITitleChangeTextByName gets the
	/// selected colour and sprite (and becomes its owner's LastTitle) if it is child 0; every other
	/// child gets the normal colour and sprite.
	/// </summary>
	public void setBattleType () {
		ui_PanelTag.CurrentIndex = 0;
		for(int i = 0; i < ui_PanelTag.transform.childCount; i ++)
		{
			if(i == ui_PanelTag.CurrentIndex)
			{
				ui_PanelTag.transform.GetChild(i).gameObject.getComponent<ZUITitleChangeTextByName>().Owner.LastTitle = ui_PanelTag.transform.GetChild(i).gameObject.getComponent<ZUITitleChangeTextByName>();
				ui_PanelTag.transform.GetChild(i).gameObject.getComponent<ZUITitleChangeTextByName>().Label.color = ui_PanelTag.transform.GetChild(i).gameObject.getComponent<ZUITitleChangeTextByName>().SelectedColor;
				SingletonTemplate<Res>.Singleton.SetImageSprite(ui_PanelTag.transform.GetChild(i).gameObject.getComponent<ZUITitleChangeTextByName>().Back, ui_PanelTag.transform.GetChild(i).gameObject.getComponent<ZUITitleChangeTextByName>().SelectedSpriteName);
			}
			else
			{
				ui_PanelTag.transform.GetChild(i).gameObject.getComponent<ZUITitleChangeTextByName>().Label.color = ui_PanelTag.transform.GetChild(i).gameObject.getComponent<ZUITitleChangeTextByName>().NormalColor;
				SingletonTemplate<Res>.Singleton.SetImageSprite(ui_PanelTag.transform.GetChild(i).gameObject.getComponent<ZUITitleChangeTextByName>().Back, ui_PanelTag.transform.GetChild(i).gameObject.getComponent<ZUITitleChangeTextByName>().NormalSpriteName);
			}
		}
		ui_BattleReportListView.gameObject.SetActive(false);
		// The dropdown height is derived from ui_4Tag's height. If that height is 50, personal
		// mode gives 50*3+16+40 = 206 and union mode gives 50*4+16+60 = 276.
		Vector2 Tew = ui_TagBgImage.gameObject.GetComponent<RectTransform>().sizeDelta;
		Vector2 TemTrm = ui_4Tag.gameObject.GetComponent<RectTransform>().sizeDelta;
		if(SingletonEx<BattleReportCtr>.Singleton.Model.isPresonReport)	
		{
			ui_TagBgImage.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(Tew.x, TemTrm.y * 3 + 16 + 40);
			ui_4Tag.gameObject.SetActive(false);
			ui_QiehuanText.text = BeanFactory.getLanguageContent(10043);

			// If curReportType is already personAll, no new request is sent, even though the list
			// may have been cleared just before.
			if(curReportType != ReportType.personAll)
			{
				onTableChanged(ui_PanelTag.CurrentIndex);
			}
		}
		else{
			ui_TagBgImage.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(Tew.x, TemTrm.y * 4 + 16 + 60);
			ui_4Tag.gameObject.SetActive(true);
			ui_4Tag.gameObject.GetComponent<Image>().ImageGreyToggle(false);
			ui_QiehuanText.text = BeanFactory.getLanguageContent(10044);
			// The same rule applies in union mode: no request is sent when the type is already
			// unionAll.
			if(curReportType != ReportType.unionAll)
			{
				onTableChanged(ui_PanelTag.CurrentIndex);
			}
		}
	}

	/// <summary>
	/// Rebuilds every cell from the model's current list and shows the mark-read button only while
	/// unread reports exist.
	/// </summary>
	public void filterReport()
	{
		allReportList = SingletonEx<BattleReportCtr>.Singleton.Model.battleReport;
		ui_YiduButton.gameObject.SetActive(SingletonEx<DataMgr>.Singleton.unreadWarReport > 0);
		refreshReport (allReportList);
	}

	/// <summary>
	/// Creates the model list if it is null and empties it, then switches mode. An index other than
	/// 0 or 1 clears everything but leaves the flag as it was.
	/// </summary>
	void onZhanbaoTableChanged(int idx)
	{
		if(SingletonEx<BattleReportCtr>.Singleton.Model.battleReport == null)
		{
			SingletonEx<BattleReportCtr>.Singleton.Model.battleReport = new List<WarReport>();
		}

		SingletonEx<BattleReportCtr>.Singleton.Model.battleReport.Clear();
		
		DestroyBattleReportListPanelChilds();

		allReportList.Clear();

		if(idx == 0)
		{
			SingletonEx<BattleReportCtr>.Singleton.Model.isPresonReport = true;	
		}
		else if(idx == 1)
		{
			SingletonEx<BattleReportCtr>.Singleton.Model.isPresonReport = false;
		}
		hideTagBgImage (1);
		setBattleType ();
	}

	void hideTagBgImage(int index = 1)
	{
		panelTagTucked();
		panelTagIsDisplay = false;
		ui_TagBgImage.gameObject.SetActive(false);
	}

	/// <summary>
	/// Index 0, 1 and 2 map to all, atk and dfd of the current mode (codes 1/2/3 or 4/5/6). Index 3
	/// always means unionGc (code 7). An index outside 0 to 3 only clears the list and hides the
	/// dropdown.
	/// </summary>
	void onTableChanged(int idx)
	{
		if(SingletonEx<BattleReportCtr>.Singleton.Model.battleReport == null)
		{
			SingletonEx<BattleReportCtr>.Singleton.Model.battleReport = new List<WarReport>();
		}
		
		SingletonEx<BattleReportCtr>.Singleton.Model.battleReport.Clear();
		
		DestroyBattleReportListPanelChilds();

		if(idx == 0)
		{
			ui_ZhanbaoType.text = BeanFactory.getLanguageContent(30065);	
			if(SingletonEx<BattleReportCtr>.Singleton.Model.isPresonReport)
			{
				curReportType = ReportType.personAll;
				SingletonEx<BattleReportCtr>.Singleton.reqFetchWarReport(1, 0, 15);
			}
			else
			{
				curReportType = ReportType.unionAll;
				SingletonEx<BattleReportCtr>.Singleton.reqFetchWarReport(4, 0, 15);
			}
		}
		else if(idx == 1)
		{
			ui_ZhanbaoType.text = BeanFactory.getLanguageContent(20225);
			if(SingletonEx<BattleReportCtr>.Singleton.Model.isPresonReport)
			{
				curReportType = ReportType.personAtk;
				SingletonEx<BattleReportCtr>.Singleton.reqFetchWarReport(2, 0, 15);
			}
			else
			{
				curReportType = ReportType.unionAtk;
				SingletonEx<BattleReportCtr>.Singleton.reqFetchWarReport(5, 0, 15);
			}
		}
		else if(idx == 2)
		{
			ui_ZhanbaoType.text = BeanFactory.getLanguageContent(10220002);	
			if(SingletonEx<BattleReportCtr>.Singleton.Model.isPresonReport)
			{
				curReportType = ReportType.personDfd;
				SingletonEx<BattleReportCtr>.Singleton.reqFetchWarReport(3, 0, 15);
			}
			else
			{
				curReportType = ReportType.unionDfd;
				SingletonEx<BattleReportCtr>.Singleton.reqFetchWarReport(6, 0, 15);
			}
		}
		else if(idx == 3)
		{
			ui_ZhanbaoType.text = BeanFactory.getLanguageContent(10127);
			curReportType = ReportType.unionGc;
			SingletonEx<BattleReportCtr>.Singleton.reqFetchWarReport(7, 0, 15);

		}
		hideTagBgImage (1);
	}

	/// <summary>
	/// Destroys the old cells, clears the tracking list, and creates one cell per report from the
	/// ui_BattleReportListCell template before laying out.
	/// </summary>
	void refreshReport(List<WarReport> battleReportList)
	{
		DestroyBattleReportListPanelChilds();
		curBattleReplistCellList.Clear ();
		for (int i = 0; i < battleReportList.Count; i ++) {
			GameObject goBattleReportListCell = Instantiate(ui_BattleReportListCell.gameObject);
			goBattleReportListCell.SetActive(true);
			goBattleReportListCell.transform.SetParent(ui_BattleReportListPanel);
			goBattleReportListCell.transform.localScale = Vector3.one;
			goBattleReportListCell.transform.localPosition = Vector3.zero;
			
			BattleReportListCellComp battleReportListCellComp = new BattleReportListCellComp();
			battleReportListCellComp.DoStart(goBattleReportListCell);
			battleReportListCellComp.desplay(battleReportList[i]);
			curBattleReplistCellList.Add(battleReportListCellComp);
		}
		displayReport ();
	}

	/// <summary>
	/// Appends cells for the given batch only and keeps the existing ones; allReportList is pointed
	/// at the model list again.
	/// </summary>
	public void addReport(List<WarReport> battleReportList)
	{
		allReportList = SingletonEx<BattleReportCtr>.Singleton.Model.battleReport;
		ui_YiduButton.gameObject.SetActive(SingletonEx<DataMgr>.Singleton.unreadWarReport > 0);
		for (int i = 0; i < battleReportList.Count; i ++) {
			GameObject goBattleReportListCell = Instantiate(ui_BattleReportListCell.gameObject);
			goBattleReportListCell.SetActive(true);
			goBattleReportListCell.transform.SetParent(ui_BattleReportListPanel);
			goBattleReportListCell.transform.localScale = Vector3.one;
			goBattleReportListCell.transform.localPosition = Vector3.zero;

			BattleReportListCellComp battleReportListCellComp = new BattleReportListCellComp();
			battleReportListCellComp.DoStart(goBattleReportListCell);
			battleReportListCellComp.desplay(battleReportList[i]);
			curBattleReplistCellList.Add(battleReportListCellComp);
		}
		displayReport ();
	}

	/// <summary>
	/// Keeps the current scroll offset across the re-layout, so appended batches do not jump the
	/// list back to the top.
	/// </summary>
	public void displayReport () {
		ui_BattleReportListView.gameObject.GetComponent<UIScrollRectEx>().onScollBottom = null;
		
		ui_BattleReportListView.gameObject.SetActive(true);
		
		UIScrollRectEx sr = ui_BattleReportListView.gameObject.GetComponent<UIScrollRectEx>();
		float curOffset = sr.GetOffset();
		sr.EnableAllChildren();
		
		sr.ReListChildern();
		sr.Reposition(true);
		sr.GotoOffset(curOffset);

		// At guide step 48 a guide event is dispatched once the list is laid out.
		if(SingletonEx<GuideCtr>.Singleton.isGuideOpen && SingletonEx<GuideCtr>.Singleton.curIndex == 48) {
			SingletonTemplate<GlobalED>.Singleton.ED.dispatchEvent(5000021, UIMgr.Current.Name);
		}
		// The bottom callback is attached only when the content is at least as tall as the
		// viewport. For example, a 400-high panel in a 600-high viewport gets no callback, so a
		// short list never asks for more.
		if(ui_BattleReportListPanel.gameObject.GetComponent<RectTransform>().sizeDelta.y < ui_BattleReportListView.gameObject.GetComponent<RectTransform>().rect.height)
		{
			return;
		}
		ui_BattleReportListView.gameObject.GetComponent<UIScrollRectEx>().onScollBottom = onScrollToBottom;
	}

	public void getCurDisplayMoreReport(WarReport curReport)
	{
		curDisplayMoreRep = curReport;
	}

	/// <summary>
	/// Passes moreReport to every cell whose report id equals curDisplayMoreRep's.
	/// getCurDisplayMoreReport must have been called first, or curDisplayMoreRep is null.
	/// </summary>
	public void displayMoreReport(List<WarReport> moreReport)
	{
		for (int i = 0; i < curBattleReplistCellList.Count; i++) {
			if (curDisplayMoreRep.warReportId == curBattleReplistCellList [i].curbattleReportInfo.warReportId) {
				curBattleReplistCellList[i].onDisplay(moreReport);
			}
		}
	}

	/// <summary>
	/// Subscribes to chat notices while the share panel is open; closeSharePanel unsubscribes.
	/// </summary>
	public void shareCurReport (string reportId, ServerWordData title) {		

		shareReportId = reportId;
		wordDate = title;

		GlobalED.addListener(EventId.Chat_ReceiveNotice, shareSuc);

		ui_SharePanel.gameObject.SetActive(true);

		ToolsEx.showViewWithAni(ui_SharePanel.gameObject, null);
	}
	
	private void closeSharePanel() {

		GlobalED.removeListener(EventId.Chat_ReceiveNotice, shareSuc);

		// The panel is deactivated only after the hide animation finishes.
		ToolsEx.hideViewWithAni(ui_SharePanel.gameObject, ()=>{
			popUpViewClose();
		});
	}

	private void popUpViewClose () {
		ui_SharePanel.gameObject.SetActive(false);
	}

	private void shareReportInStarChanle () {

		SingletonEx<ChatCtr>.Singleton.shareBattleReport(ChannelType.star, wordDate, shareReportId);

	}

	private void shareReportInUnionChanle () {

		// With no union, or a union id of 0 or less, a notification is shown and nothing is sent.
		if(SingletonEx<DataMgr>.Singleton.user.myUnion == null || SingletonEx<DataMgr>.Singleton.user.myUnion.unionId <= 0) {
			SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(10278), 2f, true);
			return;
		}
		
		SingletonEx<ChatCtr>.Singleton.shareBattleReport(ChannelType.union, wordDate, shareReportId);

	}

	/// <summary>
	/// Closes the panel and shows a notification only when the notice's user id matches the
	/// player's own. Notices from other users leave the panel open.
	/// </summary>
	private void shareSuc (BaseEvent evt) {
		if(evt.Data != null || evt.Data is ChatItemData) {
			ChatItemData shareResult = evt.Data as ChatItemData;
			if(SingletonEx<DataMgr>.Singleton.user.userId == shareResult.userId) {
				closeSharePanel();
				SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(10365), 2f, true);
			}
		}
	}
}
