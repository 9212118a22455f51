/*
 * A tab title that shows sourceImage when selected and hides it when unselected.
 */
using UnityEngine;
using UnityEngine.UI;

public class ZUITitleEnableImage :ZUITableTitle
{
    public Image sourceImage;


    // Use this for initialization
    void Start()
    {
        // If sourceImage is left empty, Start falls back to this object's Image. Calls made before
        // Start therefore need sourceImage assigned.
        if (this.sourceImage == null)
        {
            sourceImage = this.GetComponent<Image>();
        }
    }

    public override void Select()
    {
        base.Select();
        sourceImage.enabled = true;

    }

    public override void UnSelect()
    {
        base.UnSelect();

        sourceImage.enabled = false;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        sourceImage = null;
    }
}
