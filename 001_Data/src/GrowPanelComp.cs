/*
 * Sets the title text of a shared growth-panel cell after binding its fields.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 成长界面公用组件
/// </summary>
public class GrowPanelComp : ComponentEx
{
    public Text ui_CellTitleText;
    public void DoStart(GameObject go, string title)
    {
        AutoSetGoProperty(this, go);
        ui_CellTitleText.text = title;
    }

}
