using UnityEngine;

/// <summary>
/// 常驻的 AssetBundle 加载
/// </summary>
public class BundleAsset
{
    public static AssetBundle LoadAb(string abName)
    {
        return ResourceBundlePoolEVDATO.RequestResourceBundleImmediate(abName);
    }
}
