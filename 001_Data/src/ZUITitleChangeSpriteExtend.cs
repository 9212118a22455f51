/*
 * An add-on that swaps sourceImage's sprite through the sibling title's hooks. It uses
 * SelectedSprite on OnSelect and UnSelectSprite on OnUnselect. sourceImage must be assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class ZUITitleChangeSpriteExtend : ZUITableTitleExtend
{
    public Image sourceImage;
    public Sprite SelectedSprite;
    public Sprite UnSelectSprite;

    public override  void OnSelected()
    {
        base.OnSelected();

        sourceImage.sprite = SelectedSprite;
    }

    public override void OnUnselected()
    {
        base.OnUnselected();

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
