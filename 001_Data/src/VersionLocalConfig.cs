/*
 * Reads and saves the local app and resource version as JSON, and compares dotted version strings
 * segment by segment to decide whether an incoming resource version is newer.
 */
using System;
using System.IO;
using Newtonsoft.Json;

/// <summary>
/// VersionConfigLocal(.json): 本地程序版本和资源版本
/// </summary>
public class VersionLocalConfig
{
    public string AppVer;
    public string ResVer;

    public static VersionLocalConfig load(string json)
    {
        if (string.IsNullOrEmpty(json))
        {
            // Empty input yields null rather than a default config.
            return null;
        }
        return JsonConvert.DeserializeObject<VersionLocalConfig>(json);
    }

    /// <summary>
    /// 资源更新完成: 记下新的资源版本并存到包外的 VersionConfigLocal.json
    /// </summary>
    public void increaseResVerAndSave(string resVer)
    {
        // ResVer only moves forward, but the file is written every time.
        if (VersionCompare.appVersionCompare(resVer, ResVer) > 0)
        {
            ResVer = resVer;
        }
        File.WriteAllText(GameConfig.getVersionFilePath() + ".json", JsonConvert.SerializeObject(this));
    }
}

/// <summary>
/// 版本号比较: 按点分的各段数字依次比较
/// </summary>
public static class VersionCompare
{
    /// <returns>a 大于 b 为正, 相等为 0, 小于为负</returns>
    public static int appVersionCompare(string a, string b)
    {
        string[] pa = (a ?? string.Empty).Trim().Split('.');
        string[] pb = (b ?? string.Empty).Trim().Split('.');
        for (int i = 0; i < Math.Max(pa.Length, pb.Length); i++)
        {
            int va = 0, vb = 0;
            // Missing or non-numeric segments count as 0: "1.2" equals "1.2.0", and "1.2.10"
            // against "1.2.9" returns 10 - 9 = 1.
            if (i < pa.Length) int.TryParse(pa[i], out va);
            if (i < pb.Length) int.TryParse(pb[i], out vb);
            if (va != vb)
            {
                return va - vb;
            }
        }
        return 0;
    }
}

/// <summary>
/// 平台安装包的下载地址
/// </summary>
[Serializable]
public class DownloadUrlJsonData
{
    public string download_url_android;
    public string download_url_ios;
}
