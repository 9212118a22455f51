/*
 * Runs ZUIViewTools.GetUIComponent on component and object, stores the object, then calls
 * HandleStart.
 */
using UnityEngine;

public partial class ComponentEx : UnityEngine.Object, IComponentEx
{
    public void AutoSetGoProperty<T>(T com, GameObject go, params object[] p)
    {
        ZUIViewTools.GetUIComponent(com, go);
        gameObject = go;
        HandleStart(p);
    }
}
