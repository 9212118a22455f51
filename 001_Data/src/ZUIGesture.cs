/*
 * Forwards the begin-drag, drag and end-drag events this object receives to pDrag, so dragging
 * here drives that object; while this component is disabled or pDrag is unset, nothing is
 * forwarded.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 把拖动手势转给指定的拖拽源 pDrag
/// </summary>
public class ZUIGesture : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public ZUIDrag pDrag;

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (enabled && pDrag != null) pDrag.OnBeginDrag(eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (enabled && pDrag != null) pDrag.OnDrag(eventData);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (enabled && pDrag != null) pDrag.OnEndDrag(eventData);
    }
}
