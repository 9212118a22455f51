/*
 * Fills one territory row from its TerritoryInfo and config lookups, and sends its click to
 * SetUnionCityLeaderCtr.oneItemClick, which passes it to the view's selection handler. The view
 * then calls showSelectBg on every row to highlight only the matching tile.
 */
using Data.Beans;
using Message;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UnionTKYSAWihtLeaderCellComponent : ComponentEx
{

	public Image ui_SelectBg;

	public Text ui_CityName;

	public Text ui_CityLv;

	public Text ui_StarName;

	public Text ui_CoordTxt;

	public Text ui_UnderLine;

	public Text ui_LeaderName;

	private Button btn;

	private TerritoryInfo _info;

	public void DoStart(GameObject go, TerritoryInfo info)
	{
		_info = info;
		AutoSetGoProperty(this, go, new object[0]);
		btn = go.GetComponent<Button>();
		btn.onClick.AddListener(selectClick);
		t_npcCityInfoBean nPCCityInfoBeanById = BeanFactory.getNPCCityInfoBeanById(info.tileId);
		// A missing config entry leaves the name and level empty instead of stopping the row.
		if (nPCCityInfoBeanById != null)
		{
			ui_CityName.text = nPCCityInfoBeanById.name;
			ui_CityLv.text = nPCCityInfoBeanById.level.ToString();
		}
		else
		{
			ui_CityName.text = string.Empty;
			ui_CityLv.text = string.Empty;
		}
		t_starDesBean starDesBean = BeanFactory.getStarDesBean(info.starId);
		if (starDesBean != null)
		{
			ui_StarName.text = starDesBean.name;
		}
		else
		{
			ui_StarName.text = string.Empty;
		}
		ui_CoordTxt.text = info.point.x + "," + info.point.y;
		ToolsEx.CreateTxtLink(ui_CoordTxt, ui_UnderLine, null);
		ui_LeaderName.text = _info.leaderName;
		// The name is yellow when this city's leader is the member chosen in openSetLeaderView.
		if (_info.leaderId == SingletonEx<SetUnionCityLeaderCtr>.Singleton.userId)
		{
			ui_LeaderName.color = Color.yellow;
		}
		ui_SelectBg.gameObject.SetActive(false);
	}

	public void selectClick()
	{
		SingletonEx<SetUnionCityLeaderCtr>.Singleton.oneItemClick(_info);
	}

	public void showSelectBg(int tileId)
	{
		// A row with no info never shows the highlight.
		ui_SelectBg.gameObject.SetActive(_info != null && _info.tileId == tileId);
	}
}
