/*
 * An icon component that, when clicked, shows the language-table text for its tip id as a floating
 * notice.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 点击图标时飘出说明文字（语言表 id）
/// </summary>
public class ClickTipComp : MonoBehaviour, IPointerClickHandler
{
    int mTipId;

    public void setTipId(int tipId)
    {
        mTipId = tipId;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // An id of 0, the value before setTipId runs, or a negative id shows nothing.
        if (mTipId > 0)
        {
            TipNotifier.Singleton.AddNotify(BeanFactory.getLanguageContent(mTipId));
        }
    }
}
