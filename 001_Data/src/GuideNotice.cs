/*
 * Pulses a UI control's opacity through a CanvasGroup, which is added on the first frame it is
 * needed. The setters return the component so calls can be chained. doPlay and doPause start and
 * stop the pulse, and destroying the component leaves the control fully opaque.
 */
using UnityEngine;

/// <summary>
/// 提示闪烁: 挂在要提醒玩家注意的控件上, 透明度来回变化
/// </summary>
public class GuideNotice : MonoBehaviour
{
    public enum NoticeType
    {
        None = 0,
        Shine = 1,
    }

    public NoticeType Type = NoticeType.Shine;
    float duration = 1f;
    float minAlpha = 0f;
    bool blocksRaycasts;
    bool playing = true;
    float time;
    CanvasGroup group;

    public GuideNotice setNoticeType(NoticeType type)
    {
        Type = type;
        return this;
    }

    public GuideNotice setDuration(float duration)
    {
        this.duration = duration;
        return this;
    }

    public GuideNotice setAlpha(float alpha)
    {
        minAlpha = alpha;
        return this;
    }

    public GuideNotice setBlocksRaycasts(bool blocks)
    {
        blocksRaycasts = blocks;
        return this;
    }

    public void doPlay()
    {
        playing = true;
    }

    /// <summary>
    /// 停止闪烁, 恢复不透明
    /// </summary>
    public void doPause()
    {
        playing = false;
        // Resetting time makes the next doPlay start again from full opacity.
        time = 0;
        if (group != null)
        {
            group.alpha = 1;
        }
    }

    void Update()
    {
        if (Type != NoticeType.Shine || !playing)
        {
            return;
        }
        if (group == null)
        {
            group = gameObject.getOrAddComponent<CanvasGroup>();
        }
        time += Time.deltaTime;
        // One full cycle lasts duration seconds: alpha is 1 at time 0 and minAlpha at duration/2.
        // For example, with duration 1 and minAlpha 0.3, alpha at 0.25 s is 0.3 + 0.7 × 0.707 ≈
        // 0.79.
        group.alpha = minAlpha + (1 - minAlpha) * Mathf.Abs(Mathf.Cos(time * Mathf.PI / duration));
        // Reapplied every frame, so a change made through setBlocksRaycasts takes effect on the
        // next frame.
        group.blocksRaycasts = blocksRaycasts;
    }

    void OnDestroy()
    {
        if (group != null)
        {
            group.alpha = 1;
        }
    }
}
