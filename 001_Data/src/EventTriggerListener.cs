/*
 * Unity's event system calls these pointer and select interface methods on the object this
 * component is attached to. Each method forwards to a public delegate field, passing this object
 * and the event data. Callers get the component through Get, which reuses an existing one, and
 * then assign the delegates.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 把指针事件转成委托回调，挂在任意界面对象上
/// </summary>
public class EventTriggerListener : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler
{
    public delegate void VoidDelegate(GameObject go, BaseEventData eventData);

    /// <summary>
    /// These are public fields: assigning with = replaces earlier handlers, while += adds to them.
    /// A null field means the event is ignored.
    /// </summary>
    public VoidDelegate onClick;
    public VoidDelegate onDown;
    public VoidDelegate onUp;
    public VoidDelegate onEnter;
    public VoidDelegate onExit;
    public VoidDelegate onSelect;

    public static EventTriggerListener Get(GameObject go)
    {
        // An attached listener is reused, so several Get calls on one object share the same
        // delegates.
        return go.getOrAddComponent<EventTriggerListener>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // The object passed is this listener's own object, not necessarily the one the pointer
        // hit.
        if (onClick != null) onClick(gameObject, eventData);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (onDown != null) onDown(gameObject, eventData);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (onUp != null) onUp(gameObject, eventData);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (onEnter != null) onEnter(gameObject, eventData);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (onExit != null) onExit(gameObject, eventData);
    }

    public void OnSelect(BaseEventData eventData)
    {
        // Select events arrive as BaseEventData, not PointerEventData, so handlers cannot rely on
        // pointer fields.
        if (onSelect != null) onSelect(gameObject, eventData);
    }
}
