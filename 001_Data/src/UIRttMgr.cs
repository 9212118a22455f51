/*
 * Caches one render texture per key, creating it on the first request and returning the stored one
 * afterwards.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 界面特效用的渲染纹理, 按 key 复用
/// </summary>
public class UIRttMgr
{
    private Dictionary<string, RenderTexture> mRtts = new Dictionary<string, RenderTexture>();

    public RenderTexture GetRtt(string key, int width, int height)
    {
        RenderTexture rtt;
        // A destroyed texture compares equal to null and is recreated. width and height matter
        // only on creation, so a cached key ignores new sizes.
        if (!mRtts.TryGetValue(key, out rtt) || rtt == null)
        {
            rtt = RenderTexture.GetTemporary(width, height, 1, RenderTextureFormat.ARGB32, RenderTextureReadWrite.sRGB);
            rtt.name = key;
            mRtts[key] = rtt;
        }
        return rtt;
    }
}
