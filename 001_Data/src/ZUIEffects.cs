/*
 * Small UI behaviours: a Vector3 tween written to local scale or local Euler angles, a press-scale
 * effect, a click sound, a hideable mount point and a rough size estimate for emoji text. The
 * tween advances only after Begin sets playing. Each Update adds deltaTime, applies the
 * straight-line blend and, on reaching the end, stops and calls OnComplete once. Finish jumps to
 * `to` without calling OnComplete. Reverse only swaps the ends, so Begin must follow it to play
 * backwards.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// 缩放/旋转补间的公共部分: from 到 to, 用时 Duration 秒, 结束回调 OnComplete, 可反向
/// </summary>
public abstract class ZUITweenBase : MonoBehaviour
{
    public Vector3 from;
    public Vector3 to;
    public float Duration = 1f;
    public UnityAction OnComplete;
    bool playing;
    float time;

    public void Begin()
    {
        time = 0;
        playing = true;
        // Applying `from` at once means the start value shows even before the first Update runs.
        apply(from);
    }

    public void Finish()
    {
        playing = false;
        apply(to);
    }

    /// <summary>
    /// 交换起止值
    /// </summary>
    public void Reverse()
    {
        Vector3 tmp = from;
        from = to;
        to = tmp;
    }

    void Update()
    {
        if (!playing)
        {
            return;
        }
        time += Time.deltaTime;
        // A Duration of zero or less jumps straight to t = 1, so the tween ends and calls
        // OnComplete on its first frame instead of dividing by zero.
        float t = Duration > 0 ? Mathf.Clamp01(time / Duration) : 1;
        apply(from + (to - from) * t);
        if (t >= 1)
        {
            playing = false;
            if (OnComplete != null)
            {
                OnComplete();
            }
        }
    }

    protected abstract void apply(Vector3 value);
}

public class ZUITweenScale : ZUITweenBase
{
    protected override void apply(Vector3 value)
    {
        transform.localScale = value;
    }
}

public class ZUITweenRotation : ZUITweenBase
{
    protected override void apply(Vector3 value)
    {
        transform.localEulerAngles = value;
    }
}

/// <summary>
/// 按下/抬起时缩放控件
/// </summary>
public class ZUIPointerEffect : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public float pressScale = 0.95f;

    public virtual void OnPointerDown(PointerEventData eventData)
    {
        // Scale is set outright, not multiplied, so any other scale on the control becomes
        // pressScale on press and 1 on release.
        transform.localScale = Vector3.one * pressScale;
    }

    public virtual void OnPointerUp(PointerEventData eventData)
    {
        transform.localScale = Vector3.one;
    }
}

/// <summary>
/// 点击按钮时播放按钮音效
/// </summary>
public class ZUIButtonSound : MonoBehaviour, IPointerClickHandler
{
    public int soundId = (int)SingleAudioArrtypeEnum.UITap;

    public void OnPointerClick(PointerEventData eventData)
    {
        AudioAssetManager.Singleton.PlaySoundById(soundId, AudioAssetManager.SingleUIMusicEnumType.invalid);
    }
}

/// <summary>
/// 角色身上的挂点(名字、特效跟随的位置)
/// </summary>
public class ZUIMountingPoint : MonoBehaviour
{
    public void Hide()
    {
        gameObject.SetActive(false);
    }
}

/// <summary>
/// 带表情的文字: 按文字估算显示大小
/// </summary>
public class ZuiEmoji : MonoBehaviour
{
    public float fontSize = 22;
    public float lineWidth = 400;

    public Vector2 getSize(string text)
    {
        // Width guesses one fontSize per character: 30 characters at 22 give 660, which wraps to
        // ceil(660/400) = 2 lines, so the size is (400, 2*22*1.2 = 52.8). Empty text still counts
        // as one line.
        float width = string.IsNullOrEmpty(text) ? 0 : text.Length * fontSize;
        int lines = Mathf.Max(1, Mathf.CeilToInt(width / lineWidth));
        return new Vector2(Mathf.Min(width, lineWidth), lines * fontSize * 1.2f);
    }
}
