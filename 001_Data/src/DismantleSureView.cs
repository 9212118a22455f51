/*
 * Binds its UI fields from the given GameObject through AutoSetGoProperty.
 */
using UnityEngine;
using UnityEngine.UI;

public class DismantleSureView : ComponentEx
{
    public void DoStart(GameObject go)
    {
        this.AutoSetGoProperty<DismantleSureView>(this, go,new object[0]);
    }
}
