// Stand-in for ILRuntime's ILRuntime.Runtime.Intepreter.ILTypeInstance: an object of a hot-update type, here a real
// .NET object, and ILRuntime.Runtime.Stack: how call arguments reach it.
using ILRuntime.CLR.TypeSystem;

namespace ILRuntime.Runtime.Intepreter
{
    public class ILTypeInstance
    {
        public ILTypeInstance(IType type, object instance)
        {
            Type = type;
            CLRInstance = instance;
        }

        public IType Type { get; private set; }

        public object CLRInstance { get; private set; }
    }
}

namespace ILRuntime.Runtime.Stack
{
    using ILRuntime.Runtime.Intepreter;

    public static class Arguments
    {
        // An ILTypeInstance passed to a call stands for the object it holds.
        public static object Unwrap(object value)
        {
            ILTypeInstance instance = value as ILTypeInstance;
            return instance != null ? instance.CLRInstance : value;
        }

        public static object[] Unwrap(object[] values)
        {
            if (values == null)
            {
                return null;
            }
            return System.Array.ConvertAll(values, Unwrap);
        }
    }
}
