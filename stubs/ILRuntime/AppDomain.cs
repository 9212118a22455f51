// Stand-in for ILRuntime's ILRuntime.Runtime.Enviorment.AppDomain: finds the hot-update types in the assemblies it is
// given (LoadAssembly) or that are already loaded, and creates and calls them through .NET reflection.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Enviorment
{
    public class AppDomain
    {
        readonly List<Assembly> assemblies = new List<Assembly>();

        public Dictionary<string, IType> LoadedTypes { get; } = new Dictionary<string, IType>();

        public void LoadAssembly(Stream stream)
        {
            MemoryStream bytes = new MemoryStream();
            stream.CopyTo(bytes);
            // The bytes are loaded as a real .NET assembly and its code runs natively, unlike
            // ILRuntime, which reads the IL itself and interprets it.
            Assembly assembly = Assembly.Load(bytes.ToArray());
            assemblies.Add(assembly);
            foreach (Type t in assembly.GetTypes())
            {
                // Hot-update types are kept as CLRType, where ILRuntime makes an ILType for each
                // type of a loaded assembly.
                LoadedTypes[t.FullName] = new CLRType(t);
            }
        }

        // A type by its full name: from the loaded hot-update assemblies first, then from every assembly already loaded.
        public IType GetType(string fullName)
        {
            IType found;
            if (LoadedTypes.TryGetValue(fullName, out found))
            {
                return found;
            }
            List<Assembly> all = new List<Assembly>(assemblies);
            all.AddRange(System.AppDomain.CurrentDomain.GetAssemblies());
            foreach (Assembly assembly in all)
            {
                Type t = assembly.GetType(fullName);
                if (t != null)
                {
                    found = new CLRType(t);
                    LoadedTypes[fullName] = found;
                    return found;
                }
            }
            return null;
        }

        public IType GetType(Type t)
        {
            return GetType(t.FullName) ?? new CLRType(t);
        }

        public ILTypeInstance Instantiate(string type, object[] args = null)
        {
            IType t = RequireType(type);
            return new ILTypeInstance(t, Activator.CreateInstance(t.ReflectionType, Arguments.Unwrap(args)));
        }

        public object Invoke(string type, string method, object instance, params object[] p)
        {
            IMethod m = RequireType(type).GetMethod(method, p == null ? 0 : p.Length);
            if (m == null)
            {
                throw new MissingMethodException(type, method);
            }
            return Invoke(m, instance, p);
        }

        public object Invoke(IMethod m, object instance, params object[] p)
        {
            return m.ReflectionMethodInfo.Invoke(Arguments.Unwrap(instance), Arguments.Unwrap(p));
        }

        public object InvokeGenericMethod(string type, string method, IType[] genericArguments, object instance, params object[] p)
        {
            int count = p == null ? 0 : p.Length;
            foreach (MethodInfo mi in RequireType(type).ReflectionType.GetMethods(CLRType.All))
            {
                if (mi.Name == method && mi.IsGenericMethodDefinition && mi.GetGenericArguments().Length == genericArguments.Length && mi.GetParameters().Length == count)
                {
                    return Invoke(new CLRMethod(CLRType.MakeGeneric(mi, genericArguments)), instance, p);
                }
            }
            throw new MissingMethodException(type, method);
        }

        IType RequireType(string type)
        {
            IType t = GetType(type);
            if (t == null)
            {
                throw new TypeLoadException("Cannot find type " + type);
            }
            return t;
        }
    }
}
