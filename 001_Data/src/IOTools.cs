/*
 * Resolves a resource file name to a full path, checking the download folder first and then a
 * per-platform package folder. Init must run first to pick the package folder; until then only the
 * download folder is searched.
 */
using System.IO;
using UnityEngine;

/// <summary>
/// 资源文件的路径查找
/// </summary>
public class IOTools
{
    public static string abSuffix = ".assetbundle";

    static string packagePath;

    public static void Init()
    {
        // iOS reads from streaming assets, Android from the assets inside the package, and every
        // other platform from a ResEx folder next to the data folder.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            packagePath = Application.streamingAssetsPath + "/ResEx/AB_Ios/";
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            packagePath = Application.dataPath + "!assets/ResEx/Android/";
        }
        else
        {
            packagePath = Application.dataPath + "/../ResEx/Android/";
        }
    }

    /// <summary>
    /// 资源的完整路径：先找下载目录，再找包内；都没有返回空串
    /// </summary>
    public static string getResPath(string name)
    {
        // A downloaded copy takes precedence, so downloaded files replace the packaged ones.
        string path = ResourcePath.DLCUri + "/" + name;
        if (File.Exists(path))
        {
            return path;
        }
        if (packagePath != null && File.Exists(packagePath + name))
        {
            return packagePath + name;
        }
        return string.Empty;
    }
}
