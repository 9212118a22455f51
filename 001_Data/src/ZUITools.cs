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
            size.x = text.preferredWidth + padding;
        }
        if (fixHeight)
        {
            size.y = text.preferredHeight + padding;
        }
        rt.sizeDelta = size;
    }
}
