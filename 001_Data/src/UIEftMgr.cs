/*
 * A lazily created singleton shows named effects in two ways. One-shot effects sit under a UI
 * panel until their particle length elapses. Kept effects are rendered by a dedicated camera into
 * a RawImage. Kept effects are tracked in three maps under one key: effect object, camera and raw
 * image. RemoveEft drops the key from all three and returns the camera to a pool, and
 * GetUnUsedCamera draws from that pool before cloning the default camera. SetDefaultEftPanel and
 * SetDefaultEftCamera provide the fallback parent and the camera template, so they must be called
 * before they are needed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;


public class UIEftMgr
{
    private static UIEftMgr ins = null;
    public static UIEftMgr Singleton
    {
        get
        {
            if (ins == null)
            {
                ins = new UIEftMgr();
            }
            return ins;
        }
    }

    public Camera eftCamera;
    public Transform uiEftPanel;
    public List<Camera> unUsedCameras = new List<Camera>();
    public Map<string, Camera> UsingCameras = new Map<string, Camera>();

    public Map<string, GameObject> efts = new Map<string, GameObject>();
    public Map<string, RawImage> rawImages = new Map<string, RawImage>();

    /// <summary>
    /// 特效池是否包含这个特效
    /// </summary>
    /// <param name="eftKey"></param>
    /// <returns></returns>
    public bool IsContain(string eftKey)
    {
        return efts.ContainsKey(eftKey);
    }

    public void SetDefaultEftPanel(Transform eftPanel)
    {
        this.uiEftPanel = eftPanel;
    }

    public void SetDefaultEftCamera(Camera camera)
    {
        this.eftCamera = camera;
    }

    public Camera GetUnUsedCamera()
    {
        // The first pooled camera is reused if any exists; otherwise the default camera is cloned.
        var camera = unUsedCameras.Count <= 0 ? GameObject.Instantiate(eftCamera) : unUsedCameras[0];
        if (unUsedCameras.Count > 0)
        {
            unUsedCameras.RemoveAt(0);
        }
        return camera;
    }

    public GameObject ShowOnceEft(string name, Transform parent, Vector3 pos, UnityAction OnComplete = null)
    {
        var obj = SingletonTemplate<Res>.Singleton.InstantiateCEffect(name);
        if (obj == null)
        {
            return null;
        }
        var eftTime = 0.5f;
        if (obj != null)
        {
            // The lifetime comes from the effect's particle systems. When it is zero or less, no
            // timer is set, so the object stays and OnComplete is never called.
            eftTime = ToolsEx.ParticleSystemLength(obj.transform);
        }
        if (parent == null)
        {
            parent = uiEftPanel;
        }
        obj.transform.ResetParent(parent, pos);
        if (eftTime > 0)
        {
            TimeInfoMgr.Singleton.AddTimer(eftTime, () =>
            {
                // The null check covers an object destroyed before the timer fires, which Unity
                // reports as null.
                if (obj != null)
                    GameObject.DestroyImmediate(obj);
                if (OnComplete != null)
                {
                    OnComplete();
                }
            }, 1);
        }
        return obj;
    }

    public GameObject AddEft(string key, string name, Transform parent)
    {
        return null;
    }

    public GameObject AddEft(string key, string name, RawImage rawImage, Vector3 pos)
    {
        // A duplicate key is logged and returns null before anything is created.
        if (efts.ContainsKey(key))
        {
            Debug.LogError("不能添加相同key的特效");
            return null;
        }
        var eft = SingletonTemplate<Res>.Singleton.InstantiateCEffect(name);
        if (eft == null)
        {
            return null;
        }
        var camera = GetUnUsedCamera();
        eft.transform.ResetParent(camera.transform, pos);
        // One 100 x 100 render texture, fetched by the same key, is both the camera's target and
        // the raw image's texture.
        RenderTexture rtt = SingletonTemplate<UIRttMgr>.Singleton.GetRtt(key, 100, 100);
        camera.targetTexture = rtt;
        rawImage.texture = rtt;
        UsingCameras.add(key, camera);
        efts.add(key, eft);
        rawImages.add(key, rawImage);
        return eft;
    }

    /// <summary>
    /// Only toggles the active state; an unknown key returns null and does nothing.
    /// </summary>
    public GameObject ShowEft(string key)
    {
        var eft = efts.get(key);
        if (eft != null)
        {
            eft.SetActive(true);
        }
        return eft;
    }

    public GameObject ShowEft(string key, Vector3 pos)
    {
        var eft = ShowEft(key);
        if (eft != null)
        {
            eft.transform.localPosition = pos;
        }
        return eft;
    }

    public void HideEft(string key)
    {
        var eft = efts.get(key);
        if (eft != null)
        {
            eft.SetActive(false);
        }
    }

    /// <summary>
    /// The camera is returned to the pool instead of being destroyed, so the next AddEft can reuse
    /// it.
    /// </summary>
    public void RemoveEft(string key)
    {
        if (efts.ContainsKey(key))
        {
            rawImages.remove(key);
            var camera = UsingCameras.get(key);
            unUsedCameras.add(camera);
            UsingCameras.remove(key);
            var obj = efts.get(key);
            efts.remove(key);            
            GameObject.DestroyImmediate(obj);
        }
    }

    /// <summary>
    /// Destroys every tracked effect object and every in-use camera, then empties the effect map.
    /// </summary>
    public void Clear()
    {
        foreach (var item in efts.Container.Values)
        {
            GameObject.DestroyImmediate(item);
        }

        foreach (var item in UsingCameras.Container.Values)
        {
            GameObject.DestroyImmediate(item);
        }

        efts.clear();
    }

}
