/*
 * An add-on that colours sourceGraphic through the title's hooks, using SelectColor when selected
 * and UnselectColor when unselected. sourceGraphic must be assigned. It reacts to every
 * OnUnselect, including those under lockView.
 */
using UnityEngine;
using UnityEngine.UI;

public class ZUITitleChangeColorExtend : ZUITableTitleExtend
{
    //在选中或者取消选中的时候改变此物体的颜色
    public Graphic sourceGraphic;

    public Color SelectColor = Color.gray;
    public Color UnselectColor = Color.white;

    public override void OnSelected()
    {
        base.OnSelected();

        sourceGraphic.color = SelectColor;
    }

    public override void OnUnselected()
    {
        base.OnUnselected();
        sourceGraphic.color = UnselectColor;
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        sourceGraphic = null;
    }
}
