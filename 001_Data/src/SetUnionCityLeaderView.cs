/*
 * Lists the territories in SetUnionCityLeaderCtr.list as clones of a hidden template cell, lets
 * one be selected and sends an appointment for its tile. OnLoadCompleted registers this view with
 * the controller, so cell clicks, routed through the controller's oneItemClick, reach
 * oneItemSelceted. origin_Start sets the texts, clears the selection and builds the list.
 * selectCity is the only selection state, and AppointClick needs it to be set, otherwise showing a
 * notice.
 */
using Data.Beans;
using Message;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SetUnionCityLeaderView : UIView
{

	public Transform ui_SetUnionCityLeaderView;

	public Button ui_ClosePanel;

	public Text ui_TitleTxt;

	public Button ui_BackButton;

	public Transform ui_ContentPanel;

	public Transform ui_CityCell;

	public Transform ui_CityListContent;

	public Text ui_titleTxt1;

	public Text ui_titleTxt2;

	public Text ui_titleTxt3;

	public Text ui_titleTxt4;

	public Text ui_titleTxt5;

	public Text ui_NOUniontCityText;

	public Text ui_TipTxt;

	public Button ui_AppointBtn;

	public Text ui_AppointBtnTxt;

	/// <summary>
	/// One component per spawned cell, so a selection can update the highlight on every row.
	/// </summary>
	private List<UnionTKYSAWihtLeaderCellComponent> compList;

	private TerritoryInfo selectCity;

	public override void OnLoadCompleted()
	{
		base.OnLoadCompleted();
		AutoSetGoProperty(this);
		// Without this, oneItemClick's view != null check fails and cell clicks do nothing.
		SingletonEx<SetUnionCityLeaderCtr>.Singleton.view = this;
		base.RootObject.SetActive(true);
		ui_SetUnionCityLeaderView.gameObject.getComponent<Canvas>().worldCamera = SingletonEx<CommonCtr>.Singleton.view.ui_Camera_MainUI;
	}

	public override void origin_Start()
	{
		base.origin_Start();
		ui_TitleTxt.text = BeanFactory.getLanguageContent(19801113);
		ui_titleTxt1.text = BeanFactory.getLanguageContent(10123);
		ui_titleTxt2.text = BeanFactory.getLanguageContent(20046);
		ui_titleTxt3.text = BeanFactory.getLanguageContent(20048);
		ui_titleTxt4.text = BeanFactory.getLanguageContent(20091);
		ui_titleTxt5.text = BeanFactory.getLanguageContent(10286);
		ui_NOUniontCityText.text = BeanFactory.getLanguageContent(20111);
		ui_TipTxt.text = BeanFactory.getLanguageContent(19801114);
		ui_AppointBtnTxt.text = BeanFactory.getLanguageContent(30011);
		// The template stays hidden; only its clones are shown.
		ui_CityCell.gameObject.SetActive(false);
		compList = new List<UnionTKYSAWihtLeaderCellComponent>();
		// With no argument this clears selectCity and returns before compList, still empty here,
		// is used.
		oneItemSelceted();
		displayContent();
	}

	public override void AddListener()
	{
		base.AddListener();
		ui_BackButton.onClick.AddListener(Back);
		ui_ClosePanel.onClick.AddListener(Back);
		ui_AppointBtn.onClick.AddListener(AppointClick);
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
		ui_BackButton.onClick.RemoveAllListeners();
		ui_ClosePanel.onClick.RemoveAllListeners();
		ui_AppointBtn.onClick.RemoveAllListeners();
	}

	public override void Back()
	{
		base.Back();
		SingletonTemplate<UIMgr>.Singleton.PopView<SetUnionCityLeaderView>(false, null);
	}

	public void AppointClick()
	{
		if (selectCity != null)
		{
			SingletonEx<SetUnionCityLeaderCtr>.Singleton.reqAppointCityLeader(selectCity.tileId);
			// The request is sent before the view is popped.
			Back();
		}
		else
		{
			SingletonEx<CommonCtr>.Singleton.view.AddNotify(19801114, 2f, true);
		}
	}

	public void displayContent()
	{
		List<TerritoryInfo> list = SingletonEx<SetUnionCityLeaderCtr>.Singleton.list;
		// A null or empty list shows the empty-state text, hides the content and builds no cells.
		if (list == null || list.Count == 0)
		{
			ui_NOUniontCityText.gameObject.SetActive(true);
			ui_ContentPanel.gameObject.SetActive(false);
			return;
		}
		ui_NOUniontCityText.gameObject.SetActive(false);
		ui_ContentPanel.gameObject.SetActive(true);
		compList.Clear();
		foreach (TerritoryInfo item in list)
		{
			GameObject gameObject = Object.Instantiate(ui_CityCell.gameObject);
			gameObject.SetActive(true);
			gameObject.transform.SetParent(ui_CityListContent);
			// SetParent keeps the world transform by default, so scale and local position are
			// reset after parenting.
			gameObject.transform.localScale = Vector3.one;
			gameObject.transform.localPosition = Vector3.zero;
			UnionTKYSAWihtLeaderCellComponent unionTKYSAWihtLeaderCellComponent = new UnionTKYSAWihtLeaderCellComponent();
			unionTKYSAWihtLeaderCellComponent.DoStart(gameObject, item);
			compList.Add(unionTKYSAWihtLeaderCellComponent);
		}
	}

	/// <summary>
	/// Each cell shows its highlight only if its tileId matches the selection; the texts then
	/// depend on whether the city's leader is already the target member.
	/// </summary>
	public void oneItemSelceted(TerritoryInfo info = null)
	{
		selectCity = info;
		if (selectCity == null)
		{
			// A null selection returns before the highlights and texts change, so they keep what
			// they showed.
			return;
		}
		foreach (UnionTKYSAWihtLeaderCellComponent comp in compList)
		{
			comp.showSelectBg(selectCity.tileId);
		}
		if (selectCity.leaderId == SingletonEx<SetUnionCityLeaderCtr>.Singleton.userId)
		{
			ui_AppointBtnTxt.text = BeanFactory.getLanguageContent(19801121);
			ui_TipTxt.text = string.Format(BeanFactory.getLanguageContent(19801120), selectCity.leaderName);
		}
		else
		{
			ui_AppointBtnTxt.text = BeanFactory.getLanguageContent(30011);
			t_npcCityInfoBean nPCCityInfoBeanById = BeanFactory.getNPCCityInfoBeanById(selectCity.tileId);
			ui_TipTxt.text = string.Format(BeanFactory.getLanguageContent(19801115), nPCCityInfoBeanById.name);
		}
	}
}
