/*
 * Starts one coroutine per URL request that polls the WWW each frame, reports progress, and ends
 * in at most one of the timeout, fail or finish callbacks. WebDownloadUtils.Downloading counts
 * requests in flight: it rises when a request starts and falls when it times out or completes.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 网址下载: 每个请求一个协程, 带超时, 进度, 成功/失败回调
/// </summary>
public class WWWLoaderURL : SingletonTemplate<WWWLoaderURL>
{
    public void addRequest(string url, float timeout, Action<WWW> onFinish, Action onTimeout, Action onFail, string tag)
    {
        addRequest(url, timeout, onFinish, onTimeout, onFail, null, tag);
    }

    public void addRequest(string url, float timeout, Action<WWW> onFinish, Action onTimeout, Action onFail, Action<float> onProgress, string tag)
    {
        // The tag only labels the log line.
        Logger.dbg("WWW request" + tag + ": " + url);
        WebDownloadUtils.startDownload();
        CoroutineManager.Singleton.startCoroutine(load(url, timeout, onFinish, onTimeout, onFail, onProgress));
    }

    IEnumerator load(string url, float timeout, Action<WWW> onFinish, Action onTimeout, Action onFail, Action<float> onProgress)
    {
        WWW www = new WWW(url);
        // The timeout uses real time, so the game's time scale doesn't stretch it.
        float start = Time.realtimeSinceStartup;
        while (!www.isDone)
        {
            if (Time.realtimeSinceStartup - start > timeout)
            {
                WebDownloadUtils.finishDownload();
                if (onTimeout != null) onTimeout();
                yield break;
            }
            if (onProgress != null) onProgress(www.progress);
            yield return null;
        }
        // The counter falls before the error check, so failed requests are counted as finished
        // too.
        WebDownloadUtils.finishDownload();
        if (!string.IsNullOrEmpty(www.error))
        {
            Logger.err("WWW failed: " + url + " " + www.error);
            if (onFail != null) onFail();
            yield break;
        }
        // Progress is forced to 1 before onFinish on success.
        if (onProgress != null) onProgress(1f);
        if (onFinish != null) onFinish(www);
    }

    public static string getWWWString(WWW www)
    {
        if (www == null || www.bytes == null)
        {
            return string.Empty;
        }
        // Decodes the raw bytes as UTF-8; a null request or body gives an empty string.
        return System.Text.Encoding.UTF8.GetString(www.bytes);
    }

    public static string getWWWText(WWW www)
    {
        return getWWWString(www);
    }
}

/// <summary>
/// 正在进行的网址下载数
/// </summary>
public static class WebDownloadUtils
{
    public static int Downloading;

    public static void startDownload()
    {
        Downloading++;
    }

    public static void finishDownload()
    {
        // Clamped so extra finish calls can't push the count below 0.
        if (Downloading > 0)
        {
            Downloading--;
        }
    }
}
