/*
 * Sets its own height to reach the lowest bottom edge among its active children, either each frame
 * or once.
 */
using UnityEngine;

/// <summary>
/// 按子节点所占范围调整自身高度：AutoLayout 时每帧调整，SetLayoutAndClose 调完即停
/// </summary>
public class ZUIContentSizeFitter : MonoBehaviour
{
    public bool AutoLayout = true;

    void LateUpdate()
    {
        if (AutoLayout)
        {
            fit();
        }
    }

    public void SetLayoutAndClose()
    {
        fit();
        AutoLayout = false;
    }

    void fit()
    {
        RectTransform rt = transform as RectTransform;
        if (rt == null)
        {
            return;
        }
        float bottom = 0f;
        for (int i = 0; i < transform.childCount; i++)
        {
            RectTransform child = transform.GetChild(i) as RectTransform;
            if (child == null || !child.gameObject.activeSelf)
            {
                continue;
            }
            // Measures down from the pivot with each child taken as centered: y -300 and height 60
            // give 300 + 30 = 330; children wholly above leave the height at 0.
            bottom = Mathf.Max(bottom, -child.localPosition.y + child.sizeDelta.y * 0.5f);
        }
        rt.sizeDelta = new Vector2(rt.sizeDelta.x, bottom);
    }
}
