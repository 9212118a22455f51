/*
 * Small client types: selections saved locally, a repeating timer wrapper, UI helpers, a device
 * tier based on memory, scene resource holders and a splash window that fades out. Config loading
 * goes from ConfigLoader to IOLoader. IOLoader prefers a file in the download directory and
 * otherwise uses the packaged path. ConfigLoader then decodes the bytes as UTF-8 and parses them
 * with JsonUtility. DoActionInterval keeps a single timer id and stops the previous timer before
 * it starts another.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 星图上次选中的星球(存本地)
/// </summary>
[Serializable]
public class selectStarId
{
    public int starId;
}

/// <summary>
/// 统计界面选中的地块类型(存本地)
/// </summary>
[Serializable]
public class selectTileTypeList
{
    public List<int> list = new List<int>();
}

/// <summary>
/// 每隔 interval 秒执行一次, 直到 kill
/// </summary>
public class DoActionInterval
{
    /// <summary>
    /// Zero means no timer is running; kill sets it back to zero after stopping the timer.
    /// </summary>
    long timerId;

    public void doAction(float interval, UnityEngine.Events.UnityAction<object> action)
    {
        // Killing first makes a second doAction call replace the running timer instead of adding a
        // parallel one.
        kill();
        // The timer callback always passes null to action.
        timerId = SingletonBase<TimeInfoMgr>.Singleton.AddTimer(interval, () => action(null), -1);
    }

    public void kill()
    {
        if (timerId != 0)
        {
            SingletonBase<TimeInfoMgr>.Singleton.StopTimer(timerId);
            timerId = 0;
        }
    }
}

/// <summary>
/// 不接收点击的图片
/// </summary>
public class IgnoreRaycast : MonoBehaviour, ICanvasRaycastFilter
{
    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        // Returning false for every point makes this graphic fail every raycast, so clicks pass
        // through to whatever lies beneath it.
        return false;
    }
}

/// <summary>
/// 主界面的触摸遮罩: 挡住下层的点击
/// </summary>
public class CommonTouchHandle : MonoBehaviour
{
}

/// <summary>
/// 城市列表项上挂的战报项
/// </summary>
public class battleReportHolder : MonoBehaviour
{
    public object item;
}

/// <summary>
/// 商店页签
/// </summary>
public enum ChargeMall
{
    ChargeMall_COIN = 0,
    ChargeMall_DIAMOND = 1,
}

/// <summary>
/// 设备档位(按内存)
/// </summary>
public static class DeviceProfiler
{
    public enum DeviceLevel
    {
        LOW = 0,
        MIDDLE = 1,
        HIGH = 2,
    }

    public static DeviceLevel CurrDeviceLevel
    {
        get
        {
            int mem = SystemInfo.systemMemorySize;
            // SystemInfo reports memory in megabytes, and the tier is recomputed on every read:
            // 512 gives LOW, 2048 gives MIDDLE, and 3000 or more gives HIGH.
            return mem < 1000 ? DeviceLevel.LOW : (mem < 3000 ? DeviceLevel.MIDDLE : DeviceLevel.HIGH);
        }
    }
}

/// <summary>
/// GM 工具开关
/// </summary>
public class GMtoolData
{
    /// <summary>
    /// 是否只能占领与己方领地接壤的地块
    /// </summary>
    public bool OpenJiedi = true;
}

/// <summary>
/// 场景里需要运行时补上的网格和贴图
/// </summary>
public class SceneHolder : MonoBehaviour
{
    public List<MeshFilterPair> mflist = new List<MeshFilterPair>();
    public List<ParticleMatHolder> ulist = new List<ParticleMatHolder>();
}

[Serializable]
public class MeshFilterPair
{
    public MeshFilter meshFilter;
    public string meshAbName;
}

/// <summary>
/// 材质和要设到它上面的共享贴图
/// </summary>
public class ParticleMatHolder : MonoBehaviour
{
    public Material mat;
    public string sd_Property;
    public string sd_tex;

    public void SetMaterilAttribute()
    {
        if (mat != null)
        {
            // sd_Property names the shader property and sd_tex names the shared texture; nothing
            // happens when no material is assigned.
            mat.SetTexture(sd_Property, Res.Singleton.GetShareTexture(sd_tex));
        }
    }
}

public enum UIPath
{
    UIMainCityLevelRelated = 1,
}

/// <summary>
/// 读取打包的 json 配置
/// </summary>
public static class ConfigLoader
{
    public static T LoadJsonFile<T>(string fileName) where T : class
    {
        byte[] data = IOLoader.Instance.LoadSync(fileName);
        // A missing file (null bytes) and an empty file both return null instead of being parsed.
        if (data == null || data.Length == 0)
        {
            return null;
        }
        return JsonUtility.FromJson<T>(System.Text.Encoding.UTF8.GetString(data));
    }
}

/// <summary>
/// 按名字读取资源文件: 先下载目录, 再包内
/// </summary>
public class IOLoader
{
    public static readonly IOLoader Instance = new IOLoader();

    public byte[] LoadSync(string fileName)
    {
        // A copy in the download directory takes priority over the packaged file with the same
        // name.
        string path = ResourcePath.DLCUri + "/" + fileName;
        if (!System.IO.File.Exists(path))
        {
            path = IOTools.getResPath(fileName);
        }
        // Only a null or empty resolved path gives null; any other path is read directly with
        // File.ReadAllBytes.
        return string.IsNullOrEmpty(path) ? null : System.IO.File.ReadAllBytes(path);
    }
}

public enum eActionParam
{
    action = 0,
}

public static class GlobalMessageDefine
{
    public const string MessageCustomTest = "MessageCustomTest";
}

/// <summary>
/// 进入主状态时带的参数
/// </summary>
public class MainStateParam
{
}

/// <summary>
/// 异步加载场景的进度
/// </summary>
public class SceneAsycn
{
    public float progress;
    public bool isDone;
}

/// <summary>
/// 技能升级数据
/// </summary>
public class SkillUpgradeData
{
    public int ATKpro;
}

/// <summary>
/// 小地图
/// </summary>
public class SmallMap : MonoBehaviour
{
    public void onDestory()
    {
        Destroy(gameObject);
    }
}

public static class StrFixedWnd
{
    public const string wnd_loginmainfinalview = "LoginMainFinalView";
}

/// <summary>
/// 随机角色名
/// </summary>
public class RandName : SingletonTemplate<RandName>
{
    System.Random random = new System.Random();

    public string getRandomName()
    {
        // The upper bound of Next is exclusive, so names run from Cmdr1000 to Cmdr9999.
        return "Cmdr" + random.Next(1000, 10000);
    }
}

/// <summary>
/// 占领类型(守军表 occupyType)
/// </summary>
public static class OccupyType
{
    public const int UNION_CITY = 1;
}

/// <summary>
/// 账号下的角色
/// </summary>
public class CharacterInfo
{
}

/// <summary>
/// 开场闪屏窗口: 停留 mHoldTime 秒后在 mDuration 秒内淡出并关闭
/// </summary>
public class SplashWindow : BaseWindow
{
    protected CanvasGroup mCanvasGroup;
    protected float mDuration = 0.5f;
    protected float mHoldTime = 1f;

    public SplashWindow(string name, string prefabPath) : base(name)
    {
    }

    public Transform transform
    {
        get { return gameObject.transform; }
    }

    protected void fadeOut()
    {
        startCoroutine(fadeOutRoutine());
    }

    System.Collections.IEnumerator fadeOutRoutine()
    {
        // The window stays fully opaque for mHoldTime seconds before fading starts.
        yield return new WaitForSeconds(mHoldTime);
        float time = 0;
        // Without a CanvasGroup the loop is skipped and the window closes straight after the hold.
        while (mCanvasGroup != null && time < mDuration)
        {
            time += Time.deltaTime;
            // Alpha falls linearly: with mDuration 0.5, alpha is 0.5 after 0.25 s and 0 at 0.5 s.
            mCanvasGroup.alpha = 1 - Mathf.Clamp01(time / mDuration);
            yield return null;
        }
        WindowManager.Singleton.close(name);
    }
}
