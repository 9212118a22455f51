/*
 * Passes the CustomData of an enabled ZUIDrag on the dragged object to OnDropHandler when it is
 * dropped here.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 放置目标：有 ZUIDrag 的对象放到这里时回调它的 CustomData
/// </summary>
public class ZUIDrop : MonoBehaviour, IDropHandler
{
    public Action<object> OnDropHandler;

    public void OnDrop(PointerEventData eventData)
    {
        if (!enabled || OnDropHandler == null || eventData.pointerDrag == null)
        {
            return;
        }
        // pointerDrag is the object where the drag began.
        ZUIDrag drag = eventData.pointerDrag.GetComponent<ZUIDrag>();
        if (drag != null && drag.enabled)
        {
            OnDropHandler(drag.CustomData);
        }
    }
}
