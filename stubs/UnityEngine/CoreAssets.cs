// Stand-in for Unity's Resources, AssetBundle, AssetBundleCreateRequest, Caching, WWW and SceneManager.
// The game's art, prefabs and scenes are not shipped: a loaded asset is a blank placeholder of the type asked for
// (a GameObject named after the asset, that makes the children and components asked of it; a view shipped as the
// paths of its objects has those in place). WWW really reads its URL.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    static class Placeholders
    {
        internal static Object Make(Type type, string path)
        {
            string name = Path.GetFileNameWithoutExtension(path.Replace('\\', '/'));
            var go = new GameObject(name, false, true, true);
            // a view shipped in its plainest form (Resources/PATH.txt beside the player, one object's path a line) has
            // those objects in place; the rest is made when asked for, as in any placeholder
            string view = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            if (File.Exists(view)) foreach (string line in File.ReadAllLines(view)) if (line.Length > 0) go.transform.Find(line);
            if (type == typeof(Object) || type == typeof(GameObject)) return go;
            if (typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            var asset = (Object)Activator.CreateInstance(type, true);
            asset.name = name;
            return asset;
        }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            return (T)Placeholders.Make(typeof(T), path);
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation();
        }
    }

    public class AssetBundle : Object
    {
        public Object mainAsset { get { return Placeholders.Make(typeof(GameObject), name); } }

        public static AssetBundle LoadFromFile(string path)
        {
            return new AssetBundle { name = Path.GetFileNameWithoutExtension(path) };
        }

        public static AssetBundleCreateRequest LoadFromFileAsync(string path)
        {
            return new AssetBundleCreateRequest { assetBundle = LoadFromFile(path) };
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            destroyed = true;
        }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle { get; internal set; }
    }

    public static class Caching
    {
        public static bool CleanCache()
        {
            return true;
        }
    }

    // Reads http(s) URLs in the background; file:// URLs and plain paths at once.
    public class WWW : IDisposable
    {
        static readonly HttpClient http = new HttpClient();
        volatile bool finished;

        public string url { get; private set; }
        public byte[] bytes { get; private set; }
        public string error { get; private set; }
        public bool isDone { get { return finished; } }
        public float progress { get { return finished ? 1 : 0; } }
        public string text { get { return bytes == null ? "" : System.Text.Encoding.UTF8.GetString(bytes); } }

        public WWW(string url)
        {
            this.url = url;
            if (url.StartsWith("http://") || url.StartsWith("https://"))
            {
                Task.Run(async () =>
                {
                    try
                    {
                        using (var response = await http.GetAsync(url))
                        {
                            bytes = await response.Content.ReadAsByteArrayAsync();
                            if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                        }
                    }
                    catch (Exception e)
                    {
                        error = e.Message;
                    }
                    finished = true;
                });
                return;
            }
            try
            {
                // a plain relative path is the player's own folder
                bytes = File.ReadAllBytes(url.StartsWith("file://") ? new Uri(url).LocalPath : Path.Combine(AppContext.BaseDirectory, url));
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            finished = true;
        }

        public void Dispose()
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetSceneByName(string name)
        {
            return new Scene { name = name };
        }
    }
}

namespace UnityEngine.Networking
{
    // The code imports this namespace but calls nothing of it.
    public class UnityWebRequest
    {
    }
}
