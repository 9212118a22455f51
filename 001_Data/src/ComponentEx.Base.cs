/*
 * A UI component bound to a GameObject. Setting gameObject records the pairing in a weak table
 * keyed by the object, so the table does not keep the object alive. HandleStart looks up a script
 * type named after this class's full name plus "_L". If that type exists, it creates and starts an
 * instance of it; otherwise it runs origin_Start.
 */
using System.Runtime.CompilerServices;
using CLRSharp;
using UnityEngine;

/// <summary>
/// 界面组件: 绑定到一个物体, 有热更类(类名_L)时交给热更类, 否则走 origin_Start
/// </summary>
public partial class ComponentEx
{
    internal static ConditionalWeakTable<GameObject, ComponentEx> boundComponents = new ConditionalWeakTable<GameObject, ComponentEx>();

    private GameObject mGameObject;

    public CLRSharp_Instance lsInstance;

    public ICLRType wantType;

    /// <summary>
    /// 组件绑定的物体, 设置时登记到物体上(getComponentEx 取回)
    /// </summary>
    public GameObject gameObject
    {
        get { return mGameObject; }
        set
        {
            mGameObject = value;
            if (value != null)
            {
                // AddOrUpdate replaces any earlier component recorded for the same object;
                // assigning null leaves the old entry in place.
                boundComponents.AddOrUpdate(value, this);
            }
        }
    }

    public Transform transform
    {
        // Requires gameObject to be set first.
        get { return mGameObject.transform; }
    }

    public Transform ts
    {
        get { return mGameObject.transform; }
    }

    /// <summary>
    /// 绑定到 go 并开始
    /// </summary>
    public virtual void DoStart(GameObject go, params object[] param)
    {
        AutoSetGoProperty(this, go, param);
    }

    public virtual void HandleStart(params object[] parma)
    {
        // The lookup uses the runtime type, so each subclass finds its own "_L" type.
        wantType = LSHelp.env.GetType(GetType().FullName + "_L");
        if (wantType != null)
        {
            LS_Start(wantType);
        }
        else
        {
            // Runs only when no "_L" type exists; the script instance is started with an empty
            // parameter list instead of these params.
            origin_Start(parma);
        }
    }

    protected virtual void LS_Start(ICLRType wantType)
    {
        lsInstance = LSHelp.Instantiate(wantType);
        LSHelp.CallOnLoadCompleted(wantType, lsInstance, MethodParamList.constEmpty());
    }

    public virtual void origin_Start(params object[] param)
    {
    }

    /// <summary>
    /// 列表滚动到本项后的回调
    /// </summary>
    public virtual void moveToPosCB()
    {
    }
}
