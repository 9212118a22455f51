/*
 * Lays out cells in a vertical-scrolling grid with rowNum cells per row, then shows the ones
 * inside the visible band. setDatas must run first. It places every cell with setRect and sizes
 * the content. setAnchor pins the content and all cells to the top-left. display turns the
 * ScrollRect position into a visible rectangle measured down from the content top. moveToIndex and
 * gotoOffset scroll by writing the content's anchoredPosition y.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class SampleGridVerticalContainer : SampleContainer
{
    public float CellSpaceX = 0;
    public float CellSpaceY = 0;
    public float BeginOffset = 0;
    public float EndOffset = 0;

    public int rowNum = 4;

    protected override void setAnchor()
    {
        Scroll.vertical = true;
        Scroll.horizontal = false;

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
        // Y counts down from the content top. With content 1000 tall, a mask 400 tall and
        // verticalNormalizedPosition 0.25, y = 600 * 0.75 = 450.
        var showRect = new Rect(0,  (RtContent.sizeDelta.y - MaskContent.sizeDelta.y) * (1 - Scroll.verticalNormalizedPosition), MaskContent.sizeDelta.x, MaskContent.sizeDelta.y);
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
        // idx is one-based, so idx % rowNum reaches zero after each full row. With rowNum 4, the
        // wrap to a new row comes after the 4th, 8th and later cells.
        var idx = 1;
        for (int i = 0; i < cells.Count; i++)
        {
            if (i == 0)
            {
                pos += new Vector2(0, BeginOffset);
            }

            cells[i].setRect(pos);

            // Height is the last cell's y plus its height plus EndOffset. With rowNum 4, cells 100
            // tall, CellSpaceY 10, BeginOffset 20 and 9 cells, rows start at 20, 130 and 240, so
            // the height is 340 + EndOffset.
            if (i == cells.Count - 1)
            {
                mSize += pos;
                mSize.x += cells[i].getSize().x * rowNum;
                mSize.y += cells[i].getSize().y;
                mSize += Vector2.up * EndOffset;

                mSize += Vector2.right * CellSpaceX * (rowNum - 1);
            }
            else
            {
                if (idx % rowNum == 0)
                {
                    pos += Vector2.up * (cells[i].getSize().y + CellSpaceY);
                    pos.x = 0;
                }
                else
                {
                    pos += Vector2.right * (cells[i].getSize().x + CellSpaceX);
                }

            }

            idx++;
        }
        RtContent.sizeDelta = mSize;
    }

    protected override void moveToIndex(int index)
    {
        // The index is rounded down to its row's first cell, so index 6 with rowNum 4 becomes 4.
        // BeginOffset is taken off so the leading margin stays in view. y is capped at content
        // height minus mask height, and that cap is never below 0.
        index = index - (index % rowNum);
        Vector2 pos = this.mCells[index].getPos();
        pos.y = Mathf.Min(pos.y - BeginOffset, Mathf.Max(0, RtContent.sizeDelta.y - MaskContent.sizeDelta.y));
        RtContent.anchoredPosition = new Vector2(-pos.x, pos.y);
    }

    public override void gotoOffset(float offset)
    {
        base.gotoOffset(offset);
        offset = Mathf.Min(offset, Mathf.Max(0, RtContent.sizeDelta.y - MaskContent.sizeDelta.y));
        RtContent.anchoredPosition = new Vector2(RtContent.anchoredPosition.x, offset);
    }

    public override float getOffset()
    {
        return RtContent.anchoredPosition.y;
    }

    public void refreshIfVisible()
    {
        foreach (var cell in mCells)
        {
            cell.refreshIfVisible();
        }
    }
}
