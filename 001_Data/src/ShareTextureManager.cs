/*
 * Caches shared textures, each loaded from its own asset bundle, under a key made of the
 * lower-cased name plus StrFixed.GetAfterAB, with a life counter per entry. GetTexture reuses or
 * loads a texture and resets its life. ClearAllFlag ages every entry and destroys textures beyond
 * a device-dependent count, and TryClearAsset then drops entries whose life reached zero or whose
 * texture was destroyed. Initialize must run first, because error_texture stays null until then.
 */
using UnityEngine;
using Object = UnityEngine.Object;
using System.Collections.Generic;
using UnityEngine.UI; // Required when Using UI elements.
using System;

public class ShareTextureManager : SingletonBehaviour<ShareTextureManager>
{
    class TextureUsage
    {
        public Texture2D tex2d;
        public int lifeValue = 3;
    }
    private const int defaultLiftValue = 1;

    Texture2D error_texture;
    Dictionary<string, TextureUsage> loadedTexs = new Dictionary<string, TextureUsage>();
    public void Initialize()
    {
        error_texture = new Texture2D(2, 2, TextureFormat.ARGB32, false);
        // Each channel is 1 out of 255 with alpha 0, so the fallback is a 2x2 nearly black, fully
        // transparent texture.
        Color32 pureWhite = new Color32(1, 1, 1, 0);
        error_texture.SetPixels32(new Color32[] { pureWhite, pureWhite, pureWhite, pureWhite });
        error_texture.name = "__error_texture__";
        error_texture.Apply();
    }
    public Texture2D GetTexture(string name, bool isEffectTex = false)
    {
        if (string.IsNullOrEmpty(name) || name == "__error_texture__")
            return error_texture;
        name = name.ToLower();
        name = name + StrFixed.GetAfterAB;

        TextureUsage tu = null;
        loadedTexs.TryGetValue(name, out tu);

        // A cached entry whose texture was destroyed reads as null, so the entry is dropped and
        // the bundle is loaded again.
        if (tu != null)
        {
            if (tu.tex2d != null)
            {
                // Effect textures get life 2 and others get 1. After one ClearAllFlag and
                // TryClearAsset cycle without reuse, a normal texture falls to 0 and leaves the
                // cache, while an effect texture stays at 1.
                tu.lifeValue = isEffectTex ? defaultLiftValue * 2 : defaultLiftValue;
                return tu.tex2d;
            }
            else
            {
                loadedTexs.Remove(name);
            }
        }

        AssetBundle ab = ResourceBundlePoolEVDATO.RequestResourceBundleImmediate(name);

        if (ab == null)
        {
            Debug.LogError("加载公共图片失败:" + name);
            return error_texture;
        }


        Texture2D tex = ab.mainAsset as Texture2D;
        // When the main asset is not a texture, the error texture is returned and nothing is
        // cached, so the next call tries the bundle again.
        if (tex == null)
        {
            Debug.LogError("share texture ab mainAsset is not a texture!! " + name);
            tex = error_texture;
        }
        else
        {
            loadedTexs.Add(name, new TextureUsage() { tex2d = tex, lifeValue = isEffectTex ? defaultLiftValue * 2 : defaultLiftValue });
        }
        ab.Unload(false);
        return tex;
    }

    public void ClearAllFlag()
    {
        int clearLimit = 100;
        if (DeviceProfiler.CurrDeviceLevel == DeviceProfiler.DeviceLevel.LOW)
            clearLimit = 20;

        // Example: 130 entries on a normal device give a limit of 100, so 30 textures are
        // destroyed, taken from the first non-null entries the dictionary enumerates. Those
        // entries stay in the map until TryClearAsset runs.
        int destroy_count = Mathf.Max(0, loadedTexs.Count - clearLimit);

        foreach (var kv in loadedTexs)
        {
            if (kv.Value != null)
            {
                if (destroy_count-- > 0)
                {
                    if (kv.Value.tex2d != null)
                    {
                        Object.DestroyImmediate(kv.Value.tex2d, true);
                    }
                }
                kv.Value.lifeValue--;
            }
        }
    }

    public void TryClearAsset()
    {
        List<string> garbageList = new List<string>();
        foreach (var kv in loadedTexs)
        {
            if (kv.Value == null || kv.Value.lifeValue <= 0 || kv.Value.tex2d == null)
            {
                garbageList.Add(kv.Key);
            }
        }

        for(int i = 0;i < garbageList.Count;i++)
        {
            loadedTexs.Remove(garbageList[i]);
        }
    }
}
