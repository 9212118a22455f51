/*
 * A tab title that sets sourceImage's sprite to SelectedSprite on Select and UnSelectSprite on
 * UnSelect, after the base logic. This also happens for UnSelect calls made under lockView.
 * sourceImage must be assigned.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ZUITitleChangeSprite : ZUITableTitle
{
    public Image sourceImage;
    public Sprite SelectedSprite;
    public Sprite UnSelectSprite;

    public override void Select()
    {
        base.Select();
        sourceImage.sprite = SelectedSprite;
    }

    public override void UnSelect()
    {
        base.UnSelect();
        sourceImage.sprite = UnSelectSprite;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        sourceImage = null;
        SelectedSprite = null;
        UnSelectSprite = null;
    }

}
