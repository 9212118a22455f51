/*
 * Stacks cells top to bottom in a vertical ScrollRect, centred horizontally. setDatas places every
 * cell and sizes the content. display converts the scroll position into a band measured down from
 * the top, has each cell test itself against it, and records BottomIndex. moveToIndex scrolls a
 * cell to the top, and moveToPosCallback forwards to that cell.
 */
using UnityEngine;
using System.Collections.Generic;

public class SampleVerticalContainer : SampleContainer
{
    public float CellSpace = 0;
    public float BeginOffset = 0;
    public float EndOffset = 0;
    public int BottomIndex = 0;     //底部显示idx

    #region Override Methods

    protected override void setAnchor()
    {
        Scroll.vertical = true;
        Scroll.horizontal = false;

        RtContent.anchorMin = new Vector2(0.5f, 1);
        RtContent.anchorMax = new Vector2(0.5f, 1);
        RtContent.pivot = new Vector2(0.5f, 1);
        foreach (var cell in this.mCells)
        {
            cell.setAnchor(new Vector2(0.5f, 1), new Vector2(0.5f, 1), new Vector2(0.5f, 1));
        }
    }

    public override void display()
    {
        var showRect = new Rect(0,  (RtContent.sizeDelta.y - MaskContent.sizeDelta.y) * (1 - Scroll.verticalNormalizedPosition), MaskContent.sizeDelta.x, MaskContent.sizeDelta.y);
        foreach (var cell in this.mCells)
        {
            cell.display(showRect, this.RtContent);
            // Cells are visited in list order, so BottomIndex ends as the Index of the last shown
            // cell. If no cell is shown, BottomIndex keeps its old value.
            if (cell.IsShow)
            {
                BottomIndex = cell.Index;
            }
        }
    }

    public override void setDatas(List<SampleCell> cells)
    {
        base.setDatas(cells);
        //先设置偏移量，便于计算总的宽高以及cell的大小显示
        Vector2 pos = Vector2.zero;
        Vector2 mSize = Vector2.zero;
        for (int i = 0; i < cells.Count; i++)
        {
            if (i == 0)
            {
                pos += Vector2.up * BeginOffset;
            }

            cells[i].setRect(pos);

            // Height is the last cell's y plus its size plus EndOffset. Three cells 80 tall with
            // CellSpace 10 and BeginOffset 0 sit at 0, 90 and 180, giving 260 + EndOffset.
            if (i == cells.Count - 1)
            {
                mSize += pos;
                mSize += cells[i].getSize();
                mSize += Vector2.up * EndOffset;
            }
            else
            {
                pos += Vector2.up * (cells[i].getSize().y + CellSpace);
            }
        }
        RtContent.sizeDelta = mSize;
    }

    protected override void moveToIndex(int index)
    {
        Vector2 pos = this.mCells[index].getPos();
        // BeginOffset is taken off so the leading margin stays visible. y is capped at content
        // height minus mask height, and that cap is never below 0.
        pos.y = Mathf.Min(pos.y - BeginOffset, Mathf.Max(0, RtContent.sizeDelta.y - MaskContent.sizeDelta.y));
        Vector2 newPos = new Vector2(-pos.x, pos.y);
        RtContent.anchoredPosition = newPos;
    }

    public override void moveToPosCallback(int index)
    {
        this.mCells[index].moveToPosCallback();
    }

    #endregion

    public void refreshIfVisible()
    {
        foreach (var cell in mCells)
        {
            cell.refreshIfVisible();
        }
    }

}
