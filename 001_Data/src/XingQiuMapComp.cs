/*
 * Turns pointer input on a planet image into two callbacks. A click reports its screen position
 * unless a drag is in progress. While dragging, the latest pointer position is reported every
 * frame from Update rather than once per drag event.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using DG.Tweening;

public class XingQiuMapComp : MonoBehaviour, IPointerClickHandler, IEventSystemHandler, IDragHandler,IBeginDragHandler,IEndDragHandler
{

    public UnityAction<Vector2> clickHandle;
    public UnityAction<Vector2> dragHandle;
    bool isDraging = false;
    private Vector2 pos;



    private void Awake()
    {


    }

    public void OnPointerClick(PointerEventData data)
    {
        // A click that arrives while isDraging is set is dropped instead of being reported as a
        // planet selection.
        if (isDraging)
        {
            return;
        }
        if (clickHandle != null)
        {
            clickHandle(data.position);
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        isDraging = true;
        pos = eventData.position;

    }

    public void OnDrag(PointerEventData eventData)
    {
        pos = eventData.position;
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        isDraging = false;

    }
    public void Update()
    {
        // Update repeats the last stored position each frame while dragging, even when the pointer
        // has not moved.
        if (isDraging && dragHandle != null)
        {
            dragHandle(pos);
        }
    }
}
