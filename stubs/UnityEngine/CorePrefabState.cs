// Stand-in for what only a prefab would hold (no counterpart in Unity's script API): which of its objects start
// hidden. An object that the game's code both shows (SetActive(true) on a field holding it) and asks whether it is
// shown (activeSelf, activeInHierarchy) is a panel that the view opens and closes itself: it starts hidden in its
// prefab. So an object made inside a placeholder that, at the end of the frame it was made in, is held in such fields
// by live objects of the game, and that the code has not set active or inactive yet, is hidden then.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;

namespace UnityEngine
{
    static class PrefabState
    {
        static readonly List<GameObject> made = new List<GameObject>();
        static readonly List<WeakReference> holders = new List<WeakReference>();
        static readonly Dictionary<Type, FieldInfo[]> heldByType = new Dictionary<Type, FieldInfo[]>();
        static readonly Dictionary<Assembly, Dictionary<FieldInfo, int>> usesByAssembly = new Dictionary<Assembly, Dictionary<FieldInfo, int>>();
        const int Shows = 1, Asks = 2;
        static Dictionary<short, OpCode> opCodes;

        // An object made inside a placeholder: its active state is the prefab's, not yet known.
        internal static void Made(GameObject go)
        {
            go.undecided = true;
            made.Add(go);
        }

        // A game object that may hold, in a field its code shows or asks about, an object made inside a placeholder.
        internal static void Register(Object o)
        {
            lock (holders)
                if (HeldFields(o.GetType()).Length > 0) holders.Add(new WeakReference(o));
        }

        // End of frame: the objects made in it that the code both shows and asks about start hidden.
        internal static void Settle()
        {
            if (made.Count == 0) return;
            var uses = new Dictionary<GameObject, int>();
            WeakReference[] live;
            lock (holders)
            {
                holders.RemoveAll(w => !w.IsAlive);
                live = holders.ToArray();
            }
            foreach (var w in live)
            {
                object holder = w.Target;
                if (holder == null) continue;
                foreach (FieldInfo f in HeldFields(holder.GetType()))
                {
                    object v = f.GetValue(holder);
                    GameObject go = v as GameObject ?? (v as Component)?.gameObject;
                    if ((object)go == null || !go.undecided) continue;
                    uses.TryGetValue(go, out int u);
                    lock (holders) uses[go] = u | usesByAssembly[f.DeclaringType.Assembly][f];
                }
            }
            foreach (var pair in uses)
                if (pair.Value == (Shows | Asks)) pair.Key.SetActive(false);
            foreach (var go in made) go.undecided = false;
            made.Clear();
        }

        static FieldInfo[] HeldFields(Type type)
        {
            if (heldByType.TryGetValue(type, out var fields)) return fields;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Uses(t.Assembly).ContainsKey(f)) list.Add(f);
            return heldByType[type] = list.ToArray();
        }

        // The fields of an assembly whose object its code shows ("field.SetActive(true)", "field.gameObject.SetActive(true)")
        // or asks about ("field.activeSelf", "field.gameObject.activeInHierarchy").
        static Dictionary<FieldInfo, int> Uses(Assembly assembly)
        {
            if (usesByAssembly.TryGetValue(assembly, out var uses)) return uses;
            uses = usesByAssembly[assembly] = new Dictionary<FieldInfo, int>();
            Type[] types;
            try { types = assembly.GetTypes(); } catch (ReflectionTypeLoadException e) { types = Array.FindAll(e.Types, t => t != null); }
            foreach (Type t in types)
            {
                const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                foreach (MethodBase m in t.GetMethods(all)) ScanBody(m, uses);
                foreach (MethodBase m in t.GetConstructors(all)) ScanBody(m, uses);
            }
            return uses;
        }

        static void ScanBody(MethodBase m, Dictionary<FieldInfo, int> uses)
        {
            byte[] il;
            try { il = m.GetMethodBody()?.GetILAsByteArray(); } catch (Exception) { return; }
            if (il == null) return;
            var ops = new List<KeyValuePair<OpCode, int>>();
            for (int i = 0; i < il.Length;)
            {
                OpCode op = ReadOpCode(il, ref i);
                int size = OperandSize(op, il, i);
                int operand = size == 4 ? BitConverter.ToInt32(il, i) : 0;
                i += size;
                ops.Add(new KeyValuePair<OpCode, int>(op, operand));
                int n = ops.Count, at, use;
                if ((op != OpCodes.Call && op != OpCodes.Callvirt) || n < 2) continue;
                if (n >= 3 && ops[n - 2].Key == OpCodes.Ldc_I4_1 && IsMethod(m, operand, typeof(GameObject), "SetActive")) { at = n - 3; use = Shows; }
                else if (IsMethod(m, operand, typeof(GameObject), "get_activeSelf") || IsMethod(m, operand, typeof(GameObject), "get_activeInHierarchy")) { at = n - 2; use = Asks; }
                else continue;
                if ((ops[at].Key == OpCodes.Call || ops[at].Key == OpCodes.Callvirt) && at > 0
                    && IsMethod(m, ops[at].Value, typeof(Component), "get_gameObject")) at--;
                if (ops[at].Key != OpCodes.Ldfld) continue;
                try
                {
                    FieldInfo f = m.Module.ResolveField(ops[at].Value, GenericArgs(m.DeclaringType), null);
                    uses.TryGetValue(f, out int u);
                    uses[f] = u | use;
                }
                catch (Exception) { }
            }
        }

        static bool IsMethod(MethodBase caller, int token, Type declaring, string name)
        {
            try
            {
                MethodBase called = caller.Module.ResolveMethod(token, GenericArgs(caller.DeclaringType), null);
                return called.DeclaringType == declaring && called.Name == name;
            }
            catch (Exception) { return false; }
        }

        static Type[] GenericArgs(Type t)
        {
            return t != null && t.IsGenericType ? t.GetGenericArguments() : null;
        }

        static OpCode ReadOpCode(byte[] il, ref int i)
        {
            if (opCodes == null)
            {
                opCodes = new Dictionary<short, OpCode>();
                foreach (FieldInfo f in typeof(OpCodes).GetFields(BindingFlags.Public | BindingFlags.Static))
                    if (f.GetValue(null) is OpCode o) opCodes[o.Value] = o;
            }
            short value = il[i++];
            if (value == 0xFE) value = (short)(0xFE00 | il[i++]);
            return opCodes.TryGetValue(value, out var op) ? op : OpCodes.Nop;
        }

        static int OperandSize(OpCode op, byte[] il, int i)
        {
            switch (op.OperandType)
            {
                case OperandType.InlineNone: return 0;
                case OperandType.ShortInlineBrTarget:
                case OperandType.ShortInlineI:
                case OperandType.ShortInlineVar: return 1;
                case OperandType.InlineVar: return 2;
                case OperandType.InlineI8:
                case OperandType.InlineR: return 8;
                case OperandType.InlineSwitch: return 4 + 4 * BitConverter.ToInt32(il, i);
                default: return 4;
            }
        }
    }
}
