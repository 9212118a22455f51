/*
 * Plain data holders for resource and bundle requests and for loaded bundle records. A request
 * carries the file or bundle names plus callbacks, and ResourceBundleEVDATO tracks one bundle's
 * load flags, error flag and callback fields. None of these types has methods.
 */
using UnityEngine.Events;
using Object = UnityEngine.Object;
using System;
using UnityEngine;

public class ResourceRequestEVDATO
{
	public readonly long orderNumber;

	public string requestMainFile;

	public UnityAction<GameObject, Object> loadedCallback;

	public UnityAction<Object> loadErrorCallback;
}

public class ResourceBundleRequestEVDATO
{
	public readonly long orderNumber;

	public string requestBundleNames;

	public UnityAction<ResourceBundleEVDATO> loadedCallback;

	public long usetime;

	public long starttime;

}

public class ResourceBundleEVDATO
{
	public string fileName;
	public int refer_num;
	public AssetBundle assetBundle;
	public AssetBundleCreateRequest createRequest;
	public bool asyncLoadStarted;
	public bool asyncLoadCompleted;
	public bool haveError;
    public bool autoUnload;
    public UnityAction<string, string> AtlasCallBack;
    public string spriteName;
}
