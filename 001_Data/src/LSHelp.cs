/*
 * Hosts the script layer: MyStart creates the shared environment and thread context, then the
 * helpers create instances and call methods by name. The CallMethod overloads all end in the one
 * that takes a parameter list.
 */
using CLRSharp;
using UnityEngine.Events;

/// <summary>
/// 脚本层（类名加 _L 的热更类）的查找、实例化与调用
/// </summary>
public class LSHelp
{
    public static CLRSharp_Environment env;
    public static ThreadContext context;

    public static void MyStart(UnityAction onStarted)
    {
        // env and context are shared static state, so MyStart must run before any other helper
        // here; a second call replaces both.
        env = new CLRSharp_Environment();
        context = new ThreadContext(env);
        if (onStarted != null)
        {
            onStarted();
        }
    }

    public static CLRSharp_Instance Instantiate(ICLRType type)
    {
        return new CLRSharp_Instance(type);
    }

    public static object CallMethod(ICLRType type, CLRSharp_Instance instance, string methodName)
    {
        return CallMethod(type, instance, methodName, MethodParamList.constEmpty());
    }

    public static object CallMethod(ICLRType type, CLRSharp_Instance instance, string methodName, ICLRType paramType, object arg)
    {
        return CallMethod(type, instance, methodName, MethodParamList.Make(paramType), arg);
    }

    public static object CallMethod(ICLRType type, CLRSharp_Instance instance, string methodName, MethodParamList paramTypes, params object[] args)
    {
        IMethod method = type.GetMethod(methodName, paramTypes);
        // A missing method is logged with the type's full name and returns null, so callers cannot
        // tell it apart from a method that returned null.
        if (method == null)
        {
            UnityEngine.Debug.LogError("script method not found: " + type.TypeForCLR.FullName + "." + methodName);
            return null;
        }
        return method.Invoke(instance, args);
    }

    /// <summary>
    /// 脚本实例创建后调用它的 OnLoadCompleted
    /// </summary>
    public static void CallOnLoadCompleted(ICLRType type, CLRSharp_Instance instance, MethodParamList paramTypes, params object[] args)
    {
        IMethod method = type.GetMethod("OnLoadCompleted", paramTypes);
        // Unlike CallMethod, a script type without a matching OnLoadCompleted is skipped silently.
        if (method != null)
        {
            method.Invoke(instance, args);
        }
    }
}
