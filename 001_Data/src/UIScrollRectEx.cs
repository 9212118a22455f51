/*
 * Lays out a scroll list's visible children end to end along its scroll axis and sizes the content
 * node to their total length. childList holds the layout order: ReListChildern refills it from the
 * content's active children, AddItemAt inserts into it, and Reposition and goToIndex read it.
 * Offsets are read and set through the content's anchoredPosition, clamped to the scrollable
 * range. Every change, from the ScrollRect or from GotoOffset, runs onValueChanged, which fires
 * onScolling and, at the end of the list, onScollBottom.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 滚动列表：把内容节点下的子项按滚动方向依次排开，记录与跳转滚动位置
/// </summary>
public class UIScrollRectEx : MonoBehaviour
{
    public List<GameObject> childList = new List<GameObject>();
    public float CellSpace;
    public float BeginOffset;
    public bool DisableInvisileObj = true;
    public Action onScolling;
    public Action onScollBottom;

    ScrollRect mScrollRect;
    bool mListening;

    ScrollRect scrollRect
    {
        get
        {
            // The ScrollRect is looked up lazily, and the listener is attached once, on the first
            // successful lookup, so ScrollRect changes reach onValueChanged.
            if (mScrollRect == null)
            {
                mScrollRect = GetComponent<ScrollRect>();
                if (mScrollRect != null && !mListening)
                {
                    mListening = true;
                    mScrollRect.onValueChanged.AddListener(onValueChanged);
                }
            }
            return mScrollRect;
        }
    }

    bool isVertical
    {
        // The list is vertical unless the ScrollRect scrolls horizontally only; with no ScrollRect
        // it is vertical.
        get { return scrollRect == null || scrollRect.vertical || !scrollRect.horizontal; }
    }

    /// <summary>
    /// 内容节点：ScrollRect 指定的，否则为自身及下两层中子节点最多的那个
    /// </summary>
    public RectTransform ContentView
    {
        get
        {
            if (scrollRect != null && scrollRect.content != null)
            {
                return scrollRect.content;
            }
            // Fallback search over self, children and grandchildren, where >= lets later nodes win
            // ties. Example: if self has 2 children, a child has 5 and that child's grandchild has
            // 5, the grandchild wins. If nothing below has children, self is returned, and the
            // offset methods treat that as no content.
            Transform best = transform;
            foreach (Transform child in transform)
            {
                if (child.childCount > 0 && child.childCount >= best.childCount)
                {
                    best = child;
                }
                foreach (Transform grandChild in child)
                {
                    if (grandChild.childCount > 0 && grandChild.childCount >= best.childCount)
                    {
                        best = grandChild;
                    }
                }
            }
            return best as RectTransform;
        }
    }

    public bool ScrollAble
    {
        get { return scrollRect == null || scrollRect.enabled; }
        set
        {
            if (scrollRect != null)
            {
                scrollRect.enabled = value;
            }
        }
    }

    public int Count
    {
        get { return childList.Count; }
    }

    public List<GameObject> GetListObj()
    {
        return childList;
    }

    /// <summary>
    /// 重新收集内容节点下显示中的子项
    /// </summary>
    public void ReListChildern()
    {
        childList.Clear();
        Transform content = ContentView;
        if (content == null)
        {
            return;
        }
        for (int i = 0; i < content.childCount; i++)
        {
            GameObject child = content.GetChild(i).gameObject;
            // Only objects that are active themselves are kept, in sibling order.
            if (child.activeSelf)
            {
                childList.Add(child);
            }
        }
    }

    /// <summary>
    /// 加入一项，index 为 -1 时加在末尾
    /// </summary>
    public void AddItemAt(GameObject item, int index)
    {
        Transform content = ContentView;
        if (content != null && item.transform.parent != content)
        {
            item.transform.SetParent(content, false);
        }
        // Removing first prevents a duplicate entry, but it also shifts indices. For example,
        // moving the first of 3 items to index 2 leaves 2 entries, so the item is appended.
        childList.Remove(item);
        if (index < 0 || index >= childList.Count)
        {
            childList.Add(item);
            item.transform.SetAsLastSibling();
        }
        else
        {
            childList.Insert(index, item);
            // The sibling index is set to the list index, so list order and hierarchy order match
            // while the content holds only listed children.
            item.transform.SetSiblingIndex(index);
        }
    }

    public void EnableAllChildren()
    {
        foreach (GameObject child in childList)
        {
            if (child != null)
            {
                child.SetActive(true);
            }
        }
    }

    float sizeOf(GameObject go)
    {
        RectTransform rt = go.transform as RectTransform;
        if (rt == null)
        {
            return 0f;
        }
        // Length along the scroll axis, read from sizeDelta; objects without a RectTransform count
        // as zero.
        return isVertical ? rt.sizeDelta.y : rt.sizeDelta.x;
    }

    /// <summary>
    /// 依次排开子项并把内容节点撑到总长；gotoBegin 时回到开头，reList 时先重新收集
    /// </summary>
    public void Reposition(bool gotoBegin = false, bool reList = false)
    {
        if (reList)
        {
            ReListChildern();
        }
        bool vertical = isVertical;
        float pos = BeginOffset;
        for (int i = 0; i < childList.Count; i++)
        {
            GameObject child = childList[i];
            if (child == null)
            {
                continue;
            }
            float size = sizeOf(child);
            Vector3 local = child.transform.localPosition;
            if (vertical)
            {
                // Each item's center is placed half its size past the running position, going
                // downward for vertical lists. Example: BeginOffset 10, sizes 100 and 50,
                // CellSpace 5 put the centers at -60 and -140, for a total of 165.
                child.transform.localPosition = new Vector3(local.x, -(pos + size * 0.5f), local.z);
            }
            else
            {
                child.transform.localPosition = new Vector3(pos + size * 0.5f, local.y, local.z);
            }
            // No spacing is added after the last item, so the total ends at the last item's far
            // edge.
            pos += size + (i < childList.Count - 1 ? CellSpace : 0f);
        }
        RectTransform content = ContentView;
        // The content is resized only when it is a separate node, never when it is this object
        // itself.
        if (content != null && content != transform)
        {
            content.sizeDelta = vertical ? new Vector2(content.sizeDelta.x, pos) : new Vector2(pos, content.sizeDelta.y);
        }
        if (gotoBegin)
        {
            GotoOffset(0f);
        }
    }

    public void reDisplay(bool reList = true, bool reposition = true, bool gotoBegin = true)
    {
        if (reList)
        {
            ReListChildern();
        }
        if (reposition)
        {
            Reposition(gotoBegin);
        }
    }

    /// <summary>
    /// 已滚过的距离
    /// </summary>
    public float GetOffset()
    {
        RectTransform content = ContentView;
        if (content == null || content == transform)
        {
            return 0f;
        }
        // Vertical content moves up as it scrolls, so y grows. Horizontal content moves left, so x
        // is negated to keep the offset positive.
        return isVertical ? content.anchoredPosition.y : -content.anchoredPosition.x;
    }

    public void GotoOffset(float offset)
    {
        RectTransform content = ContentView;
        if (content == null || content == transform)
        {
            return;
        }
        // Example: content 165 long in a view 100 long gives max 65, so 80 clamps to 65. Content
        // shorter than the view allows only 0.
        float max = Mathf.Max(0f, contentLength(content) - viewLength());
        offset = Mathf.Clamp(offset, 0f, max);
        Vector2 p = content.anchoredPosition;
        content.anchoredPosition = isVertical ? new Vector2(p.x, offset) : new Vector2(-offset, p.y);
        // onValueChanged is called directly so the scroll callbacks also run for this programmatic
        // jump.
        onValueChanged(Vector2.zero);
    }

    public void goToIndex(int index)
    {
        float pos = BeginOffset;
        // Sums each earlier item's size plus spacing; with the numbers above, index 1 gives
        // 10+100+5=115. Indices past the list stop at its end, and null items add nothing.
        for (int i = 0; i < index && i < childList.Count; i++)
        {
            if (childList[i] != null)
            {
                pos += sizeOf(childList[i]) + CellSpace;
            }
        }
        GotoOffset(pos);
    }

    float contentLength(RectTransform content)
    {
        return isVertical ? content.sizeDelta.y : content.sizeDelta.x;
    }

    float viewLength()
    {
        RectTransform rt = transform as RectTransform;
        if (rt == null)
        {
            return 0f;
        }
        return isVertical ? rt.rect.height : rt.rect.width;
    }

    void onValueChanged(Vector2 value)
    {
        if (onScolling != null)
        {
            onScolling();
        }
        RectTransform content = ContentView;
        // The offset is compared with the scrollable range, so a list shorter than its view counts
        // as at the bottom at every position.
        if (onScollBottom != null && content != null && content != transform
            && GetOffset() >= contentLength(content) - viewLength())
        {
            onScollBottom();
        }
    }
}
