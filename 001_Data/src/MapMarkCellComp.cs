/*
 * Fills one map-mark row from a MapMarkModel and routes its buttons to share, edit, delete or
 * jump. DoStart binds the buttons and attaches a shining GuideNotice to the coordinate text;
 * origin_Start passes its first argument to initData only when it is a MapMarkModel. initData can
 * make that notice play on the player's home row. A jump stores a per-user flag when the
 * coordinate text has a GuideNotice, and once that flag exists the notice is no longer played.
 */
using Data.Beans;
using Message;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 坐标标签item
/// </summary>
public class MapMarkCellComp : ComponentEx
{
    public Text ui_StarName;
    public Text ui_PointTxt;
    public Text ui_UnderLine;
    public Image ui_IconImage;
    public Text ui_MarkName;
    public Button ui_ShareBtn;
    public Button ui_ModifyBtn;
    public Button ui_DelBtn;

    MapMarkModel _info;

    GuideNotice Tipcom;

    public override void DoStart(GameObject go, params object[] param)
    {
        base.DoStart(go);
        this.AutoSetGoProperty(this, go, param);

        ui_ShareBtn.onClick.AddListener(shareClick);
        ui_ModifyBtn.onClick.AddListener(modifyClick);
        ui_DelBtn.onClick.AddListener(delClick);

        Tipcom = ui_PointTxt.gameObject.getOrAddComponent<GuideNotice>().setNoticeType(GuideNotice.NoticeType.Shine).setDuration(1.5f).setBlocksRaycasts(true);
    }

    public override void origin_Start(params object[] data)
    {
        base.origin_Start(data);
        if (data != null && data.Length > 0 && data[0] is MapMarkModel)
        {
            MapMarkModel info = data[0] as MapMarkModel;
            initData(info);
        }
    }

    public void initData(MapMarkModel info)
    {
        // A model built with the parameterless constructor has uId -1; such rows are left
        // untouched and _info keeps its previous value.
        if (info.uId == -1)
        {
            return;
        }
        _info = info;
        t_starDesBean starBean = BeanFactory.getStarDesBean(_info.starId);
        ui_StarName.text = starBean == null ? string.Empty : starBean.name;

        // When an NPC city sits at the mark's coordinate, its comma-separated star ids replace the
        // single star name. For "3,7" where id 7 has no bean, only the name for 3 is shown; found
        // names are joined with newlines, and if none are found the first name stays.
        t_npcCityInfoBean npcbean = BeanFactory.getNPCCityInfoByCoord(_info.pos.pointToVec2());
        if (npcbean != null)
        {
            string sname = string.Empty;
            int[] starids = npcbean.starId.splitToIntArray(',');
            foreach (var starid in starids)
            {
                t_starDesBean starbean = BeanFactory.getStarDesBean(starid);

                if (starbean == null)
                {
                    continue;
                }

                if (string.IsNullOrEmpty(sname))
                {
                    sname = starbean.name;
                }
                else {
                    sname += "\n" + starbean.name;
                }
            }
            if (!string.IsNullOrEmpty(sname))
            {
                ui_StarName.text = sname;
            }
        }

        ui_MarkName.text = _info.name;
        ui_PointTxt.text = _info.pos.x + "," + _info.pos.y;
        
        SingletonTemplate<Res>.Singleton.SetImageSprite(ui_IconImage, _info.icon);
        ui_IconImage.SetNativeSize();

        ToolsEx.CreateTxtLink(ui_PointTxt, ui_UnderLine, onPointClick);

        // Only marks with a positive uId can be edited or deleted, so city rows (uId 0) show
        // neither button.
        ui_ModifyBtn.gameObject.SetActive(_info.uId>0);
        ui_DelBtn.gameObject.SetActive(_info.uId>0);

        // Paused for every row, then played only for the home city row before the per-user flag
        // exists, when the recorded map centre is at least 8 away after truncation to int (7.9
        // becomes 7 and does not count).
        Tipcom.doPause();
        Point home = SingletonEx<DataMgr>.Singleton.getMainCity().coord;
        if (_info.uId == 0 && _info.pos.x == home.x && _info.pos.y == home.y)//是home
        {
            if (!LocalPlayerPrefs.HasKey("backHome" + SingletonEx<DataMgr>.Singleton.user.userId))
            {
                int dis = (int)ToolsEx.getDistance(RegionMapManager.Singleton.RecordCenterCoord, home.pointToVec2());
                if (dis >= 8)
                {
                    if (Tipcom != null)
                    {
                        Tipcom.doPlay();
                    }
                }
            }
        }
    }

    /// <summary>
    /// 分享
    /// </summary>
    void shareClick()
    {
        SingletonEx<MapMarkCtr>.Singleton.showSharePanel(_info.name, _info.pos);
    }

    /// <summary>
    /// 修改
    /// </summary>
    void modifyClick()
    {
        SingletonEx<CommonCtr>.Singleton.showMapMarkModifyPanel(_info.ParseToMark());
    }

    /// <summary>
    /// 删除
    /// </summary>
    void delClick()
    {
        // Sends a remove request; the rows redraw only when MapMarkCtr later receives the map-mark
        // changed event.
        SingletonEx<MapMarkCtr>.Singleton.reqMapMark(_info.ParseToMark(), DataHandleType.remove);
    }

    /// <summary>
    /// 点击坐标跳转世界
    /// </summary>
    public void onPointClick()
    {
        moveToPos();
    }

    void moveToPos()
    {
        // Everything runs in the close callback, so nothing happens when MapMarkCtr has no open
        // view; the flag is stored, the map moves to the coordinate and shows its tile menu, then
        // the view is popped.
        SingletonEx<MapMarkCtr>.Singleton.closeView(
            () =>
            {
                if (ui_PointTxt.gameObject.getComponent<GuideNotice>()!=null)
                {
                    LocalPlayerPrefs.SetInt("backHome" + SingletonEx<DataMgr>.Singleton.user.userId, 1);
                }
                Vector2 pos = new Vector2(_info.pos.x, _info.pos.y);
                RegionMapManager.Singleton.toPositionToCoordinateAndShowTileMenu(pos);

                SingletonTemplate<UIMgr>.Singleton.PopView<MapMarkView>(false, null);
            });
    }
}
