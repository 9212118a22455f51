// Stand-in for DOTween's DG.Tweening.Core.Easing: the ease curves the game uses.
namespace DG.Tweening.Core.Easing
{
    public static class EaseManager
    {
        const float Overshoot = 1.70158f;

        // Position t from 0 to 1 along the curve of ease.
        public static float Evaluate(Ease ease, float t)
        {
            float u = t - 1f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.OutQuad: return -t * (t - 2f);
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: return u * u * u + 1f;
                case Ease.InQuart: return t * t * t * t;
                case Ease.OutQuint: return u * u * u * u * u + 1f;
                case Ease.InBack: return t * t * ((Overshoot + 1f) * t - Overshoot);
                default: return u * u * ((Overshoot + 1f) * u + Overshoot) + 1f;
            }
        }
    }
}
