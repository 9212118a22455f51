/*
 * Shows one subordinate force as a list row: its user name, the star name from config and its
 * coordinates as a clickable link. origin_Start passes the first parameter to initData only when
 * it is an OccupiedUser. Clicking the coordinates opens a single-button popup. Confirming it
 * closes the union power and union main views and moves the region map to that point with the tile
 * menu shown.
 */
using UnityEngine;
using UnityEngine.UI;
using Data.Beans;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class UnionUnderCellComponent:ComponentEx {
    public Text ui_UserName;
    public Text ui_StarName;
    public Text ui_CoordTxt;
    public Text ui_UnderLine;
    /// <summary>
    /// Set by initData and read later by onPointClick and moveToPos for the coordinates.
    /// </summary>
    private Message.OccupiedUser _data;
    #region override
    public override void DoStart(UnityEngine.GameObject go, params object[] param) {
        this.AutoSetGoProperty(this, go, param);
    }
    public override void origin_Start(params object[] data)
	{
		base.origin_Start(data);
		if(data!=null && data.Length>0 && data[0] is Message.OccupiedUser)
		{
            Message.OccupiedUser info = data[0] as Message.OccupiedUser;
            initData(info);
		}
	}
	#endregion
    /// <summary>
    /// Reads data's fields directly, and origin_Start only calls this with an OccupiedUser
    /// instance.
    /// </summary>
    public void initData(Message.OccupiedUser data) {
        _data = data;
        ui_UserName.text = data.userName;
        t_starDesBean starBean = BeanFactory.getStarDesBean(data.starId);
        // A star id with no config entry shows an empty name.
        ui_StarName.text = starBean == null ? string.Empty : starBean.name;
        // For example, point (5, 9) is shown as "5,9".
        ui_CoordTxt.text = data.point.x + "," + data.point.y;
        ToolsEx.CreateTxtLink(ui_CoordTxt, ui_UnderLine, onPointClick);
    }
    public void onPointClick() {
        SingletonEx<CommonCtr>.Singleton.ShowThirdView<string>(BeanFactory.getLanguageContent(20001), // 标题
            string.Format(BeanFactory.getLanguageContent(10085), _data.point.x + string.Empty, _data.point.y + string.Empty), //内容
            PopupBtnType.SingleBtn, // 弹出框类型
            null, // 左按钮回调 
            moveToPos, // 右按钮回调
            null, //倒计时-到时回调
            null, // 倒计时文字
            null );// 取消回调
    }
    private void moveToPos() {
        // The union panels close before the map moves to the chosen point.
        SingletonEx<UnionPowerCtr>.Singleton.closeView();
        SingletonEx<UnionMainCtr>.Singleton.closeView();
        Vector2 coordinate = new Vector2(_data.point.x, _data.point.y);
        RegionMapManager.Singleton.toPositionToCoordinateAndShowTileMenu(coordinate);
    }
}
