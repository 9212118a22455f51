/*
 * Button subclass listed in the Add Component menu. Its click override only calls the base
 * handler.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.EventSystems;

[AddComponentMenu("MyTools/ZUI/OverSystem/ZUIButton", 1)]
public class ZUIButton : Button
{
    public override void OnPointerClick(PointerEventData eventData)
    {
        base.OnPointerClick(eventData);        
    }
}
