using UnityEngine;

public class ComponentEx
{
    public void AutoSetGoProperty<T>(T com, GameObject go, params object[] p)
    {
        ZUIViewTools.GetUIComponent(com, go);
    }
}
