// Stand-in for Unity's Application, Screen, SystemInfo, QualitySettings and their enums: the desktop player
// (RuntimePlatform.WindowsPlayer) with its data folders taken from environment settings.
using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11
    }

    public enum SystemLanguage
    {
        Chinese = 6,
        English = 10,
        ChineseSimplified = 40,
        ChineseTraditional = 41,
        Unknown = 42
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public enum UserAuthorization
    {
        WebCam = 1,
        Microphone = 2
    }

    public static class Application
    {
        public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }
        public static bool isEditor { get { return false; } }
        public static bool runInBackground { get; set; }
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>
        /// Always reachable over a local network here, where Unity reports the device's actual
        /// connection.
        /// </summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

        /// <summary>
        /// A folder named Data beside the player, where Unity's Windows player uses a folder named
        /// after the executable with _Data appended.
        /// </summary>
        public static string dataPath { get { return AppContext.BaseDirectory + "Data"; } }

        public static string persistentDataPath
        {
            get { return Folder("UNITY_PERSISTENT_DATA_PATH", "PersistentData"); }
        }

        public static string streamingAssetsPath
        {
            get { return Folder("UNITY_STREAMING_ASSETS_PATH", "StreamingAssets"); }
        }

        public static string temporaryCachePath
        {
            get
            {
                string path = persistentDataPath + "/Cache";
                Directory.CreateDirectory(path);
                return path;
            }
        }

        static string Folder(string setting, string defaultName)
        {
            string path = Environment.GetEnvironmentVariable(setting);
            if (string.IsNullOrEmpty(path)) path = AppContext.BaseDirectory + defaultName;
            Directory.CreateDirectory(path);
            return path;
        }

        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo culture = CultureInfo.CurrentUICulture;
                if (culture.TwoLetterISOLanguageName == "en") return SystemLanguage.English;
                // Only English and Chinese are told apart here, and every other language gives
                // Unknown, where Unity names many more languages.
                if (culture.TwoLetterISOLanguageName != "zh") return SystemLanguage.Unknown;
                return culture.Name.Contains("Hant") || culture.Name.EndsWith("TW") || culture.Name.EndsWith("HK")
                    ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
            }
        }

        // The desktop player may use the microphone without asking; it has no camera.
        public static bool HasUserAuthorization(UserAuthorization mode)
        {
            return mode == UserAuthorization.Microphone;
        }

        // The desktop player ends at the end of the frame, after OnApplicationQuit (PlayerLoop.HasQuit).
        public static void Quit()
        {
            PlayerLoop.quitRequested = true;
        }

        /// <summary>
        /// Does nothing here, where Unity opens the URL with the system's handler, such as the
        /// browser.
        /// </summary>
        public static void OpenURL(string url)
        {
        }

        // The scene is not shipped: every root not kept by DontDestroyOnLoad goes, a placeholder named after the scene comes.
        public static void LoadLevel(string name)
        {
            // The old roots go at once with DestroyImmediate, where Unity's level loading
            // completes in a later frame.
            foreach (var root in PlayerLoop.roots.ToArray())
                if (!root.keepOnLoad) Object.DestroyImmediate(root);
            LoadLevelAdditive(name);
        }

        public static void LoadLevelAdditive(string name)
        {
            new GameObject(name, true, true, false);
            Time.LevelLoaded();
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static int sleepTimeout { get; set; }
        public static bool fullScreen { get; set; }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class SystemInfo
    {
        public static string deviceModel { get { return "PC"; } }
        public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }
        public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }

        // The stand-in's device is its data folder: an id made on first use and kept there.
        public static string deviceUniqueIdentifier
        {
            get
            {
                string file = Path.Combine(Application.persistentDataPath, "device-id");
                if (!File.Exists(file)) File.WriteAllText(file, Guid.NewGuid().ToString("N"));
                return File.ReadAllText(file);
            }
        }
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public readonly string header;

        public HeaderAttribute(string header)
        {
            this.header = header;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }

        public AddComponentMenu(string menuName, int order)
        {
        }
    }

    // Honoured by AddComponent: the required component is added first.
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }
}
