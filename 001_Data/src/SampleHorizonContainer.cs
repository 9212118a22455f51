/*
 * Lays out cells left to right in a horizontal ScrollRect. setDatas places each cell with setRect,
 * stepping x by the cell width plus CellSpace, and then sizes the content. display turns
 * horizontalNormalizedPosition into the visible rectangle that each cell is tested against.
 * moveToIndex scrolls so that a chosen cell starts at the left edge.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class SampleHorizonContainer : SampleContainer
{
    public float CellSpace = 0;
    public float BeginOffset = 0;
    public float EndOffset = 0;

    protected override void setAnchor()
    {
        Scroll.vertical = false;
        Scroll.horizontal = true;

        RtContent.anchorMin = new Vector2(0, 1);
        RtContent.anchorMax = new Vector2(0, 1);
        RtContent.pivot = new Vector2(0, 1);
        foreach (var cell in this.mCells)
        {
            cell.setAnchor(new Vector2(0, 1), new Vector2(0, 1), new Vector2(0, 1));
        }
    }

    public override void display()
    {
        var Size = this.RtContent.sizeDelta;
        // X counts from the content's left edge. With content 1200 wide, a mask 400 wide and
        // position 0.5, x = 400.
        var showRect = new Rect((Size.x - MaskContent.sizeDelta.x) * Scroll.horizontalNormalizedPosition, 0, MaskContent.sizeDelta.x, MaskContent.sizeDelta.y);
        foreach (var cell in this.mCells)
        {
            cell.display(showRect, this.RtContent);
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
                pos += Vector2.right * BeginOffset;
            }

            cells[i].setRect(pos);

            // Width is the last cell's x plus its size plus EndOffset. Three cells 100 wide with
            // CellSpace 10 and BeginOffset 5 sit at 5, 115 and 225, giving 325 + EndOffset.
            if (i == cells.Count - 1)
            {
                mSize += pos;
                mSize += cells[i].getSize();
                mSize += Vector2.right * EndOffset;
            }
            else
            {
                pos += Vector2.right * (cells[i].getSize().x + CellSpace);
            }
        }
        RtContent.sizeDelta = mSize;
    }

    protected override void moveToIndex(int index)
    {
        Vector2 pos = this.mCells[index].getPos();
        // x is capped at content width minus mask width, and that cap is never below 0.
        pos.x = Mathf.Min(pos.x, Mathf.Max(0, RtContent.sizeDelta.x - MaskContent.sizeDelta.x));
        Vector2 newPos = new Vector2(-pos.x, pos.y);
        RtContent.anchoredPosition = newPos;
    }
}
