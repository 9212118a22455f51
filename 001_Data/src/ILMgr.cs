/*
 * Static wrapper around an ILRuntime AppDomain. Init creates the domain, loads HotFix.dll from the
 * resource path and then calls the optional callback. Every other member forwards to the shared
 * domain field, so Init must run before any of them.
 */
using UnityEngine;
using UnityEngine.Events;
using System;
using System.Collections.Generic;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Intepreter;
using AppDomain = ILRuntime.Runtime.Enviorment.AppDomain;

public class ILMgr
{
    public static AppDomain domain;

    public static void Init(UnityAction callback = null)
    {
		Debug.LogError("Use ILRuntime");
		domain = new AppDomain();
		// The using block closes the file stream as soon as LoadAssembly returns.
		using (System.IO.FileStream dll = System.IO.File.OpenRead(IOTools.getResPath("HotFix.dll")))
		{
			domain.LoadAssembly(dll);
		}
		// The registration hook has an empty body, so no adapters or redirections are installed.
		InitializeILRuntime();
		if (callback != null)
		{
			callback();
		}
    }

    static void InitializeILRuntime()
    {

    }

    public static T Instantiate<T>(string type, object[] args = null)
    {
        // Creates the object inside the interpreter, then casts its CLRInstance to T. The cast
        // throws if that instance is not a T.
        ILTypeInstance ilObj = Instantiate(type, args);
        return (T)ilObj.CLRInstance;
    }

    public static ILTypeInstance Instantiate(string type, object[] args = null)
    {
		return domain.Instantiate(type, args);
    }

	public static object InvokeStatic(string type, string method, params object[] p)
    {
		// A null instance makes this a static call. The member overloads pass the given object as
		// the instance instead.
		return domain.Invoke(type, method, null, p);
    }

	public static object InvokeStatic(IMethod m, params object[] p)
	{
		return domain.Invoke(m, null, p);
	}

	public static object InvokeMember(string type, string method, object instance, params object[] p)
    {
		return domain.Invoke(type, method, instance, p);
	}

	public static object InvokeMember(IMethod m, object instance, params object[] p)
	{
		return domain.Invoke(m, instance, p);
	}

	public static object Invoke(string type, string method, object instance, params object[] p)
	{
		return domain.Invoke(type, method, instance, p);
	}

	public static object Invoke(IMethod m, object instance, params object[] p)
	{
		return domain.Invoke(m, instance, p);
	}

	public static object InvokeGeneric(object instance, string type, string method, IType[] genericArguments, params object[] p)
	{		
		return domain.InvokeGenericMethod(type, method, genericArguments, instance, p);
	}
		
	public static object InvokeIMethod(object instance, IMethod m, params object[] p)
	{
		return domain.Invoke(m, instance, p);
	}

	/// <summary>
	/// Instance methods, unlike the rest, so callers need an ILMgr object even though they use the
	/// static domain.
	/// </summary>
	public IType GetType(System.Type t)
	{
		return domain.GetType(t);
	}

	public IType GetType(string type)
	{
		// Looks up the type by name in the domain's LoadedTypes.
		return domain.LoadedTypes[type];
	}

    public IMethod GetMethod(string type, string method, int paramCount)
    {
        // Resolves the type by name, then matches the method by name and parameter count.
        return GetType(type).GetMethod(method, paramCount);
    }

    public IMethod GetMethod(string type, string method, List<IType> param, IType[] genericArguments, IType returnType = null)
    {
        return GetType(type).GetMethod(method, param, genericArguments, returnType);
    }
}
