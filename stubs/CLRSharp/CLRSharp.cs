// Stand-in for CLRSharp: the environment that finds script types by name, their methods by name and parameter types,
// and instances of them; all through .NET reflection over the assemblies already loaded.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace CLRSharp
{
    public interface ICLRType
    {
        Type TypeForCLR { get; }

        IMethod GetMethod(string funcname, MethodParamList types);
    }

    public interface IMethod
    {
        // _this is a CLRSharp_Instance, a plain object, or null for a static method.
        object Invoke(object _this, object[] _params);
    }

    public class MethodParamList : List<ICLRType>
    {
        public static MethodParamList constEmpty()
        {
            return new MethodParamList();
        }

        public static MethodParamList Make(params ICLRType[] types)
        {
            MethodParamList list = new MethodParamList();
            list.AddRange(types);
            return list;
        }
    }

    public class CLRSharp_Instance
    {
        public readonly ICLRType type;
        public readonly object instance;

        public CLRSharp_Instance(ICLRType type, params object[] args)
        {
            this.type = type;
            instance = Activator.CreateInstance(type.TypeForCLR, args);
        }
    }

    public class CLRSharp_Environment
    {
        // A script type by its full name, or null when no loaded assembly has it.
        public ICLRType GetType(string fullname)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = assembly.GetType(fullname);
                if (t != null)
                {
                    return new CLRSharpType(t);
                }
            }
            return null;
        }

        public ICLRType GetType(Type type)
        {
            return new CLRSharpType(type);
        }
    }

    public class ThreadContext
    {
        public readonly CLRSharp_Environment environment;

        public ThreadContext(CLRSharp_Environment environment)
        {
            this.environment = environment;
        }
    }

    class CLRSharpType : ICLRType
    {
        public CLRSharpType(Type type)
        {
            TypeForCLR = type;
        }

        public Type TypeForCLR { get; private set; }

        public IMethod GetMethod(string funcname, MethodParamList types)
        {
            Type[] parameters = types.ConvertAll(t => t.TypeForCLR).ToArray();
            MethodInfo mi = TypeForCLR.GetMethod(funcname, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static, null, parameters, null);
            return mi == null ? null : new CLRSharpMethod(mi);
        }
    }

    class CLRSharpMethod : IMethod
    {
        readonly MethodInfo method;

        public CLRSharpMethod(MethodInfo method)
        {
            this.method = method;
        }

        public object Invoke(object _this, object[] _params)
        {
            CLRSharp_Instance script = _this as CLRSharp_Instance;
            return method.Invoke(script != null ? script.instance : _this, _params);
        }
    }
}
