// Stand-in for DOTween's shortcut extensions (DOMove, DOScale, DOFade, ... DOKill, DOComplete) on Unity components.
using System;
using DG.Tweening.Plugins;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * t;
        }

        static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * t;
        }

        static Color Lerp(Color a, Color b, float t)
        {
            return new Color(Lerp(a.r, b.r, t), Lerp(a.g, b.g, t), Lerp(a.b, b.b, t), Lerp(a.a, b.a, t));
        }

        static float Snap(float v, bool snapping)
        {
            return snapping ? (float)Math.Round(v) : v;
        }

        static Vector3 Snap(Vector3 v, bool snapping)
        {
            return snapping ? new Vector3(Snap(v.x, true), Snap(v.y, true), Snap(v.z, true)) : v;
        }

        // The shortest way from angle a to angle b, in degrees.
        static float DeltaAngle(float a, float b)
        {
            float d = (b - a) % 360f;
            if (d > 180f) d -= 360f;
            else if (d < -180f) d += 360f;
            return d;
        }

        static Vector3 DeltaAngles(Vector3 a, Vector3 b)
        {
            return new Vector3(DeltaAngle(a.x, b.x), DeltaAngle(a.y, b.y), DeltaAngle(a.z, b.z));
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 from = target.position;
                return t => target.position = Snap(Lerp(from, endValue, t), snapping);
            });
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 from = target.localPosition;
                return t => target.localPosition = Snap(Lerp(from, endValue, t), snapping);
            });
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return new Tweener(target, duration, () =>
            {
                float from = target.localPosition.x;
                return t =>
                {
                    Vector3 p = target.localPosition;
                    p.x = Snap(Lerp(from, endValue, t), snapping);
                    target.localPosition = p;
                };
            });
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return new Tweener(target, duration, () =>
            {
                float from = target.localPosition.y;
                return t =>
                {
                    Vector3 p = target.localPosition;
                    p.y = Snap(Lerp(from, endValue, t), snapping);
                    target.localPosition = p;
                };
            });
        }

        // Moves by an offset, adding to whatever else moves the transform at the same time.
        public static Tweener DOBlendableLocalMoveBy(this Transform target, Vector3 byValue, float duration, bool snapping = false)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 done = Vector3.zero;
                return t =>
                {
                    Vector3 now = Snap(byValue * t, snapping);
                    target.localPosition = target.localPosition + (now - done);
                    done = now;
                };
            });
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 from = target.localScale;
                return t => target.localScale = Lerp(from, endValue, t);
            });
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                float from = target.localScale.x;
                return t =>
                {
                    Vector3 s = target.localScale;
                    s.x = Lerp(from, endValue, t);
                    target.localScale = s;
                };
            });
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                float from = target.localScale.y;
                return t =>
                {
                    Vector3 s = target.localScale;
                    s.y = Lerp(from, endValue, t);
                    target.localScale = s;
                };
            });
        }

        // Fast: each angle turns the shortest way to its end value.
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            // mode is ignored here, so every mode acts as Fast, with each Euler angle turning its
            // shortest way; in DOTween, FastBeyond360 can make a turn of more than 360 degrees.
            return new Tweener(target, duration, () =>
            {
                Vector3 from = target.eulerAngles;
                Vector3 by = DeltaAngles(from, endValue);
                return t => target.eulerAngles = from + by * t;
            });
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            // As in DORotate, mode is ignored and each local Euler angle takes its shortest way.
            return new Tweener(target, duration, () =>
            {
                Vector3 from = target.localEulerAngles;
                Vector3 by = DeltaAngles(from, endValue);
                return t => target.localEulerAngles = from + by * t;
            });
        }

        // The path starts where the transform is and passes through every waypoint.
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode, int resolution = 10)
        {
            // pathType, pathMode and resolution are ignored here: every path is a Catmull-Rom
            // curve, while in DOTween PathType.Linear moves along straight segments.
            return new Tweener(target, duration, () =>
            {
                Vector3[] points = PathPlugin.WithStart(target.position, path);
                return t => target.position = PathPlugin.CatmullRom(points, t);
            });
        }

        public static Tweener DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode, int resolution = 10)
        {
            // As in DOPath, on local position, with the same arguments ignored.
            return new Tweener(target, duration, () =>
            {
                Vector3[] points = PathPlugin.WithStart(target.localPosition, path);
                return t => target.localPosition = PathPlugin.CatmullRom(points, t);
            });
        }

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return new Tweener(target, duration, () =>
            {
                Vector3 from = target.sizeDelta;
                return t => target.sizeDelta = Snap(Lerp(from, endValue, t), snapping);
            });
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                float from = target.alpha;
                return t => target.alpha = Lerp(from, endValue, t);
            });
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                float from = target.color.a;
                return t =>
                {
                    Color c = target.color;
                    c.a = Lerp(from, endValue, t);
                    target.color = c;
                };
            });
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                Color from = target.color;
                return t => target.color = Lerp(from, endValue, t);
            });
        }

        public static Tweener DOFloat(this Material target, float endValue, string property, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                float from = target.GetFloat(property);
                return t => target.SetFloat(property, Lerp(from, endValue, t));
            });
        }

        // Kills the tweens of this target; returns how many.
        public static int DOKill(this Component target, bool complete = false)
        {
            int n = 0;
            foreach (Tween t in Core.TweenManager.Of(target))
            {
                t.Kill(complete);
                n++;
            }
            return n;
        }

        // Sends the tweens of this target to their end, calling their OnComplete; returns how many.
        public static int DOComplete(this Component target, bool withCallbacks = false)
        {
            // withCallbacks is ignored here; in DOTween it only concerns the inner callbacks of
            // Sequences.
            int n = 0;
            foreach (Tween t in Core.TweenManager.Of(target))
            {
                t.Complete();
                n++;
            }
            return n;
        }
    }
}
