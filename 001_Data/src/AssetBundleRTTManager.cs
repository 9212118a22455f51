using UnityEngine;

/// <summary>
/// 挂在常驻对象上的 AssetBundle 渲染贴图管理组件
/// </summary>
public class AssetBundleRTTManager : MonoBehaviour
{
}
