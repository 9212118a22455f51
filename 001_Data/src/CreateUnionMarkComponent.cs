/*
 * Drives the form for creating a union mark on a given star and map point. DoStart binds the view
 * fields and sets the localized labels. It also wraps both input fields in InputfieldComp
 * instances, with length limits taken from config beans 186 and 187. init stores the target star,
 * point and name, clears both inputs and shows the panel. onSureClicl then checks the mark cap and
 * the caller's mark right before sending the request through UnionMarkCtr, so init must run before
 * onSureClicl is called.
 */
using UnityEngine;
using UnityEngine.UI;
using Message;

public class CreateUnionMarkComponent : ComponentEx {
    #region view object
    public Transform ui_ContentPanel;
    public Text ui_MarkTitle;
    public Text ui_MarkDesTitle;
    public InputField ui_InputFieldName;
    public InputField ui_InputFieldDes;
    public Text ui_TargTxt;
    public Text ui_pointTxt;
    #endregion

    private int _starId;
    private Point _point;
    private string _targName;
    private PopUpViewComp comp;
    public GameObject go;

    public void DoStart(GameObject go) {
        AutoSetGoProperty(this, go);
        this.go = go;
        displayLanguageContent();
        InputfieldComp nameinput = new InputfieldComp();
        nameinput.DoStart(ui_InputFieldName.gameObject);
        nameinput.limitLength = BeanFactory.getAnythingBean(186).value;
        InputfieldComp desinput = new InputfieldComp();
        desinput.DoStart(ui_InputFieldDes.gameObject);
        desinput.limitLength = BeanFactory.getAnythingBean(187).value;
        comp = new PopUpViewComp();
    }

    public void displayLanguageContent() {
        ui_InputFieldName.placeholder.GetComponent<Text>().text = BeanFactory.getLanguageContent(20306);
        ui_InputFieldDes.placeholder.GetComponent<Text>().text = BeanFactory.getLanguageContent(20305);
        ui_MarkTitle.text = BeanFactory.getLanguageContent(20098);
        ui_MarkDesTitle.text = BeanFactory.getLanguageContent(20099);
    }

    public void init(int starId, Point point, string targName) {
        _starId = starId;
        _point = point;
        _targName = targName;
        ui_TargTxt.text = BeanFactory.getLanguageContent(20101) + targName;
        ui_pointTxt.text = point.x + "," + point.y;
        ui_InputFieldName.text = string.Empty;
        ui_InputFieldDes.text = string.Empty;
        gameObject.SetActive(true);
    }

    public void onSureClicl() {
        // Blocks creation once the union already holds at least as many marks as config bean 70
        // allows; a null list counts as room available.
        if (SingletonEx<DataMgr>.Singleton.user.myUnion.markInfoList != null && SingletonEx<DataMgr>.Singleton.user.myUnion.markInfoList.Count>=BeanFactory.getAnythingBean(70).value) {
            SingletonEx<CommonCtr>.Singleton.view.AddNotify(BeanFactory.getLanguageContent(20102));
            return;
        }
        // Sends only when the user belongs to a union (non-zero unionId) and holds the mark right;
        // otherwise nothing is sent and only the job type is logged.
        if (SingletonEx<DataMgr>.Singleton.user.myUnion.unionId!=0 && ToolsEx.hasUnionRight(ToolsEx.UnionRightType.mark)) {
            string markName = ui_InputFieldName.text;
            // An empty name falls back to the target name stored by init.
            if (string.IsNullOrEmpty(markName)) {
                markName = _targName;
            }
            // iscancel false marks this as a creation; UnionMarkDetailComponent.deletemark sends
            // the same request with true.
            SingletonEx<UnionMarkCtr>.Singleton.reqHandlerUnionMark(_starId, _point, markName, ui_InputFieldDes.text, false);
        } else {
            Debug.LogError("DataMgr.Singleton.user.myUnion.type=== "+ SingletonEx<DataMgr>.Singleton.user.myUnion.unionJobType);
        }
    }
}
