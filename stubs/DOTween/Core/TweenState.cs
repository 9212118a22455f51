// Stand-in for DOTween's DG.Tweening.Core.Enums: where a tween is in its life.
namespace DG.Tweening.Core.Enums
{
    public enum TweenState
    {
        Waiting,
        Playing,
        Killed,
    }
}
