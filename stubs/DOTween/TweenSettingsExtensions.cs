// Stand-in for DOTween's TweenSettingsExtensions: the chained settings and callbacks the game sets on a tween.
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetTarget<T>(this T t, object target) where T : Tween
        {
            t.target = target;
            return t;
        }

        // Takes the timing of another tween: its ease, delay and loops.
        public static T SetAs<T>(this T t, Tween asTween) where T : Tween
        {
            // DOTween's SetAs also copies the id, time scale and callbacks of asTween; this stub
            // copies only its ease, delay and loops.
            t.ease = asTween.ease;
            t.delay = asTween.delay;
            t.loops = asTween.loops;
            t.loopType = asTween.loopType;
            return t;
        }

        public static T OnPlay<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onPlay = action;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onUpdate = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }
}
