/*
 * ToggleGroup subclass listed in the Add Component menu, with no added behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.EventSystems;

[AddComponentMenu("MyTools/ZUI/OverSystem/ZUIToggleGroup", 9)]
public class ZUIToggleGroup : ToggleGroup
{

}
