/*
 * changeScene stores the scene number, which ShareLinkContent only includes in its log line along
 * with the title, description, URL and image.
 */
using UnityEngine;

/// <summary>
/// 微信分享: 选分享场景(0 会话, 1 朋友圈)后分享链接; 本平台没有微信, 分享只记日志
/// </summary>
public class WXSDKMgr : SingletonTemplate<WXSDKMgr>
{
    public int scene;

    public void changeScene(int scene)
    {
        this.scene = scene;
    }

    public void ShareLinkContent(string title, string desc, string url, string image)
    {
        Debug.Log("share to wechat scene " + scene + ": " + title + " " + desc + " " + url + " " + image);
    }
}

/// <summary>
/// 按物体缩放调整粒子特效大小(粒子不模拟, 只记缩放)
/// </summary>
public class LsyParticleScale : MonoBehaviour
{
    public float scale = 1f;

    void Start()
    {
        // Scale is read once at Start from the world x scale; later changes aren't picked up.
        scale = transform.lossyScale.x;
    }
}
