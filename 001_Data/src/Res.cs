/*
 * Loads prefabs from asset bundles and sprites from Resources, caches them, and hands out
 * instances or assigns them to UI images. Every prefab request goes through loadAsset, which
 * caches by name in mAssets. instantiate clones the cached prefab, and InstantiateModel,
 * InstantiateCEffect, CreateUIWindow and AsyncLoadModel all build on that path. Sprites go through
 * loadSprite and are cached in mSprites by sprite name only. Shared textures are handed to
 * ShareTextureManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 资源加载：模型、特效、界面预设走 AssetBundle，图片走图集
/// </summary>
public class Res : SingletonTemplate<Res>
{
    /// <summary>
    /// Keys are the names exactly as callers pass them, while the bundle file name is built from
    /// the lowercased name, so "Hero" and "hero" are two cache entries loaded from the same bundle.
    /// </summary>
    Dictionary<string, GameObject> mAssets = new Dictionary<string, GameObject>();
    Dictionary<string, Sprite> mSprites = new Dictionary<string, Sprite>();
    HashSet<string> mAtlases = new HashSet<string>();

    /// <summary>
    /// 同步加载预设（已加载的直接返回）
    /// </summary>
    GameObject loadAsset(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }
        GameObject asset;
        // The asset != null check reloads when a cached prefab has been destroyed, because a
        // destroyed Unity object compares equal to null.
        if (mAssets.TryGetValue(name, out asset) && asset != null)
        {
            return asset;
        }
        // For example "Hero" requests "hero.assetbundle"; a name that already ends in
        // ".assetbundle" is not suffixed again.
        AssetBundle ab = ResourceBundlePoolEVDATO.RequestResourceBundleImmediate(StrFixed.Add_After_assetbundle(name.ToLower()));
        if (ab == null)
        {
            return null;
        }
        asset = ab.mainAsset as GameObject;
        // Unload(false) frees the bundle but keeps the loaded main asset, so the cached prefab
        // stays usable.
        ab.Unload(false);
        if (asset != null)
        {
            // Renaming the prefab makes the cache key, the prefab and its clones share the
            // caller's name.
            asset.name = name;
            mAssets[name] = asset;
        }
        return asset;
    }

    GameObject instantiate(string name)
    {
        GameObject asset = loadAsset(name);
        if (asset == null)
        {
            Debug.LogError("load asset failed: " + name);
            return null;
        }
        GameObject go = GameObject.Instantiate(asset);
        // Instantiate appends "(Clone)" to the name, so the caller's name is set back.
        go.name = name;
        return go;
    }

    public GameObject InstantiateModel(string name)
    {
        return instantiate(name);
    }

    /// <summary>
    /// 生成特效，可挂到 parent 下，生成后回调
    /// </summary>
    public GameObject InstantiateCEffect(string name, Transform parent = null, UnityAction<GameObject> onCreated = null)
    {
        GameObject go = instantiate(name);
        if (go != null && parent != null)
        {
            // With worldPositionStays false, the effect keeps the prefab's local position,
            // rotation and scale relative to the parent.
            go.transform.SetParent(parent, false);
        }
        // onCreated still runs when creation failed and then receives null.
        if (onCreated != null)
        {
            onCreated(go);
        }
        return go;
    }

    public GameObject CreateUIWindow(string name)
    {
        return instantiate(name);
    }

    /// <summary>
    /// 预加载模型，完成后回调加载好的预设
    /// </summary>
    public void AsyncLoadModel(string name, UnityAction<GameObject> onComplete = null, UnityAction<float> onProgress = null)
    {
        // Loading is synchronous. Progress is reported once as 1, and onComplete runs before this
        // method returns, with null if the load failed.
        GameObject asset = loadAsset(name);
        if (onProgress != null)
        {
            onProgress(1f);
        }
        if (onComplete != null)
        {
            onComplete(asset);
        }
    }

    public void LoadUIAtlas(string atlasName)
    {
        mAtlases.Add(atlasName);
    }

    Sprite loadSprite(string atlasName, string spriteName)
    {
        if (string.IsNullOrEmpty(spriteName))
        {
            return null;
        }
        Sprite sprite;
        // The cache key ignores the atlas, so after "A/icon" is loaded, a request for "B/icon"
        // returns the sprite from A.
        if (!mSprites.TryGetValue(spriteName, out sprite) || sprite == null)
        {
            // For example atlas "common" with sprite "btn" loads the Resources path "common/btn";
            // with no atlas it loads just "btn".
            sprite = Resources.Load<Sprite>(string.IsNullOrEmpty(atlasName) ? spriteName : atlasName + "/" + spriteName);
            if (sprite != null)
            {
                sprite.name = spriteName;
                mSprites[spriteName] = sprite;
            }
        }
        return sprite;
    }

    public bool SetImageSprite(Image image, string spriteName)
    {
        return SetImageSprite(image, null, spriteName);
    }

    public bool SetImageSprite(Image image, string atlasName, string spriteName)
    {
        if (image == null)
        {
            return false;
        }
        Sprite sprite = loadSprite(atlasName, spriteName);
        if (sprite == null)
        {
            return false;
        }
        image.sprite = sprite;
        return true;
    }

    public Rect GetSpriteRect(string spriteName)
    {
        Sprite sprite = loadSprite(null, spriteName);
        // A missing sprite yields a default Rect instead of null.
        return sprite == null ? new Rect() : sprite.rect;
    }

    public Texture GetShareTexture(string name, bool isEffectTex = false)
    {
        return SingletonBehaviour<ShareTextureManager>.Singleton.GetTexture(name, isEffectTex);
    }
}
