/*
 * Text subclass listed in the Add Component menu, with no added behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("MyTools/ZUI/OverSystem/ZUIText", 2)]
public class ZUIText : Text
{
	
}
