/*
 * Starts DOTween animations on UI transforms and calls back when they finish. moveAni moves or
 * scales a node while fading a CanvasGroup. dispalyAni snaps a node to a start value and tweens it
 * to an end value, with optional deactivation. show collapses a node's scale and grows it back. In
 * the first two methods, durations are multiplied by timeScale, and the CanvasGroup is added to
 * the animated object on demand.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 界面常用的动效：移入移出、放大、淡入淡出、展开
/// </summary>
public class TweenerMgr
{
    /// <summary>
    /// 按 type 移动或缩放节点，同时把透明度渐变到 alpha；amount 为移动距离或目标缩放
    /// </summary>
    public static void moveAni(Transform target, UnityAction onComplete, float delay, float duration, float alpha, float amount, float timeScale, HideAnimEnum type = HideAnimEnum.onClickBtn)
    {
        // Example: duration 0.4 and timeScale 0.5 give a 0.2 s tween; the delay is scaled the same
        // way here.
        float time = duration * timeScale;
        float wait = delay * timeScale;
        Tweener tweener;
        switch (type)
        {
            case HideAnimEnum.movHor:
                // amount is added to the current local position, so it acts as a distance, not a
                // target coordinate.
                tweener = target.DOLocalMoveX(target.localPosition.x + amount, time);
                break;
            case HideAnimEnum.moveTop:
            case HideAnimEnum.moveVect:
                tweener = target.DOLocalMoveY(target.localPosition.y + amount, time);
                break;
            case HideAnimEnum.onClickBtn:
                {
                    Vector3 scale = target.localScale;
                    // Press pulse: the node scales to scale*amount in half the time, then back to
                    // the saved scale in the other half. onComplete fires only after the second
                    // half. Returning early skips the shared fade below.
                    tweener = target.DOScale(scale * amount, time * 0.5f);
                    tweener.OnComplete(() =>
                    {
                        target.DOScale(scale, time * 0.5f).OnComplete(() =>
                        {
                            if (onComplete != null)
                            {
                                onComplete();
                            }
                        });
                    });
                    tweener.SetDelay(wait);
                    return;
                }
            case HideAnimEnum.bigger:
                // Here amount is an absolute uniform scale, not a factor of the current one.
                tweener = target.DOScale(Vector3.one * amount, time);
                break;
            default:
                tweener = target.gameObject.getOrAddComponent<CanvasGroup>().DOFade(alpha, time);
                break;
        }
        if (type != HideAnimEnum.jianbian)
        {
            // A second, independent fade runs alongside the move or scale. The default branch's
            // tweener is already that fade, so jianbian is left out. onComplete is tied only to
            // the main tweener.
            target.gameObject.getOrAddComponent<CanvasGroup>().DOFade(alpha, time).SetDelay(wait);
        }
        tweener.SetDelay(wait);
        tweener.OnComplete(() =>
        {
            if (onComplete != null)
            {
                onComplete();
            }
        });
    }

    /// <summary>
    /// 从 from 到 to 的淡入淡出、横向缩放或绕 Y 旋转
    /// </summary>
    public static void dispalyAni(Transform target, UnityAction onComplete, float delay, float duration, float from, float to, float timeScale, AnimType type, bool deactivateOnEnd)
    {
        float time = duration * timeScale;
        Tweener tweener;
        switch (type)
        {
            case AnimType.fadeAni:
                {
                    CanvasGroup group = target.gameObject.getOrAddComponent<CanvasGroup>();
                    // Start values are applied at call time, before the delay elapses, so the node
                    // shows its from state while waiting.
                    group.alpha = from;
                    tweener = group.DOFade(to, time);
                    break;
                }
            case AnimType.bigXAni:
                target.localScale = new Vector3(from, target.localScale.y, target.localScale.z);
                tweener = target.DOScaleX(to, time);
                break;
            default:
                {
                    // from、to 为绕 Y 旋转的四元数 y 分量
                    Vector3 euler = target.localEulerAngles;
                    target.localEulerAngles = new Vector3(euler.x, quaternionYToAngle(from), euler.z);
                    tweener = target.DOLocalRotate(new Vector3(euler.x, quaternionYToAngle(to), euler.z), time, RotateMode.Fast);
                    break;
                }
        }
        // delay is used as given here, whereas moveAni multiplies it by timeScale.
        tweener.SetDelay(delay);
        tweener.OnComplete(() =>
        {
            if (deactivateOnEnd)
            {
                // Deactivation happens before onComplete runs, so the callback finds the object
                // inactive.
                target.gameObject.SetActive(false);
            }
            if (onComplete != null)
            {
                onComplete();
            }
        });
    }

    static float quaternionYToAngle(float y)
    {
        // Treats y as the y component of a rotation about the Y axis and returns the angle in
        // degrees, 2*asin(y). For example, y=0.7071 gives 90 and y=1 gives 180. Clamping keeps
        // Asin defined for out-of-range input.
        return (float)(2.0 * System.Math.Asin(Mathf.Clamp(y, -1f, 1f)) * 180.0 / System.Math.PI);
    }

    /// <summary>
    /// 从 0 展开到原大小
    /// </summary>
    public static Tweener show(Transform target, ShowAnimEnum type, float delay)
    {
        // The current scale is saved as the end value. The tween lasts a fixed 0.2 s, and the
        // tweener is returned so callers can chain on it.
        Vector3 scale = target.localScale;
        switch (type)
        {
            case ShowAnimEnum.pushScaleX:
                target.localScale = new Vector3(0f, scale.y, scale.z);
                break;
            case ShowAnimEnum.pushScaleY:
                target.localScale = new Vector3(scale.x, 0f, scale.z);
                break;
            default:
                target.localScale = new Vector3(0f, 0f, scale.z);
                break;
        }
        Tweener tweener = target.DOScale(scale, 0.2f);
        tweener.SetDelay(delay);
        return tweener;
    }
}
