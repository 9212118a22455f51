using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 横向翻页：每个内容子节点为一页
/// </summary>
public class ScrollPage : MonoBehaviour
{
    public Action<int, int> OnPageChanged;
    public int currentPageIndex;

    int pageCount
    {
        get
        {
            ScrollRect scroll = GetComponent<ScrollRect>();
            // Without a ScrollRect or content, this object's own children are counted.
            Transform content = scroll != null && scroll.content != null ? scroll.content : transform;
            int count = 0;
            for (int i = 0; i < content.childCount; i++)
            {
                // Only active children count, so hidden pages take no slot.
                if (content.GetChild(i).gameObject.activeSelf)
                {
                    count++;
                }
            }
            return count;
        }
    }

    public void reset()
    {
        currentPageIndex = 0;
        setPosition(0f);
    }

    public void changePage(int index, bool isSmooting = true)
    {
        int count = pageCount;
        // The index is clamped to the page range; with 0 pages it becomes 0.
        currentPageIndex = Mathf.Clamp(index, 0, Mathf.Max(0, count - 1));
        // The position is index / (count - 1). Example: with 4 pages, page 2 gives 0.667. With one
        // page or none it is 0, which avoids dividing by zero.
        setPosition(count > 1 ? (float)currentPageIndex / (count - 1) : 0f);
        if (OnPageChanged != null)
        {
            OnPageChanged(count, currentPageIndex);
        }
    }

    void setPosition(float normalized)
    {
        ScrollRect scroll = GetComponent<ScrollRect>();
        if (scroll != null)
        {
            scroll.horizontalNormalizedPosition = normalized;
        }
    }
}
