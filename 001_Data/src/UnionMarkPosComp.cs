/*
 * Binds one union map mark to a list row showing a fixed union icon and the mark's name and
 * coordinates. A tap sends the mark's point, tagged with its star id, to SatelliteMapsCtr as the
 * current target. A second button opens the mark detail view but starts hidden. setSelectBg
 * highlights the row when a given point has the mark's x and y.
 */
using UnityEngine;
using UnityEngine.UI;
using Message;
using Data.Beans;
using Data;

public class UnionMarkPosComp : ComponentEx
{
    public Image ui_LocaIcon;
    public Button ui_LocaBtn;
    public Text ui_LocText;
    public Text ui_LocPosText;
    public Image ui_SelectBg;
	public Button ui_LocInfoBtn;
	
    private UnionMarkInfo _data;
	public UnionMarkPosComp() : base()
	{
	}

	public void DoStart(GameObject go,UnionMarkInfo data){
        this.AutoSetGoProperty(this, go);
        _data = data;
        
        SingletonTemplate<Res>.Singleton.SetImageSprite(ui_LocaIcon, "ditu_lianmengtubiao");
		// SetNativeSize resizes the icon to the sprite's own pixel size, so the row layout follows
		// the sprite.
		ui_LocaIcon.SetNativeSize();
        ui_LocText.text = _data.markName;
        ui_LocPosText.text = "(" + _data.point.x + "," + _data.point.y + ")";

        ui_LocaBtn.onClick.AddListener(btnClick);
		ui_LocInfoBtn.onClick.AddListener(ViewMarkData);
        // The info button gets its listener but is hidden here, so ViewMarkData cannot be reached
        // by a tap until another caller activates the button.
        ui_LocInfoBtn.gameObject.SetActive(false);
        ui_SelectBg.gameObject.SetActive(false);
    }

    void btnClick() {
        if (_data!=null)
        {
            var point =_data.point;
            // The star id is written onto the point before it becomes the controller's current
            // point and is passed to the view's target display.
            point.starId = _data.starId;

            SingletonEx<SatelliteMapsCtr>.Singleton.setCurTagPoint(point);
        }
    }
	void ViewMarkData()
	{
		SingletonEx<CommonCtr>.Singleton.showUnionMarkDetailView(_data, true);
	}

    public void setSelectBg(Point point) {
        if (_data!=null&&ui_SelectBg!=null)
        {
            // The comparison ignores the star id, so a mark at the same coordinates on another
            // star also matches.
            if (_data.point.x==point.x&& _data.point.y == point.y)
            {
                ui_SelectBg.gameObject.SetActive(true);
            }
            else {
                ui_SelectBg.gameObject.SetActive(false);
            }
        }
    }
	
}
