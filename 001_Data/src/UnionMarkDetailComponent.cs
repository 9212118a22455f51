/*
 * Shows the details of one union mark and can request its removal. DoStart binds and hides the
 * panel, enables wrapping for the description and sets the localized titles. showDetailData stores
 * the mark, fills in the owner, job, name, point and description, then shows the panel. deletemark
 * reuses that stored mark to send a cancel request through UnionMarkCtr.
 */
using UnityEngine;
using UnityEngine.UI;
using Message;

public class UnionMarkDetailComponent : ComponentEx {
    #region view object
    public Text ui_UserNameTitle;
    public Text ui_UserNameTxt;
    public Text ui_JobTxt;
    public Text ui_markNameTitle;
    public Text ui_PointTitle;
    public Text ui_DesTitle;
    public Text ui_MarkTxt;
    public Text ui_Point;
    public Text ui_Des;
    public GameObject go;
    #endregion

    private UnionMarkInfo _info;
    public void DoStart(GameObject go) {
        AutoSetGoProperty(this, go);
        this.go = go;
        go.SetActive(false);
        ui_Des.horizontalOverflow = HorizontalWrapMode.Wrap;
        displayLanguageContent();
    }

    public void displayLanguageContent() {
        ui_UserNameTitle.text = BeanFactory.getLanguageContent(20097);
        ui_markNameTitle.text = BeanFactory.getLanguageContent(20098);
        ui_PointTitle.text = BeanFactory.getLanguageContent(20091);
        ui_DesTitle.text = BeanFactory.getLanguageContent(20099);
    }

    public void showDetailData(UnionMarkInfo info, bool isGuest = false) {
        _info = info;
        ui_UserNameTxt.text = _info.userName;
        ui_JobTxt.text = ToolsEx.getUnionJobStr(_info.type);
        ui_MarkTxt.text = _info.markName;
        ui_Point.text = _info.point.x + "," + _info.point.y;
        ui_Des.text = _info.markDes;
        gameObject.SetActive(true);
    }

    public void deletemark() {
        // Does nothing before showDetailData has stored a mark. The cancel request carries the
        // mark's star and point, with an empty name and description.
        if (_info!=null) {
            SingletonEx<UnionMarkCtr>.Singleton.reqHandlerUnionMark(_info.starId, _info.point, string.Empty, string.Empty, true);
        }
    }
}
