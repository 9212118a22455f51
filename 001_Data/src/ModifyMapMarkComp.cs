/*
 * Edits a map mark's name and type in a form. DoStart hides the form, sets its texts and applies a
 * length limit from a config bean to the name field. display fills the form from a MapMark and
 * shows it, and sureClick writes the form back into that same MapMark object and sends it through
 * MapMarkCtr.
 */
using Data.Beans;
using Message;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 修改坐标标签
/// </summary>
public class ModifyMapMarkComp : ComponentEx
{
    public Transform ui_Content;
    public Text ui_StarTitle;
    public Text ui_PointTitle;
    public InputField ui_InputFieldMarkName;
    public Text ui_Placeholder;
    public ZUITable ui_TogPanel;
    public Text ui_NormalMarkTogTxt;
    public Text ui_GoodMarkTogTxt;
    public Text ui_BadMarkTogTxt;

    private Message.MapMark _mark;

    public GameObject go;

    public void DoStart(GameObject go)
    {
        this.AutoSetGoProperty(this, go);
        this.go = go;
        go.SetActive(false);

        displayLanguageContent();

        InputfieldComp comp = new InputfieldComp();

        comp.DoStart( ui_InputFieldMarkName.gameObject, ui_Placeholder );

        comp.limitLength = BeanFactory.getAnythingBean(185).value;

        ui_InputFieldMarkName.onEndEdit.AddListener(showPlaceHolder);

    }

    void showPlaceHolder( string str)
    {
        Debug.LogError("onEndEdit");
        // Re-enables the placeholder only when it is off and the field has lost focus, so it can
        // reappear once editing ends.
        if (!ui_Placeholder.enabled)
        {
            if ( !ui_InputFieldMarkName.isFocused )
            {
                ui_Placeholder.enabled = true;
            }
        }
    }

    public void displayLanguageContent()
    {
        ui_Placeholder.text = BeanFactory.getLanguageContent(20204);
        ui_NormalMarkTogTxt.text = BeanFactory.getLanguageContent(20198);
        ui_GoodMarkTogTxt.text = BeanFactory.getLanguageContent(20199);
        ui_BadMarkTogTxt.text = BeanFactory.getLanguageContent(20200);
    }


    /// <summary>
    /// 显示
    /// </summary>
    /// <param name="mark"></param>
    public void display(Message.MapMark mark)
    {
        _mark = mark;
        gameObject.SetActive(true);
        t_starDesBean starBean = BeanFactory.getStarDesBean(_mark.starId);
        ui_StarTitle.text = BeanFactory.getLanguageContent(20048) + ":" + string.Format(BeanFactory.getLanguageContent(20249), starBean != null ? starBean.name : string.Empty);
        ui_PointTitle.text = string.Format(BeanFactory.getLanguageContent(20332), _mark.pos.x + "," + _mark.pos.y);
        ui_InputFieldMarkName.text = _mark.name;
        // The tab index equals the enum value directly, since this bar has no all tab, unlike
        // MapMarkView where tabs are offset by one.
        ui_TogPanel.SetCurrentIndex((int)_mark.type);
        showPlaceHolder("");
    }

    /// <summary>
    /// 修改确认
    /// </summary>
    public void sureClick()
    {
        // Does nothing before display has stored a mark.
        if (_mark != null)
        {
            _mark.name = ui_InputFieldMarkName.text;
            _mark.type = (MapMarkTypeEnum)ui_TogPanel.CurrentIndex;

            DataHandleType dataType = DataHandleType.modify;
            // A mark with uId 0 is sent as an add, any other uId as a modify.
            if (_mark.uId == 0)
            {
                dataType = DataHandleType.add;
            }
            SingletonEx<MapMarkCtr>.Singleton.reqMapMark(_mark, dataType);
        }
    }
}
