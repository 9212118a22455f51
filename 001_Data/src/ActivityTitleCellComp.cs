/*
 * Shows one activity's name in a selectable title cell of the activity list and reports clicks on
 * it to the activity controller. DoStart binds the UI fields and hooks the background's Button to
 * click. origin_Start stores the t_activityBean passed as the first parameter and shows its name.
 * setSelect and setTip are then called from outside to restyle the cell and toggle its tip marker.
 */
using Data.Beans;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ActivityTitleCellComp : ComponentEx
{
    public UnityEngine.UI.Text ui_TitleCellText;
    public UnityEngine.UI.Image ui_TitleTip;
    public UnityEngine.UI.Image ui_TilteCellBg;
    private t_activityBean curBean;

    public ActivityTitleCellComp()
    {
    }

    public override void DoStart(GameObject go, params object[] param)
    {
        base.DoStart(go, new object[0]);
        base.AutoSetGoProperty<ActivityTitleCellComp>(this, go, param);
        // The click handler sits on the Button of the background image, so the whole cell
        // background acts as the button.
        this.ui_TilteCellBg.gameObject.getComponent<UnityEngine.UI.Button>().onClick.AddListener(new UnityAction(this.click));
    }

    public override void origin_Start(params object[] param)
    {
        base.origin_Start(param);
        // curBean is set only when the first parameter is a t_activityBean. setSelect and click
        // both read curBean, so they need this to have happened first.
        if (param != null && param.Length > 0 && param[0] is t_activityBean)
        {
            this.curBean = param[0] as t_activityBean;
            this.ui_TitleCellText.text = this.curBean.name;
        }
    }

    public void setSelect(int selectId)
    {
        // Selection is matched by t_id. The selected and unselected sprite pair is the same one
        // AnnouncementTitleComp uses.
        if (selectId == this.curBean.t_id)
        {
            this.ui_TitleCellText.color = Color.white;
            SingletonTemplate<Res>.Singleton.SetImageSprite(this.ui_TilteCellBg, "youjian_beijing2");
        }
        else
        {
            this.ui_TitleCellText.color = ColorEx.blueNormal;
            SingletonTemplate<Res>.Singleton.SetImageSprite(this.ui_TilteCellBg, "youjian_beijing1");
        }
    }

    public void setTip(bool isShow)
    {
        this.ui_TitleTip.gameObject.SetActive(isShow);
    }

    public void click()
    {
        SingletonEx<ActivityCtr>.Singleton.onActivitySelected(this.curBean);
    }
}
