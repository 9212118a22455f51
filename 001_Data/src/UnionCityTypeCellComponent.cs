/*
 * Builds one row of the city-type filter: a guard config entry's small icon, land name, level, the
 * count of cities of that type and a toggle. The toggle reports to UnionPowerCtr to add the type
 * to the selected set or remove it. The count starts at 0 and is filled later through SetTypeNum.
 * Toggling while the count is 0 is ignored, so SetTypeNum re-sends the current toggle state once a
 * count exists.
 */
using UnityEngine;
using UnityEngine.UI;
using Data.Beans;

public class UnionCityTypeCellComponent : ComponentEx {
    public Toggle ui_TypeToggle;
    public Image ui_TypeIcon;
    public Text ui_TypeName;
    public Text ui_LvTxt;
    public Text ui_TypeNum;
    private t_guardBean _bean;

    /// <summary>
    /// Public because the view reads it to add one per matching city before calling SetTypeNum.
    /// </summary>
    public int _typeNum;

    public void DoStart(GameObject go, t_guardBean bean) {
        this.AutoSetGoProperty(this, go);
        _bean = bean;
        _typeNum = 0;
        t_landNameBean info = BeanFactory.getLandNameBeanById(_bean.t_id);
        t_icon_buildingBean iconInfo = BeanFactory.getIconBuildingBean(_bean.t_id);
        // If either config entry is missing, the row keeps its prefab texts and no listener is
        // attached, so its toggle never reports a selection.
        if (info == null || iconInfo == null) {
            return;
        }
        SingletonTemplate<Res>.Singleton.SetImageSprite(ui_TypeIcon, iconInfo.iconSmall);
        ui_TypeName.text = info.name;
        ui_LvTxt.text = "Lv." + _bean.landLv;
        ui_TypeNum.text = _typeNum.ToString();
        // Reset before the listener is added, so this initial change does not reach togChanged.
        ui_TypeToggle.isOn = false;
        ui_TypeToggle.onValueChanged.AddListener(togChanged);
    }
    public void togChanged(bool isTog) {
        // Types with no cities never enter the controller's selected set, even when their toggle
        // is on.
        if (_typeNum == 0) {
            return;
        }
        SingletonEx<UnionPowerCtr>.Singleton.changeSelectedCityType(_bean.t_id, isTog);
    }

    /// <summary>
    /// 设置类型的数量
    /// </summary>
    /// <param name="num"></param>
    public void SetTypeNum(int num) {
        _typeNum = num;
        ui_TypeNum.text = _typeNum.ToString();
        //显示时，才调用。此时，Toggle已经默认勾选，设置数量时，要重新调用，通知接口
        togChanged(ui_TypeToggle.isOn);
    }

    /// <summary>
    /// 设置统一状态
    /// </summary>
    /// <param name="status"></param>
    public void setTogStatus(bool status) {
        // Changing isOn here fires togChanged through the listener, which still ignores rows whose
        // count is 0.
        if (ui_TypeToggle != null) {
            ui_TypeToggle.isOn = status;
        }
    }
}
