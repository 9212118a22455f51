// Stand-in for DOTween's DG.Tweening.DOTween, its enums and TweenCallback: the entry points the game calls.
using DG.Tweening.Core;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear,
        OutQuad,
        InOutQuad,
        InCubic,
        OutCubic,
        InQuart,
        OutQuint,
        InBack,
        OutBack,
    }

    public enum LoopType
    {
        Restart,
        Yoyo,
    }

    public enum PathType
    {
        CatmullRom,
    }

    public enum PathMode
    {
        Full3D,
    }

    public enum RotateMode
    {
        Fast,
    }

    public static class DOTween
    {
        /// <summary>
        /// DOTween's Init takes recycling, safe-mode and log settings and returns an object for
        /// chaining further settings; this stub takes no arguments and returns nothing.
        /// </summary>
        public static void Init()
        {
            TweenManager.EnsureDriver();
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return new Tweener(null, duration, () =>
            {
                float from = getter();
                return t => setter(from + (endValue - from) * t);
            });
        }

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return new Tweener(null, duration, () =>
            {
                int from = getter();
                return t => setter((int)System.Math.Round(from + (endValue - from) * t));
            });
        }

        public static Sequence Sequence()
        {
            return new Sequence();
        }
    }
}
