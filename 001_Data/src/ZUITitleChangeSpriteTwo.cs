/*
 * A tab title that drives two images together. On Select, sourceImage and sourceImageTwo get
 * SelectedSpriteOne and SelectedSpriteTwo; on UnSelect they get the matching UnSelect sprites.
 * Both images must be assigned.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ZUITitleChangeSpriteTwo : ZUITableTitle
{
    public Image sourceImage;
    public Image sourceImageTwo;

    public Sprite SelectedSpriteOne;
    public Sprite UnSelectSpriteOne;

    public Sprite SelectedSpriteTwo;
    public Sprite UnSelectSpriteTwo;

    public override void Select()
    {
        base.Select();

        sourceImage.sprite = SelectedSpriteOne;
        sourceImageTwo.sprite = SelectedSpriteTwo;
    }

    public override void UnSelect()
    {
        base.UnSelect();

        sourceImage.sprite = UnSelectSpriteOne;
        sourceImageTwo.sprite = UnSelectSpriteTwo;
    }

    public override void OnDestroy()
    {
        // Drops the image and sprite references after the base has cleared the owner and hooks.
        base.OnDestroy();

        sourceImage = null;
        sourceImageTwo = null;
        SelectedSpriteOne = null;
        UnSelectSpriteOne = null;
        SelectedSpriteTwo = null;
        UnSelectSpriteTwo = null;

    }
}
