using UnityEngine;

/// <summary>
/// 挂在常驻对象上的图集管理组件
/// </summary>
public class UIAtlasManager : MonoBehaviour
{
}
