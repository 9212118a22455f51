// Stand-in for Unity's frame loop (no counterpart in Unity's script API): the host program calls RunFrame once per
// frame. It also holds what Unity's engine keeps: the scene roots, running coroutines, pending Invokes and Destroys.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
            public float repeat;
        }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        static float fixedAccumulator;
        internal static bool quitRequested;

        // Application.Quit was called and the frame that called it has ended: the player is gone.
        public static bool HasQuit { get; private set; }

        // Seconds of game time per frame.
        public static float FrameStep = 0.05f;

        // The live root GameObjects, in creation order.
        public static IEnumerable<GameObject> Roots { get { return roots.ToArray(); } }

        internal static List<Component> AllActiveComponents()
        {
            var nodes = new List<GameObject>();
            foreach (var root in roots.ToArray()) root.Collect(nodes, false);
            var list = new List<Component>();
            foreach (var n in nodes) list.AddRange(n.components);
            return list;
        }

        static List<MonoBehaviour> Scripts()
        {
            var list = new List<MonoBehaviour>();
            foreach (var c in AllActiveComponents())
                if (c is MonoBehaviour mb && mb.enabled) list.Add(mb);
            return list;
        }

        static bool Live(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        static void Send(List<MonoBehaviour> scripts, string message)
        {
            foreach (var mb in scripts)
                if (mb.started && Live(mb)) mb.SendMessageLocal(message);
        }

        public static void RunFrame()
        {
            Time.Advance(FrameStep);

            var scripts = Scripts();
            foreach (var mb in scripts)
            {
                if (mb.started || !Live(mb)) continue;
                mb.started = true;
                mb.SendMessageLocal("Start");
            }
            Send(scripts, "Update");
            StepCoroutines(false);
            RunInvokes();
            Send(Scripts(), "LateUpdate");

            // Unity runs the fixed steps before Update in each frame; here they come after
            // LateUpdate and the first coroutine pass, so scripts see a frame's Update and
            // LateUpdate before its FixedUpdate.
            fixedAccumulator += Time.deltaTime;
            while (Time.fixedDeltaTime > 0 && fixedAccumulator >= Time.fixedDeltaTime)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Send(Scripts(), "FixedUpdate");
            }

            StepCoroutines(true);

            var doomed = pendingDestroy.ToArray();
            pendingDestroy.Clear();
            foreach (var obj in doomed) Object.DestroyImmediate(obj);
            PrefabState.Settle();

            if (quitRequested && !HasQuit)
            {
                HasQuit = true;
                Send(Scripts(), "OnApplicationQuit");
            }
        }

        static void StepCoroutines(bool endOfFrame)
        {
            foreach (var co in coroutines.ToArray())
                if (!co.done && co.Ready(endOfFrame)) co.Step();
            coroutines.RemoveAll(co => co.done);
        }

        static void RunInvokes()
        {
            foreach (var inv in invokes.ToArray())
            {
                if (inv.due > Time.time || !invokes.Contains(inv)) continue;
                if (inv.repeat > 0) inv.due += inv.repeat;
                else invokes.Remove(inv);
                if (inv.owner.destroyed) { invokes.Remove(inv); continue; }
                inv.owner.SendMessageLocal(inv.method);
            }
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    // A running coroutine: a stack of enumerators (nested ones on top) and what the top one waits for.
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        internal readonly string methodName;
        internal bool done;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waitFor;
        int yieldFrame;
        float resumeTime;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            root = routine;
            this.methodName = methodName;
            stack.Push(routine);
        }

        internal bool Ready(bool endOfFrame)
        {
            if (owner.destroyed || !owner.gameObject.activeInHierarchy) { done = true; return false; }
            if (waitFor is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (waitFor is WaitForSeconds) return Time.time >= resumeTime;
            if (waitFor is Coroutine other) return other.done;
            if (waitFor is AsyncOperation op) return op.isDone;
            if (waitFor is WWW www) return www.isDone;
            return Time.frameCount > yieldFrame;
        }

        internal void Step()
        {
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (System.Exception e)
                {
                    Debug.LogException(e);
                    done = true;
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                waitFor = top.Current;
                yieldFrame = Time.frameCount;
                if (waitFor is WaitForSeconds wait) resumeTime = Time.time + wait.seconds;
                return;
            }
            done = true;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Starts out true in this stub, so a coroutine that yields one resumes on the next frame;
        /// in Unity, isDone stays false until the operation has finished.
        /// </summary>
        public bool isDone { get; internal set; } = true;
    }

    public static class Time
    {
        static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        static float sinceLevelLoadStart;

        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1;
        public static int frameCount { get; private set; }
        public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }
        public static float timeSinceLevelLoad { get { return time - sinceLevelLoadStart; } }

        /// <summary>
        /// The frame length is always FrameStep times timeScale in this stub, whereas Unity
        /// measures each frame's real duration and then scales it. With the default 0.05 and
        /// timeScale 1, every frame adds 0.05 to time.
        /// </summary>
        internal static void Advance(float step)
        {
            frameCount++;
            deltaTime = step * timeScale;
            time += deltaTime;
        }

        internal static void LevelLoaded()
        {
            sinceLevelLoadStart = time;
        }
    }
}
