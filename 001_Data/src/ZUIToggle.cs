/*
 * Toggle subclass listed in the Add Component menu. Its click override only calls the base
 * handler.
 */
using UnityEngine;
using UnityEngine.UI;


using UnityEngine.EventSystems;

[AddComponentMenu("MyTools/ZUI/OverSystem/ZUIToggle", 8)]
public class ZUIToggle : Toggle
{
    public override void OnPointerClick(PointerEventData eventData)
    {
        base.OnPointerClick(eventData);
        
    }
}
