/*
 * A tab title that sets sourceGraphic to SelectColor on Select and UnselectColor on UnSelect,
 * after the base logic. sourceGraphic must be assigned.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ZUITitleChangeColor : ZUITableTitle
{
    //在选中或者取消选中的时候改变此物体的颜色
    public Graphic sourceGraphic;

    public Color SelectColor = Color.gray;
    public Color UnselectColor = Color.white;


    public override void Select()
    {
        base.Select();
        sourceGraphic.color = SelectColor;
    }

    public override void UnSelect()
    {
        // The colour changes even when base.UnSelect returns early under lockView.
        base.UnSelect();
        sourceGraphic.color = UnselectColor;
    }

    public override void OnDestroy()
    {
		base.OnDestroy();
        sourceGraphic = null;
	}
}
