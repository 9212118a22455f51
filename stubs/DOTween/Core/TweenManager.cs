// Stand-in for DOTween's DG.Tweening.Core: the getter/setter delegates of DOTween.To and the component that updates every tween each frame.
using System;
using System.Collections.Generic;
using DG.Tweening.Core.Enums;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    public class TweenManager : MonoBehaviour
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static TweenManager driver;

        internal static void EnsureDriver()
        {
            if (driver == null)
            {
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                driver = go.AddComponent<TweenManager>();
            }
        }

        internal static void Add(Tween t)
        {
            EnsureDriver();
            tweens.Add(t);
        }

        internal static List<Tween> Of(object target)
        {
            return tweens.FindAll(t => t.state != TweenState.Killed && Equals(t.target, target));
        }

        /// <summary>
        /// Every tween steps by Time.deltaTime here, while DOTween also scales time by
        /// DOTween.timeScale and each tween's own timeScale, and offers late, fixed and manual
        /// updates.
        /// </summary>
        void Update()
        {
            float dt = Time.deltaTime;
            foreach (Tween t in tweens.ToArray())
            {
                if (t.inSequence || t.state == TweenState.Killed)
                {
                    continue;
                }
                try
                {
                    t.Step(dt);
                }
                catch (Exception e)
                {
                    t.state = TweenState.Killed;
                    Debug.LogException(e);
                }
            }
            tweens.RemoveAll(t => t.state == TweenState.Killed);
        }
    }
}
