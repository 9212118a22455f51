/*
 * Binds one map-tag category row. The label text id is 30130 for smallbuildTagKey, 30131 for
 * bigbuildTagKey, and 0 otherwise. The toggle starts on when the category key is absent from the
 * model's hidden-tag string. Each flip passes ison to SettingModel.setBuildTag, so turning a row
 * off hides that category's tags on the region map.
 */
using UnityEngine;
using UnityEngine.UI;
using DarkTonic.MasterAudio;

public class TagCellComponet : ComponentEx
{
    public Toggle ui_TagTog;
    public Text ui_TagTogTxt;

    private string _data;

    public void DoStart(GameObject go, string data)
    {
        AutoSetGoProperty(this, go);

        _data = data;

        int txtId = 0;

        if (_data == SettingModel.smallbuildTagKey)
        {
            txtId = 30130;
        }
        else if (_data == SettingModel.bigbuildTagKey)
        {
            txtId = 30131;
        }


        ui_TagTogTxt.text = BeanFactory.getLanguageContent(txtId);

        ui_TagTog.isOn = !SingletonEx<SettingCtr>.Singleton.Model.IsHasTagType(_data);
        ui_TagTog.onValueChanged.AddListener(valueChanged);

        ToolsEx.setTogTextColor(ui_TagTogTxt, ui_TagTog.isOn);
    }

    private void valueChanged(bool ison)
    {
        ToolsEx.setTogTextColor(ui_TagTogTxt, ui_TagTog.isOn);

        SingletonEx<SettingCtr>.Singleton.Model.setBuildTag(_data,ison);
    }
}
