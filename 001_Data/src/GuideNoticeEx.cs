/*
 * Animates the object's local position from a point offset by moveDistance back to its resting
 * spot, once or repeatedly, then runs an optional callback. starAni records the resting spot and
 * jumps to the offset start. Update then moves the object back over duration seconds, driven by
 * the shared playing, time and endPos fields.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 引导箭头: 从起点移动到箭头位置, 可循环
/// </summary>
public class GuideNoticeEx : MonoBehaviour
{
    public bool isBegionMove;
    public Vector3 moveDistance = new Vector3(0, 60, 0);
    public float duration = 0.6f;

    bool playing;
    bool loop;
    float time;
    Vector3 endPos;
    UnityAction onComplete;

    public void starAni(bool isLoop, UnityAction complete = null)
    {
        // The resting spot is captured only when idle, so restarting mid-animation reuses the
        // first baseline instead of taking the half-moved position as the new end.
        if (!playing)
        {
            endPos = transform.localPosition;
        }
        loop = isLoop;
        onComplete = complete;
        time = 0;
        playing = true;
        transform.localPosition = endPos + moveDistance;
    }

    void Update()
    {
        if (!playing)
        {
            return;
        }
        time += Time.deltaTime;
        // Linear progress from 0 to 1. With duration 0.6, after 0.3 s t is 0.5, so a (0,60,0)
        // offset leaves the object 30 units above endPos.
        float t = Mathf.Clamp01(time / duration);
        transform.localPosition = endPos + moveDistance * (1 - t);
        if (t < 1)
        {
            return;
        }
        if (loop)
        {
            time = 0;
        }
        else
        {
            playing = false;
        }
        // The callback is cleared before it is invoked, so it fires once, at the end of the first
        // cycle, even when looping; a starAni call from inside it can install a new callback.
        if (onComplete != null)
        {
            UnityAction cb = onComplete;
            onComplete = null;
            cb();
        }
    }
}
