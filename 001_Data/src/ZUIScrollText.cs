/*
 * Puts text into the first Text under the object (else getOrAddComponent on the object itself),
 * caches that Text, and scrolls a ScrollRect on the same object back to the top.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 可滚动的长文本：设置内容后回到顶部
/// </summary>
public class ZUIScrollText : MonoBehaviour
{
    Text mText;

    public void SetText(string content)
    {
        if (mText == null)
        {
            mText = gameObject.GetComponentInChildren<Text>();
            if (mText == null)
            {
                mText = gameObject.getOrAddComponent<Text>();
            }
        }
        mText.text = content;
        ScrollRect scroll = GetComponent<ScrollRect>();
        if (scroll != null)
        {
            scroll.verticalNormalizedPosition = 1f;
        }
    }
}
