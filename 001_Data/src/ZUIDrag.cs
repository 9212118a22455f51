/*
 * A drag source: at drag start it asks draggingObjCall for a visual that follows the pointer, and
 * at drag end it destroys that visual and calls onComplateOrCancel, whether or not a ZUIDrop took
 * CustomData.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 拖拽源：开始拖时生成跟随指针的对象，放下时由 ZUIDrop 取走 CustomData
/// </summary>
public class ZUIDrag : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public object CustomData;
    public Func<GameObject> draggingObjCall;
    public Action onComplateOrCancel;

    GameObject mDragging;

    public void OnBeginDrag(PointerEventData eventData)
    {
        // With the component disabled or no factory there is no visual, but OnEndDrag still runs
        // the callback.
        if (!enabled || draggingObjCall == null)
        {
            return;
        }
        mDragging = draggingObjCall();
        if (mDragging != null)
        {
            mDragging.transform.position = eventData.position;
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (mDragging != null)
        {
            mDragging.transform.position = eventData.position;
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (mDragging != null)
        {
            Destroy(mDragging);
            mDragging = null;
        }
        if (onComplateOrCancel != null)
        {
            onComplateOrCancel();
        }
    }
}
