/*
 * A tab title that restyles up to three optional parts. Label takes SelectedColor or NormalColor.
 * Back switches between SelectedSprite and NormalSprite. ChangeImg turns white when selected and
 * takes ChangeColor when not. Any part left empty is skipped.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ZUITitleChangeText : ZUITableTitle
{
    public Text Label;
    public Image Back;
    public Sprite NormalSprite;
    public Sprite SelectedSprite;
    public Image ChangeImg;
    public Color ChangeColor;

    //选中和不选中的默认色调
    public Color NormalColor = Color.white;
    public Color SelectedColor = Color.yellow;

    public override void Select()
    {
        base.Select();
        if (Label != null)
            Label.color = SelectedColor;

        if (Back != null)
            Back.sprite = SelectedSprite;

        if (ChangeImg != null)
        {
            ChangeImg.color = Color.white;
        }

    }

    public override void UnSelect()
    {
        base.UnSelect();
        if (Label != null)
            Label.color = NormalColor;

        if (Back != null)
            Back.sprite = NormalSprite;

        // ChangeColor has no default in code, so unless it is set in the Inspector it is
        // transparent black.
        if (ChangeImg != null)
        {
            ChangeImg.color = ChangeColor;
        }
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        if (this.Label != null)
        {
            Label = null;
        }

        if (Back != null)
        {
            Back = null;
        }
        if (ChangeImg != null)
        {
            ChangeImg = null;
        }


    }

}
