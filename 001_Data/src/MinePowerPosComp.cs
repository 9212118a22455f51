/*
 * Binds one of the player's own cities to a list row showing its building icon, name and
 * coordinates. A tap sends the city's point, tagged with its star id, to SatelliteMapsCtr as the
 * current target. setSelectBg turns the row's highlight on only when a given point has the city's
 * x and y.
 */
using UnityEngine;
using UnityEngine.UI;
using Message;
using Data.Beans;
using Data;

public class MinePowerPosComp : ComponentEx
{
    public Image ui_LocaIcon;
    public Button ui_LocaBtn;
	public Text ui_LocText;
    public Text ui_LocPosText;
    public Image ui_SelectBg;
    private City _data;
	public MinePowerPosComp() : base()
	{
	}

	public void DoStart(GameObject go,City data){
        this.AutoSetGoProperty(this, go);
        _data = data;
        
        // The icon is set only when a building bean exists for the element type; otherwise the
        // prefab's sprite stays.
        var temp=BeanFactory.getIconBuildingBean(_data.elementType);
        if (temp != null)
        {
            SingletonTemplate<Res>.Singleton.SetImageSprite(ui_LocaIcon, temp.iconSmall);
        }

        ui_LocText.text = _data.getCityName();
        ui_LocPosText.text = "(" + _data.coord.x + "," + _data.coord.y + ")";

        // DoStart should run once per row, because the listener is added without first removing an
        // earlier one.
        ui_LocaBtn.onClick.AddListener(btnClick);

        ui_SelectBg.gameObject.SetActive(false);
    }

    void btnClick() {
        if (_data!=null)
        {
            var point =_data.coord;
            // The star id is written onto the point so the controller and view know which star the
            // coordinate belongs to.
            point.starId = _data.starId;

            SingletonEx<SatelliteMapsCtr>.Singleton.setCurTagPoint(point);
        }
    }

    public void setSelectBg(Point point) {
        if (_data!=null&&ui_SelectBg!=null)
        {
            // Only x and y are compared, so the same coordinates on another star also light this
            // row.
            if (_data.coord.x==point.x&& _data.coord.y == point.y)
            {
                ui_SelectBg.gameObject.SetActive(true);
            }
            else {
                ui_SelectBg.gameObject.SetActive(false);
            }
        }
    }

}
