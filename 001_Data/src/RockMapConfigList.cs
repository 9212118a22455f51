/*
 * Loads the current world map's size and terrain from JSON into the static Current. It tries the
 * outer config file first and falls back to IOLoader's copy. The file also declares a plain holder
 * for one server's map settings and a static set of downloaded subpackage file names.
 */
using System;
using UnityEngine;

/// <summary>
/// 当前服务器世界地图的配置(尺寸和地形数据), 从配置目录下以地图名命名的文件读取
/// </summary>
[Serializable]
public class RockMapConfigList
{
    public int width;
    public int height;
    /// <summary>
    /// This stays an empty array, not null, when Current is built with new as the fallback.
    /// </summary>
    public int[] terrain = new int[0];

    public static RockMapConfigList Current { get; private set; }

    public static void LoadConfigSync(string mapName)
    {
        string json = GameConfig.loadOuterFile(mapName, false);
        if (string.IsNullOrEmpty(json))
        {
            // This fallback is only tried when the outer file gave nothing.
            byte[] data = IOLoader.Instance.LoadSync(mapName + ".json");     // the map downloaded or shipped in the package
            json = data == null ? null : System.Text.Encoding.UTF8.GetString(data);
        }
        // When both sources are empty, Current becomes a map with zero width and height and no
        // terrain, rather than null.
        Current = string.IsNullOrEmpty(json) ? new RockMapConfigList() : JsonUtility.FromJson<RockMapConfigList>(json);
    }
}

/// <summary>
/// 服务器列表里一个服务器的地图: 地图名, 地图资源包, 地图资源文件列表
/// </summary>
public class ServerMapConfigData
{
    public string mapName { get; set; }
    public string mapRes { get; set; }
    public string mapFileList { get; set; }
}

/// <summary>
/// 已下载的分包资源
/// </summary>
public class AssetManager
{
    /// <summary>
    /// Names only accumulate: duplicates are ignored by the set, and nothing in this class removes
    /// them.
    /// </summary>
    static System.Collections.Generic.HashSet<string> subpackageFiles = new System.Collections.Generic.HashSet<string>();

    /// <summary>
    /// 登记刚下载完成的分包文件, 之后按名字加载时从下载目录取
    /// </summary>
    public static void refreshSubpackage(System.Collections.Generic.List<string> fileNames)
    {
        if (fileNames == null)
        {
            return;
        }
        foreach (string name in fileNames)
        {
            subpackageFiles.Add(name);
        }
        // The logged count is the total across all calls, not just this batch.
        Logger.dbg("subpackage files ready: " + subpackageFiles.Count);
    }
}
