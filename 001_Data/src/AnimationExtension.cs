/*
 * Extension methods that play Animation clips named after AnimStateEnum members and, when a
 * callback is given, run it once the clip's length has elapsed. PlayExt starts the clip, then
 * callAfterClip schedules onComplete through CoroutineManager using that length.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Animation 扩展：按名字取片段、播放并在播完时回调
/// </summary>
public static class AnimationExtension
{
    public static string getClipName(AnimStateEnum state)
    {
        // Clip names must match enum member names exactly, e.g. AnimStateEnum.idle looks up a clip
        // named idle.
        return state.ToString();
    }

    public static AnimationClip GetClipExt(this Animation anim, string clipName)
    {
        if (anim == null || string.IsNullOrEmpty(clipName))
        {
            return null;
        }
        return anim.GetClip(clipName);
    }

    public static void PlayExt(this Animation anim, AnimStateEnum state, UnityAction onComplete = null)
    {
        PlayExt(anim, getClipName(state), onComplete);
    }

    public static void PlayExt(this Animation anim, string clipName, UnityAction onComplete = null)
    {
        anim.Play(clipName);
        callAfterClip(anim, clipName, onComplete);
    }

    public static void CrossFadeExt(this Animation anim, string clipName, float fadeLength)
    {
        anim.CrossFade(clipName, fadeLength);
    }

    static void callAfterClip(Animation anim, string clipName, UnityAction onComplete)
    {
        if (onComplete == null)
        {
            return;
        }
        AnimationClip clip = anim.GetClip(clipName);
        // A missing clip gives a zero delay, so the callback still runs.
        float length = clip == null ? 0f : clip.length;
        CoroutineManager.Singleton.delayedCall(length, onComplete);
    }
}
