// Stand-in for Unity's UnityEngine.MonoBehaviour: script messages found by name on the user class, coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal bool awoken;
        internal bool started;

        /// <summary>
        /// Only parameterless methods are found here, so a message that takes an argument is never
        /// delivered, while Unity also calls messages such as OnApplicationPause(bool) and
        /// OnCollisionEnter(Collision).
        /// </summary>
        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            MethodInfo m = null;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            methods[(type, name)] = m;
            return m;
        }

        // Calls a message on this script; an exception is logged and the frame goes on, as in Unity.
        internal bool SendMessageLocal(string name)
        {
            MethodInfo m = FindMethod(GetType(), name);
            if (m == null) return false;
            try
            {
                object result = m.Invoke(this, null);
                if (result is IEnumerator routine) StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return StartRoutine(routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = FindMethod(GetType(), methodName);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return StartRoutine((IEnumerator)m.Invoke(this, null), methodName);
        }

        Coroutine StartRoutine(IEnumerator routine, string methodName)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine, methodName);
            PlayerLoop.coroutines.Add(co);
            co.Step();
            return co;
        }

        // By name, only coroutines started by name stop, as in Unity.
        public void StopCoroutine(string methodName)
        {
            foreach (var co in PlayerLoop.coroutines)
                if (co.owner == this && co.methodName == methodName) co.done = true;
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var co in PlayerLoop.coroutines)
                if (co.owner == this && co.root == routine) co.done = true;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.owner == this) routine.done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (var co in PlayerLoop.coroutines)
                if (co.owner == this) co.done = true;
        }

        public void Invoke(string methodName, float time)
        {
            PlayerLoop.invokes.Add(new PlayerLoop.Invocation { owner = this, method = methodName, due = Time.time + time, repeat = -1 });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            PlayerLoop.invokes.Add(new PlayerLoop.Invocation { owner = this, method = methodName, due = Time.time + time, repeat = repeatRate });
        }

        public void CancelInvoke()
        {
            PlayerLoop.invokes.RemoveAll(i => i.owner == this);
        }

        public void CancelInvoke(string methodName)
        {
            PlayerLoop.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
        }

        public bool IsInvoking(string methodName)
        {
            return PlayerLoop.invokes.Exists(i => i.owner == this && i.method == methodName);
        }
    }
}
