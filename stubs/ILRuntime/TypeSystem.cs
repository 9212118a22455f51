// Stand-in for ILRuntime's ILRuntime.CLR.TypeSystem (IType) and ILRuntime.CLR.Method (IMethod): a type and a method
// of the hot-update code, each wrapping its .NET reflection object.
using System;
using System.Collections.Generic;
using System.Reflection;
using ILRuntime.CLR.Method;

namespace ILRuntime.CLR.TypeSystem
{
    public interface IType
    {
        Type ReflectionType { get; }

        IMethod GetMethod(string name, int paramCount);

        IMethod GetMethod(string name, List<IType> param, IType[] genericArguments, IType returnType = null);
    }

    public class CLRType : IType
    {
        internal const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        public CLRType(Type type)
        {
            ReflectionType = type;
        }

        public Type ReflectionType { get; private set; }

        public IMethod GetMethod(string name, int paramCount)
        {
            foreach (MethodInfo mi in ReflectionType.GetMethods(All))
            {
                if (mi.Name == name && mi.GetParameters().Length == paramCount)
                {
                    return new CLRMethod(mi);
                }
            }
            return null;
        }

        public IMethod GetMethod(string name, List<IType> param, IType[] genericArguments, IType returnType = null)
        {
            int arity = genericArguments == null ? 0 : genericArguments.Length;
            foreach (MethodInfo found in ReflectionType.GetMethods(All))
            {
                if (found.Name != name || found.GetGenericArguments().Length != arity)
                {
                    continue;
                }
                MethodInfo mi = arity > 0 ? MakeGeneric(found, genericArguments) : found;
                ParameterInfo[] ps = mi.GetParameters();
                if (ps.Length != param.Count || (returnType != null && mi.ReturnType != returnType.ReflectionType))
                {
                    continue;
                }
                bool same = true;
                for (int i = 0; i < ps.Length && same; i++)
                {
                    same = ps[i].ParameterType == param[i].ReflectionType;
                }
                if (same)
                {
                    return new CLRMethod(mi);
                }
            }
            return null;
        }

        internal static MethodInfo MakeGeneric(MethodInfo definition, IType[] genericArguments)
        {
            return definition.MakeGenericMethod(Array.ConvertAll(genericArguments, g => g.ReflectionType));
        }
    }
}

namespace ILRuntime.CLR.Method
{
    public interface IMethod
    {
        MethodInfo ReflectionMethodInfo { get; }
    }

    public class CLRMethod : IMethod
    {
        public CLRMethod(MethodInfo method)
        {
            ReflectionMethodInfo = method;
        }

        public MethodInfo ReflectionMethodInfo { get; private set; }
    }
}
