// Stand-in for DOTween's Tween, Tweener and Sequence: a value moved over time by an ease, with delay, loops and callbacks.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Core.Easing;
using DG.Tweening.Core.Enums;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal object target;
        internal float duration;
        internal float delay;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal TweenCallback onPlay;
        internal TweenCallback onUpdate;
        internal TweenCallback onComplete;
        internal TweenState state = TweenState.Waiting;
        internal bool inSequence;
        float elapsed;

        internal Tween(object target, float duration)
        {
            this.target = target;
            this.duration = duration;
            TweenManager.Add(this);
        }

        // Reads the start values when the tween starts playing (after its delay).
        internal abstract void Startup();

        // Puts the value at eased position t (0 = start, 1 = end).
        internal abstract void Apply(float t);

        internal void Step(float deltaTime)
        {
            elapsed += deltaTime;
            Goto(elapsed);
        }

        // Time is counted from the tween's creation, its delay included.
        internal void Goto(float time)
        {
            if (state == TweenState.Killed || time < delay)
            {
                return;
            }
            if (state == TweenState.Waiting)
            {
                state = TweenState.Playing;
                Startup();
                if (onPlay != null) onPlay();
            }
            float t = time - delay;
            if (loops >= 0 && t >= duration * loops)
            {
                Apply(loopType == LoopType.Yoyo && loops % 2 == 0 ? 0f : 1f);
                if (onUpdate != null) onUpdate();
                state = TweenState.Killed;
                if (onComplete != null) onComplete();
                return;
            }
            int loop = duration > 0 ? (int)(t / duration) : 0;
            float pos = duration > 0 ? t / duration - loop : 1f;
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
            {
                pos = 1f - pos;
            }
            Apply(EaseManager.Evaluate(ease, pos));
            if (onUpdate != null) onUpdate();
        }

        // Sends the tween to its end and calls OnComplete; tweens that loop for ever are left alone.
        internal void Complete()
        {
            if (state != TweenState.Killed && loops >= 0)
            {
                Goto(delay + duration * loops);
            }
        }

        public void Kill(bool complete = false)
        {
            if (complete)
            {
                Complete();
            }
            state = TweenState.Killed;
        }

        public bool IsActive()
        {
            return state != TweenState.Killed;
        }

        public float Duration(bool includeLoops = true)
        {
            if (!includeLoops) return duration;
            return loops < 0 ? float.PositiveInfinity : duration * loops;
        }
    }

    public class Tweener : Tween
    {
        readonly Func<Action<float>> startup;
        Action<float> apply;

        // startup reads the start value and gives back the setter for a position.
        internal Tweener(object target, float duration, Func<Action<float>> startup) : base(target, duration)
        {
            this.startup = startup;
        }

        internal override void Startup()
        {
            apply = startup();
        }

        internal override void Apply(float t)
        {
            apply(t);
        }
    }

    public sealed class Sequence : Tween
    {
        readonly List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();

        internal Sequence() : base(null, 0f)
        {
            ease = Ease.Linear;
        }

        public Sequence Append(Tween t)
        {
            return Insert(duration, t);
        }

        public Sequence Insert(float atPosition, Tween t)
        {
            // DOTween logs an error and skips a tween already in a Sequence; this stub nests it
            // again.
            t.inSequence = true;
            items.Add(new KeyValuePair<float, Tween>(atPosition, t));
            duration = Math.Max(duration, atPosition + t.delay + t.Duration(true));
            return this;
        }

        internal override void Startup()
        {
        }

        // At the end every nested tween is sent to its end, whatever the rounding of the times.
        internal override void Apply(float t)
        {
            float time = t * duration;
            foreach (var item in items)
            {
                if (t >= 1f)
                {
                    item.Value.Complete();
                }
                else
                {
                    item.Value.Goto(time - item.Key);
                }
            }
        }
    }
}
