/*
 * Slider subclass listed in the Add Component menu, with no added behaviour.
 */
using UnityEngine;

using UnityEngine.UI;

[AddComponentMenu("MyTools/ZUI/OverSystem/ZUISlider", 6)]
public class ZUISlider : Slider
{ 

}
