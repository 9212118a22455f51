/*
 * Extension helpers that size UI Text from its preferred sizes, run a floating-number effect and
 * scroll content, using DOTween tweens.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 界面工具
/// </summary>
public static class ZUITools
{
    /// <summary>
    /// 文本框按内容调整宽 / 高，padding 加在调整的边上
    /// </summary>
    public static void FixTextBoundsToItsContent(this Text text, bool fixWidth = false, bool fixHeight = true, float padding = 0f)
    {
        RectTransform rt = text.rectTransform;
        Vector2 size = rt.sizeDelta;
        if (fixWidth)
        {
            // padding is added once to the whole width or height, not to each side.
            size.x = text.preferredWidth + padding;
        }
        if (fixHeight)
        {
            size.y = text.preferredHeight + padding;
        }
        rt.sizeDelta = size;
    }

    /// <summary>
    /// 文本框宽度随内容
    /// </summary>
    public static void FixWithContentText(this Text text)
    {
        FixTextBoundsToItsContent(text, true, false);
    }

    /// <summary>
    /// 设置文本，宽度随内容但不超过 maxWidth，高度随内容
    /// </summary>
    public static void FitTextContent(this Text text, string content, float maxWidth)
    {
        text.text = content;
        RectTransform rt = text.rectTransform;
        // Width is set first because the preferredHeight read next is measured at the current rect
        // width, so text clamped to maxWidth wraps onto more lines.
        rt.sizeDelta = new Vector2(Mathf.Min(text.preferredWidth, maxWidth), rt.sizeDelta.y);
        rt.sizeDelta = new Vector2(rt.sizeDelta.x, text.preferredHeight);
    }

    /// <summary>
    /// 数值变化飘字：上飘并淡出，结束后销毁
    /// </summary>
    public static void textFlashMake(this Text text)
    {
        text.transform.DOLocalMoveY(text.transform.localPosition.y + 60f, 1f);
        // The rise lasts 1 s, while the fade runs from 0.5 s to 1.5 s, so for the last half second
        // the text stays still while fading, and then the object is destroyed.
        text.DOFade(0f, 1f).SetDelay(0.5f).OnComplete(() => Object.Destroy(text.gameObject));
    }

    /// <summary>
    /// 滚动内容移到纵坐标 y
    /// </summary>
    public static Tweener doMoveY(this ScrollRect scroll, float y, float duration)
    {
        // y is the content's local position, not a normalized one; the tween is returned so
        // callers can chain or kill it.
        return scroll.content.DOLocalMoveY(y, duration);
    }
}
