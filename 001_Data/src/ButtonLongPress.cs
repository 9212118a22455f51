/*
 * Extends ZUIPointerEffect so that mPressed records whether the pointer is held on this element;
 * each pointer handler runs the base effect first and then updates the flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonLongPress : ZUIPointerEffect
{
    private bool mPressed = false;
    private float mPressedTime = 0;
    public int PressedTimeDelta = 300;

    public void Start()
    {
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);
        mPressed = true;
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);
        mPressed = false;
    }

    private void Update()
    {
    }
}
