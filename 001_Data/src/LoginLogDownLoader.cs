/********************************** 
 * Filename: LoginLogDownLoader.cs
 * Function: 登陆日志下载器
 **********************************/
using UnityEngine;

public class LoginLogDownLoader : SingletonTemplate<LoginLogDownLoader>
{
    private string dd = "app?uid=";
    private float mTimeout = 5;
    public void startDownloadLoginLog(string id)
    {
    }

    /// <summary>
    /// Reads the text through WWWLoaderURL.getWWWText and stops with an error log on empty text or
    /// a failed JSON parse.
    /// </summary>
    private void onDownloadCmp(WWW www)
    {
        string text = WWWLoaderURL.getWWWText(www);
        if (string.IsNullOrEmpty(text))
        {
            Debug.LogError("下载版本列表失败，请确认网络连接正常！");
            return;
        }
        LoginLogList loginLogList = JsonUtility.FromJson<LoginLogList>(text);
        if (loginLogList == null)
        {
            Debug.LogError("解析登陆日志失败！！");
            return;
        }

        // The event carries no payload.
        GlobalED.dispatchEvent(EventId.LoginLogDownLoader, null);
    }

    /// <summary>
    /// Only the timeout path calls WebDownloadUtils.finishDownload; the failure path just logs.
    /// </summary>
    private void onServerListTimeout()
    {
        WebDownloadUtils.finishDownload();
        Logger.err("登陆日志下载超时!");
    }

    private void onServerListFailed()
    {
        Logger.err("登陆日志下载失败!");
    }
}
