/*
 * Binds a cloned tip row and shows one piece of the split tip text.
 */
using UnityEngine;
using UnityEngine.UI;



//提示条目tipCell
public class TipCellComponet : ComponentEx
{
    //提示内容文本
    public Text ui_contentText;

    public void DoStart(GameObject go,string str)
    {
        AutoSetGoProperty(this, go);
        ui_contentText.text = str;
    }
}
