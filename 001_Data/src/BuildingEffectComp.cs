/*
 * Fills one building-effect row: after AutoSetGoProperty runs on the given GameObject, it writes
 * the effect description and the current and next values into the row's three Text fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuildingEffectComp : ComponentEx
{
    public Text ui_BuildingEffect;
    public Text ui_BuildingEffextCurNum;
    public Text ui_BuildingEffectNextNum;

    public void DoStart(GameObject go,string effectDes,string curValue,string nextValue)
    {
        AutoSetGoProperty(this,go);
        ui_BuildingEffect.text = effectDes;
        ui_BuildingEffextCurNum.text = curValue;
        ui_BuildingEffectNextNum.text = nextValue;
    }
}
