/*
 * Loads asset bundles from disk, either synchronously or as a coroutine with a cap on concurrent
 * loads. It prefers a downloaded copy under ResourcePath.DLCUri and falls back to the copy
 * packaged with the app. The packaged-path root is chosen per platform on the first call to either
 * loader and cached in PackageAbPath. A helper also gunzips raw resource data with SharpZipLib.
 */
using System.Collections.Generic;
using System.Collections;
using System.IO;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Core;
using UnityEngine;

public class ResourceBundlePoolEVDATO
{
    public delegate void OnABLoadComplete(AssetBundle ab);
    static Dictionary<string, ResourceBundleEVDATO> bundleList = new Dictionary<string, ResourceBundleEVDATO>();
    static Queue<ResourceBundleRequestEVDATO> requestQueue = new Queue<ResourceBundleRequestEVDATO>();
    static string PackageAbPath = null;
    static int asyncLoadCount = 0;
    /// <summary>
    /// Every unCompressResData call uses this same buffer for copying.
    /// </summary>
    static byte[] buffer = new byte[4096];

    public static byte[] RequestResourceFileImmediate(string filename)
    {
        // Raw file bytes come straight from IOLoader.Instance.LoadSync, with no bundle lookup.
        return IOLoader.Instance.LoadSync(filename);
    }

    public static AssetBundle RequestResourceBundleImmediate(string bundleNames, bool isShowLog = true)
    {
        if (PackageAbPath == null)
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                PackageAbPath = Application.streamingAssetsPath + "/ResEx/AB_Ios/";
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                PackageAbPath = Application.dataPath + "!assets/ResEx/Android/";
            }
            else
            {
                PackageAbPath = Application.dataPath + "/../ResEx/Android/";
            }
        }



        AssetBundle assetBundle = null;

        string downloadPath = ResourcePath.DLCUri + "/" + bundleNames;
        // A downloaded bundle with the same name overrides the packaged one; the package path is
        // used only when no downloaded file exists.
        if (!File.Exists(downloadPath))
        {
            downloadPath = PackageAbPath + bundleNames;
        }
        assetBundle = AssetBundle.LoadFromFile(downloadPath);
        // A failed load returns null to the caller; isShowLog only controls whether the failure is
        // logged.
        if (assetBundle == null)
        {
            if (isShowLog)
            {
                Debug.LogError("LoadFromFile ->. LoadFromMemory======after=============== byte[] assetBundle is null fileName :" + bundleNames);
            }
        }

        return assetBundle;
    }

    public static IEnumerator RequestResourceBundleAsync(string bundleNames , OnABLoadComplete onCmp)
    {
        if (PackageAbPath == null)
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                PackageAbPath = Application.streamingAssetsPath + "/ResEx/AB_Ios/";
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                PackageAbPath = Application.dataPath + "!assets/ResEx/Android/";
            }
            else
            {
                PackageAbPath = Application.dataPath + "/../ResEx/Android/";
            }
        }

        string downloadPath = ResourcePath.DLCUri + "/" + bundleNames;
        if (!File.Exists(downloadPath))
        {
            downloadPath = PackageAbPath + bundleNames;
        }
        // Waits a frame at a time while more than 200 loads are in flight. With exactly 200 in
        // flight a new load still starts, so up to 201 can run at once.
        while (asyncLoadCount > 200)
        {
            yield return null;
        }
        AssetBundleCreateRequest asyncLoad = AssetBundle.LoadFromFileAsync(downloadPath);
        asyncLoadCount++;
        yield return asyncLoad;
        asyncLoadCount--;
        // onCmp runs only when a bundle was produced. On failure the error is logged and the
        // callback is never invoked.
        if (asyncLoad != null)
        {
            if (asyncLoad.assetBundle == null)
            {
                Debug.LogError("LoadFromFile ->. LoadFromMemory======after=============== byte[] assetBundle is null fileName :" + bundleNames);
            }
            else
            {
                onCmp(asyncLoad.assetBundle);
            }
        }

    }

    /// <summary>
    /// Takes a complete gzip stream and returns the fully decompressed bytes, reading the input to
    /// its end through the shared 4 KB buffer.
    /// </summary>
    public static byte[] unCompressResData(byte[] filedata)
    {
        using (MemoryStream stream1 = new MemoryStream(filedata))
        {
            using (GZipInputStream inputStream = new GZipInputStream(stream1))
            {
                using (MemoryStream stream2 = new MemoryStream())
                {
                    StreamUtils.Copy(inputStream, stream2, buffer);
                    return stream2.ToArray();
                }
            }
        }
    }
}
