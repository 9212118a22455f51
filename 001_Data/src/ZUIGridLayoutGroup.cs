/*
 * Places active children in a grid itself, by columns; this runs in every LateUpdate while
 * AutoLayout is set, and SetLayoutAndClose lays out once and stops. Inactive children leave no
 * gap.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 网格排列：AutoLayout 时每帧排一次，SetLayoutAndClose 排完即停
/// </summary>
public class ZUIGridLayoutGroup : GridLayoutGroup
{
    public bool AutoLayout = true;

    void LateUpdate()
    {
        if (AutoLayout)
        {
            layout();
        }
    }

    public void SetLayoutAndClose()
    {
        layout();
        AutoLayout = false;
    }

    void layout()
    {
        // constraintCount is taken as the column count whatever the constraint setting; a value
        // below 1 counts as 1.
        int columns = Mathf.Max(1, constraintCount);
        int index = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (!child.gameObject.activeSelf)
            {
                continue;
            }
            int col = index % columns;
            int row = index / columns;
            // Cell centres are measured from the top-left, with y going down: padding 0, cell
            // 100x50 and spacing 10 put the fifth child in 3 columns (col 1, row 1) at (160, -85).
            child.localPosition = new Vector3(
                padding.left + col * (cellSize.x + spacing.x) + cellSize.x * 0.5f,
                -(padding.top + row * (cellSize.y + spacing.y) + cellSize.y * 0.5f),
                0f);
            index++;
        }
    }
}
