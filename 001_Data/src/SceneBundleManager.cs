/*
 * Loads scenes, scene meshes and scene-related prefabs from asset bundles whose names follow
 * prefix conventions. A scene load goes through LoadLevelSync, which keeps the scene bundle in
 * sceneAB. OnSceneLoadComplete must run afterwards: it unloads that bundle, reapplies shared
 * textures and particle materials, and starts LoadSceneMesh, which streams meshes into the scene's
 * MeshFilters before invoking the caller's callback. The other loaders each fetch one bundle
 * synchronously, take its main asset and unload the bundle at once with Unload(false), which keeps
 * the loaded objects alive.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using Object = UnityEngine.Object;
using Path = System.IO.Path;
using Type = System.Type;


public class SceneBundleManager : SingletonBehaviour<SceneBundleManager>
{
    /// <summary>
    /// Holds the scene bundle from LoadRealScene until OnSceneLoadComplete unloads it.
    /// </summary>
    AssetBundle sceneAB;

    /// <summary>
    /// 由于改成异步且有shader warm up 所以使用场景的ab比较安全
    /// </summary>
    /// <param name="sceneName"></param>
    /// <returns></returns>
    AssetBundle LoadLevelAssetBundle(string sceneName)
    {
        // Example: "Town" becomes "s_" + Add_After_assetbundle("town"). An empty name logs an
        // error and returns null before any bundle lookup.
        string abName = sceneName.ToLower();
        if (StringExtension.isNullOrEmpty(abName))
        {
            Debug.LogError("load scene name is null");
            return null;
        }

        abName = StrFixed.Add_After_assetbundle(abName);
        abName = "s_" + abName; ;
        AssetBundle ab = ResourceBundlePoolEVDATO.RequestResourceBundleImmediate(abName);
        if (ab == null)
        {
            Debug.LogError(" scene assetbundle is null name:" + abName);
            return null;
        }

        return ab;
    }

    /// <summary>
    /// Meshes are cached by meshAbName for this pass, so several filters sharing one bundle load it
    /// only once. Entries without a MeshFilter are skipped, and a bundle that fails to load leaves
    /// its filter unchanged.
    /// </summary>
    IEnumerator LoadSceneMesh(SceneHolder sh, UnityEngine.Events.UnityAction callback)
    {
        Dictionary<string, Mesh> meshlist = new Dictionary<string, Mesh>();
        if (sh.mflist != null)
        {
            MeshFilterPair mfp = null;
            Mesh mesh = null;
            string abName = string.Empty;
            for (int i = 0; i < sh.mflist.Count; i++)
            {
                mfp = sh.mflist[i];
                mesh = null;
                if (mfp.meshFilter != null)
                {
                    //过滤空的meshfilter
                    meshlist.TryGetValue(mfp.meshAbName, out mesh);
                    if (mesh == null)
                    {
                        abName = StrFixed.Add_After_assetbundle(mfp.meshAbName);
                        var ab = ResourceBundlePoolEVDATO.RequestResourceBundleImmediate(abName);
                        if (ab != null)
                        {
                            mesh = ab.mainAsset as Mesh;
                            meshlist.Add(mfp.meshAbName, mesh);
                            ab.Unload(false);
                        }
                        else
                        {
                            Debug.LogError("load scene mesh ab error:" + abName);
                            continue;
                        }
                    }
                    mfp.meshFilter.sharedMesh = mesh;
                }
                // Yields at i = 0, 18, 36 and so on, spreading the synchronous bundle loads across
                // frames. An entry that reached continue skips this check.
                if (i % 18 == 0)
                {
                    yield return null;
                }

            }
        }

        meshlist.Clear();
        // Static batching of the whole root runs only with more than 600 MB of system memory and
        // more than 10 mesh entries.
        if (sh != null && sh.transform != null && SystemInfo.systemMemorySize > 600 && sh.mflist != null && sh.mflist.Count > 10)
            StaticBatchingUtility.Combine(sh.transform.root.gameObject);

        // The callback fires after the meshes are assigned and batching is done.
        if (callback != null)
            callback();
        yield return null;
    }

    /// <summary>
    /// If the scene has no SceneHolder, the mesh coroutine never starts and the callback is never
    /// called.
    /// </summary>
    public void OnSceneLoadComplete(UnityEngine.Events.UnityAction callback)
    {
        //直接通过load获得场景的ab 采取屏蔽 因为此时是资源加载已经完成了 可以卸载ab了。
        if (sceneAB != null)
            sceneAB.Unload(false);
        SceneHolder sh = FindObjectOfType<SceneHolder>();
        if (sh != null)
        {
            GameObject unuser512 = GameObject.Find("unuse512");
            // The "unuse512" object is removed only on devices with less than 1000 MB of memory.
            if (unuser512 != null && SystemInfo.systemMemorySize < 1000)
            {
                DestroyImmediate(unuser512);
            }

            // Null entries in ulist are skipped; every other entry gets its shared texture set on
            // its material property.
            for (int i = 0; i < sh.ulist.Count; i++)
            {
                if (sh.ulist[i] == null)
                    continue;
                sh.ulist[i].mat.SetTexture(sh.ulist[i].sd_Property, Res.Singleton.GetShareTexture(sh.ulist[i].sd_tex));
            }

            List<ParticleMatHolder> particleList = sh.gameObject.FindScriptInChilds<ParticleMatHolder>();
            for (int i = 0; i < particleList.Count; i++)
            {
                particleList[i].SetMaterilAttribute();
            }

            StartCoroutine(LoadSceneMesh(sh, callback));
        }
    }

    /// <summary>
    /// 创建
    /// </summary>
    /// <param name="name"></param>
    public void LoadLevelSync(string name)
    {
        StartCoroutine(LoadRealScene(name));
    }

    /// <summary>
    /// Waits for the end of the frame, then loads the scene bundle synchronously.
    /// Application.LoadLevel is called only when that bundle exists.
    /// </summary>
    IEnumerator LoadRealScene(string sn)
    {
        yield return new WaitForEndOfFrame();
        sceneAB = null;
        sceneAB = LoadLevelAssetBundle(sn);
        if (sceneAB != null)
        {
            Application.LoadLevel(sn);
        }
        else
        {
            Debug.LogError(" 加载的关卡不存在！ 资源名字: " + sn);
        }
    }

    /// <summary>
    /// 创建
    /// </summary>
    /// <param name="name"></param>
    public void LoadLevelAddSync(string name)
    {
        // The bundle is kept in a local variable, not in sceneAB, so OnSceneLoadComplete does not
        // unload it.
        AssetBundle ab = null;
        ab = LoadLevelAssetBundle(name);
        if (ab != null)
        {
            Application.LoadLevelAdditive(name);
        }
    }
    /// <summary>
    /// 单独场景背景的加载 没有加载mesh
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public GameObject LoadAloneSceneBG(string name)
    {
        string abName = "scenebg_" + name.ToLower();
        abName = StrFixed.Add_After_assetbundle(abName);
        AssetBundle ab = ResourceBundlePoolEVDATO.RequestResourceBundleImmediate(abName);
        if (ab != null)
        {
            // The instance is created before Unload(false), so it stays alive after the bundle is
            // released.
            GameObject go = Instantiate(ab.mainAsset as GameObject) as GameObject;
            ResourceHelper.FindInEditor(go);
            ab.Unload(false); //这里必须卸载资源
            return go;
        }
        Debug.LogError("LoadAloneSceneBG:" + abName);
        return null;
    }

    /// <summary>
    /// 加载场景中spawner逻辑
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public GameObject LoadSpawnersAsset(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            Debug.LogError("LoadSpawnersAsset error , para is null!");
            return null;
        }
        string abName = "sp_" + StrFixed.Add_After_assetbundle(name.ToLower());
        AssetBundle ab = ResourceBundlePoolEVDATO.RequestResourceBundleImmediate(abName);
        if (ab != null)
        {
            // Returns the prefab asset itself, not an instance. The "sp_" prefix is added after
            // the suffix helper runs, unlike in LoadAloneSceneBG.
            GameObject obj = ab.mainAsset as GameObject;
            ResourceHelper.FindInEditor(obj);
            ab.Unload(false); //这里必须卸载资源
            return obj;
        }
        return null;
    }

    public GameObject LoadLightWallAsset(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            Debug.LogError("LoadLightWallAsset error , para is null!");
            return null;
        }

        // Same pattern with an "sd_" prefix, returning the asset without instantiating it.
        string abName = "sd_" + StrFixed.Add_After_assetbundle(name.ToLower());
        AssetBundle ab = ResourceBundlePoolEVDATO.RequestResourceBundleImmediate(abName);
        if (ab != null)
        {
            GameObject obj = ab.mainAsset as GameObject;
            ab.Unload(false); //这里必须卸载资源
            return obj;
        }
        return null;
    }

    public GameObject LoadJuBian(string name)
    {
        // Builds "sa_" plus the lower-case name, then appends the suffix, and returns an instance
        // rather than the asset.
        string abName = "sa_" + name.ToLower();
        abName = StrFixed.Add_After_assetbundle(abName);
        AssetBundle ab = ResourceBundlePoolEVDATO.RequestResourceBundleImmediate(abName);
        if (ab != null)
        {
            GameObject go = Instantiate(ab.mainAsset as GameObject) as GameObject;
            ab.Unload(false); //这里必须卸载
            return go;
        }
        Debug.LogError("加载剧编ab失败:" + abName);
        return null;
    }
}
