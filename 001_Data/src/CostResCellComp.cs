/*
 * Renders one cost row: the icon for curRes.curType and the text "chosen/stock", with the stock
 * part tinted.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Message;

public class CostResCellComp : ComponentEx {

    public Image ui_ResIconImage;

    public Text ui_ResNumText;


    public void DoStart(GameObject go, ShuhuiResComp curRes) {
        AutoSetGoProperty(this, go);

        SingletonTemplate<Res>.Singleton.SetImageSprite(ui_ResIconImage, ToolsEx.getResImageName(curRes.curType));
        // curResNum is the amount picked on the slider and curResTotal is the stock held.
        ui_ResNumText.text = curRes.curResNum + "<color=#8DD0FF>/" + curRes.curResTotal + "</color>";
    }






}
