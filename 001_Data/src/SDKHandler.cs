using UnityEngine;

/// <summary>
/// 挂在常驻对象上，接收平台 SDK 发回的消息
/// </summary>
public class SDKHandler : MonoBehaviour
{
}
