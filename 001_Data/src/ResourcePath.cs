
/// <summary>
/// 资源路径
/// </summary>
public class ResourcePath
{
    /// <summary>
    /// 下载的资源（分包、热更）所在目录
    /// </summary>
    public static string DLCUri
    {
        get { return GameConfig.BinFilePath; }
    }
}
