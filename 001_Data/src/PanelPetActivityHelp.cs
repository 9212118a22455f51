/*
 * A help popup that shows the given text in a ZUIScrollText and hides its own object when closed.
 */
using UnityEngine;

public class PanelPetActivityHelp : BaseBehaviour
{
    public ZUIScrollText Content;

    public void Init(string content)
    {
        Content.SetText(content);
    }

    public void OnCloseBtnClick()
    {
        gameObject.SetActive(false);
    }
}
