/*
 * Shows a scrolling text tip. DoStart binds and hides the object, and displayText sets the text,
 * activates it and binds a new PopUpViewComp to the background.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextTipView : ComponentEx
{
    public ZUIScrollText ui_contentText;

    public Transform ui_bgImage;

    private PopUpViewComp comp;

    public GameObject go;
    public void DoStart(GameObject go)
    {
        AutoSetGoProperty(this, go);
        this.go = go;
        this.go.SetActive(false);
    }

    public void displayText(string content)
    {
        ui_contentText.SetText(content);
        gameObject.SetActive(true);

        comp = new PopUpViewComp();
        comp.DoStart(ui_bgImage.gameObject);
    }
}
