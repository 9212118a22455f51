/*
 * Holds the loading screen's title, tip, progress and type, and runs a completion callback once
 * progress reaches 100.
 */
using UnityEngine.Events;

/// <summary>
/// 加载过程: 记下提示文字和进度, 进度到 100 时执行完成回调
/// </summary>
public class LoadCtr : Controller<LoadCtr>
{
    public string title = string.Empty;
    public string tip = string.Empty;
    public float progress;
    public LoadingType loadingType;
    UnityAction onComplete;

    public void StartLoading(UnityAction complete, UnityAction start, LoadingType type)
    {
        onComplete = complete;
        loadingType = type;
        // StartLoading resets progress to 0 before it calls start, so a start callback that
        // reports progress begins from a clean state.
        progress = 0;
        if (start != null)
        {
            start();
        }
    }

    public void SetViewTipTxt(string title, string tip)
    {
        this.title = title;
        this.tip = tip;
    }

    public void UpdateProgress(float value)
    {
        progress = value;
        // Progress runs on a 0-100 scale. The callback is cleared before it runs, so later updates
        // at or above 100 do nothing until StartLoading sets a new one.
        if (progress >= 100 && onComplete != null)
        {
            UnityAction cb = onComplete;
            onComplete = null;
            cb();
        }
    }
}
