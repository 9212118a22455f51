/*
 * Sets up one city button in the building screen's city list. DoStart fills in the name, the
 * "(x,y)" coordinates and a small icon chosen by the city's element type, and it stores the list
 * index. A click sends that index to the building view's refreshCurCity. refreshCitySelectStatus
 * shows or hides the selection mark.
 */
using UnityEngine;
using UnityEngine.UI;
using Data.Beans;
using Message;
using Data;

public class CityButtonComponent : ComponentEx
{
	public Text ui_CityNameText;
	public Text ui_CityLocationText;

	public Transform ui_IsSelectImage;
	public Image ui_CityIconImage;
	private int curCityIndex = 0;

	public void DoStart(GameObject go, CityTroopItem cityTroopInfo, int cityIndex)
	{
		this.AutoSetGoProperty(this, go);
		go.GetComponent<Button>().onClick.AddListener(qiehuanCityTroop);
		// The stored index is what a click reports, so it must match the city's position in the
		// list.
		curCityIndex = cityIndex;

		ui_CityNameText.text = ToolsEx.getCityName(cityTroopInfo.city);
		ui_CityLocationText.text = ("(" + cityTroopInfo.city.coord.x + ","+cityTroopInfo.city.coord.y+")");
		//icon style
		SingletonTemplate<Res>.Singleton.SetImageSprite(ui_CityIconImage, BeanFactory.getIconBuildingBean(cityTroopInfo.city.elementType).iconSmall);
		ui_CityIconImage.SetNativeSize();
	}

	private void qiehuanCityTroop()
	{
		SingletonEx<BuildingInterfaceCtr>.Singleton.view.refreshCurCity(curCityIndex);
	}

	public void refreshCitySelectStatus(bool isSelect)
	{
		ui_IsSelectImage.gameObject.SetActive(isSelect);
	}
}
