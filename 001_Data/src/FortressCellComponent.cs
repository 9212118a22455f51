/*
 * Binds one row of the fortress list in PaibingView to a CityTroopItem and the target MapTile.
 * DoStart wires the row's button and fills in the city icon, name, distance to the tile and troop
 * count. A click runs setSelected, which works through the view's shared goTemp field: it hides
 * the frame of the previously selected row and shows this row's frame. It then has PaibingView
 * rebuild its troop list for this city and draws a march preview path from the city to the tile.
 */
using UnityEngine;
using UnityEngine.UI;
using Data;
using Message;
using System;

public class FortressCellComponent : ComponentEx
{
    /* 用这种电脑自动生成的变量，而不要用自己创建的变量 */
    public Image ui_FortressesTypeIcon;
    public Transform ui_FrameImage;
    public Image ui_DistanceIcon;
    public Text ui_DistanceText;
    public Image ui_TroopIcon;
    public Text ui_TroopNum;
    /* 结束 */

    public MapTile TargetTile;

    public Text ui_FortressTitle;

    public CityTroopItem cityTroopItem;
    public MapTile tile;

	public FortressCellComponent ()
	{
	}

    public void DoStart(Transform listViewPart,CityTroopItem cityTroopItem,MapTile tile)
	{
		// This fills the ui_ fields from listViewPart, so it must run before any ui_ field is used
		// below.
		AutoSetGoProperty(this,listViewPart.gameObject);
        
        // Clearing the listeners first means a click runs only onClickFortress, even if the
        // instantiated cell already had listeners attached.
        listViewPart.gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
        listViewPart.gameObject.GetComponent<Button>().onClick.AddListener(onClickFortress);

        // The frame starts hidden so that setSelected's activeSelf check treats this row as not
        // yet selected.
        ui_FrameImage.gameObject.SetActive(false);

        this.cityTroopItem = cityTroopItem;
        this.tile = tile;
		
		Data.Beans.t_icon_buildingBean iconBuildingBean = BeanFactory.getIconBuildingBean (this.cityTroopItem.city.elementType);
		if (iconBuildingBean != null) {
			SingletonTemplate<Res>.Singleton.SetImageSprite(ui_FortressesTypeIcon,iconBuildingBean.iconSmall);
		}
		
		SingletonTemplate<Res>.Singleton.SetImageSprite(ui_DistanceIcon, BeanFactory.getIconNameBeanById(65).pic);
		SingletonTemplate<Res>.Singleton.SetImageSprite(ui_TroopIcon,BeanFactory.getIconNameBeanById(66).pic);

		ui_FortressTitle.text = ToolsEx.getCityName (this.cityTroopItem.city);
		
		// The distance is measured from this city to the tile's MCoord2 and shown with one
		// decimal, e.g. 12.345 becomes "12.3".
		float distance = cityTroopItem.getDistance(this.tile.MCoord2);
		
		ui_DistanceText.text = distance.ToString("F1");
		// The count is shown as value over limit, e.g. value 3 and limit 5 give "3/5".
		ui_TroopNum.text = this.cityTroopItem.cityTroopVLimit.value + "/" + this.cityTroopItem.cityTroopVLimit.limit;
	}

    public void setSelected()
    {
        Transform t = SingletonEx<PaibingCtr>.Singleton.view.goTemp;
        // goTemp holds the frame of whichever row is currently selected, so that frame is hidden
        // unless it belongs to this row.
        if (t != null && !t.Equals(ui_FrameImage))
        {
            t.gameObject.SetActive(false);
        }
        // The troop view is rebuilt only when this row was not already selected, so clicking the
        // same row again skips the rebuild.
        if (!ui_FrameImage.gameObject.activeSelf)
        {
            ui_FrameImage.gameObject.SetActive(true);
            SingletonEx<PaibingCtr>.Singleton.view.goTemp = ui_FrameImage;
            SingletonEx<PaibingCtr>.Singleton.view.displayTroopView(this.cityTroopItem);
        }
        // The preview path is redrawn on every selection, including a repeated click on the same
        // row.
        SingletonEx<RegionMapviewCtr>.Singleton.SetPreMarchPath(ToolsEx.pointToVec2(this.cityTroopItem.city.coord), tile.MCoord2);
    }
	
	public void onClickFortress(){
	    setSelected();
	}
}
