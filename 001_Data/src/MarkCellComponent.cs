/*
 * Fills one row of the union mark list from a UnionMarkInfo and routes its clicks. initData shows
 * the owner, name, coordinates and time, and turns the coordinate text into a link. It picks the
 * button label by whether the user holds the mark right. The button opens the mark detail view.
 * The coordinate link first asks for confirmation, then closes the mark and union views and moves
 * the region map to that point.
 */
using UnityEngine;
using UnityEngine.UI;
using Message;

public class MarkCellComponent : ComponentEx {
    #region view object
    public Text ui_UserName;
    public Text ui_MarkName;
    public Text ui_coordTxt;
    public Text ui_Underline;
    public Text ui_MarkTime;
    public Button ui_MangeBtn;
    public Text ui_MangeBtnTxt;
    #endregion
    
    private UnionMarkInfo _info;

    public void DoStart(GameObject go) {
        AutoSetGoProperty(this, go);
        ui_MangeBtn.onClick.AddListener(showMarkDetailPanel);
    }

    public void initData(UnionMarkInfo info) {
        _info = info;
        ui_UserName.text = info.userName;
        ui_MarkName.text = info.markName;
        ui_coordTxt.text = info.point.x + "," + info.point.y;
        // The link callback onPointClick reads _info, so _info must already be stored above this
        // line.
        ToolsEx.CreateTxtLink(ui_coordTxt, ui_Underline, onPointClick);
        ui_MarkTime.text = ToolsEx.coverttoDatetimeStr(info.markTime.ToString());
        if (ToolsEx.hasUnionRight(ToolsEx.UnionRightType.mark)) {
            ui_MangeBtnTxt.text = BeanFactory.getLanguageContent(20094);
        } else {
            ui_MangeBtnTxt.text = BeanFactory.getLanguageContent(20095);
        }
    }

    public void showMarkDetailPanel() {
        SingletonEx<CommonCtr>.Singleton.showUnionMarkDetailView(_info, false);
    }

    public void onPointClick() {
        SingletonEx<CommonCtr>.Singleton.ShowThirdView<string>(BeanFactory.getLanguageContent(20001), string.Format(BeanFactory.getLanguageContent(10085), _info.point.x + "", _info.point.y + ""), PopupBtnType.SingleBtn,
                null, moveToPos, null, null, null);
    }

    /// <summary>
    /// Runs only as the confirm callback of the popup from onPointClick: closes the mark list and
    /// union main views, then centres the region map on the mark's point and shows its tile menu.
    /// </summary>
    private void moveToPos() {
        SingletonEx<UnionMarkCtr>.Singleton.closeView();
        SingletonEx<UnionMainCtr>.Singleton.closeView();
        Vector2 targvect = new Vector2(_info.point.x, _info.point.y);
        RegionMapManager.Singleton.toPositionToCoordinateAndShowTileMenu(targvect);
    }
}
