/*
 * Stores one popup's title, content, button labels, button type, yes/no callbacks and the Graphic
 * that displays it. PutBack only deactivates that Graphic and keeps the reference.
 */
using UnityEngine;
using UnityEngine.UI;

internal class PopupItem
{
    public string Title = "Title";
    public string Content = "This is default content";
    public string StrBtnYes = null;
    public string StrBtnNo = null;
    public PopupBtnType mType = PopupBtnType.DoubleBtn;
    public PopupCallBack callbackYes;
    public PopupCallBack callbackNo;
    public Graphic View = null;

    public PopupItem(string title, string content, PopupBtnType type)
    {
        Title = title;
        Content = content;
        mType = type;
    }

    public void PutBack()
    {
        if (View != null)
        {
            View.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Destroys the view and clears the reference, so a second call, or a later PutBack, does
    /// nothing.
    /// </summary>
    public void Hide()
    {
        if (View != null)
        {
            GameObject.Destroy(View.gameObject);
            View = null;
        }
    }
}
