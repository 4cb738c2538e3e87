// Stand-ins for Unity's PlayerPrefs (a file in the host's data folder), Resources (text assets from
// Assets/Resources, prefab templates), the scene manager, Addressables label loads (blank clips
// named by the game's asset list, Assets/AddressableAssets.json) and the Android bridge (a device:
// it answers the calls the game makes and logs the rest; the ad SDK's calls go on to stubs/AdSdk).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values;

        private static string FilePath
        {
            get { return Path.Combine(Engine.DataPath, "PlayerPrefs.json"); }
        }

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(FilePath)
                        ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            return Values.TryGetValue(key, out string v) ? v : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
        }

        public static void Save()
        {
            Directory.CreateDirectory(Engine.DataPath);
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values, Formatting.Indented));
        }

        internal static void Unload()
        {
            values = null;
        }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, GameObject> templates = new Dictionary<string, GameObject>();

        private static GameObject Template(string path)
        {
            if (!templates.TryGetValue(path, out GameObject go) || go == null)
            {
                go = Engine.Asset(Path.GetFileName(path));
                templates[path] = go;
            }
            return go;
        }

        private static TextAsset Text(string path)
        {
            string dir = Path.Combine(Engine.AssetsPath, "Resources", Path.GetDirectoryName(path) ?? "");
            string file = Directory.Exists(dir)
                ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault()
                : null;
            return file == null ? null : new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
        }

        public static Object Load(string path)
        {
            return (Object)Text(path) ?? Template(path);
        }

        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(TextAsset))
            {
                return Text(path) as T;
            }
            GameObject go = Template(path);
            if (typeof(T) == typeof(GameObject))
            {
                return go as T;
            }
            // A prefab without a component of type T gets one added here, whereas Unity's
            // Resources.Load<T> returns null.
            return go.FindComponent(typeof(T)) as T ?? go.AddComponent(typeof(T)) as T;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        public bool allowSceneActivation = true;
    }

    public class AndroidJavaObject : IDisposable
    {
        protected readonly string className;
        private readonly string value;

        /// <summary>
        /// args are ignored here, whereas Unity passes them to the Java class's constructor.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        private AndroidJavaObject(string className, string value)
        {
            this.className = className;
            this.value = value;
        }

        public void Call(string methodName, params object[] args)
        {
            Engine.Log("android: " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
            if (className == AdSdk.UnityBridge.ClassName)
            {
                AdSdk.UnityBridge.Call(methodName);
            }
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            return Answer<ReturnType>(methodName, args);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Call(methodName, args);
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            return Answer<ReturnType>(methodName, args);
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            return Answer<FieldType>(fieldName, new object[0]);
        }

        // The activity's files folder is the host's data folder; other objects answer as
        // themselves (a bridge's GetInstance), other values are logged calls.
        private T Answer<T>(string member, object[] args)
        {
            if (member == "getFilesDir")
            {
                return (T)(object)new AndroidJavaObject("java.io.File", Engine.DataPath);
            }
            if (member == "getCanonicalPath")
            {
                return (T)(object)value;
            }
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)new AndroidJavaObject(member == "currentActivity" ? "android.app.Activity" : className);
            }
            Call(member, args);
            return default(T);
        }

        /// <summary>
        /// Does nothing here, whereas Unity releases the Java reference.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            LoadSceneAsync(sceneName);
        }

        // The switch happens on a later frame, once allowSceneActivation is true.
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation { sceneName = sceneName };
            Engine.pendingLoad = op;
            return op;
        }
    }
}

namespace UnityEngine.AddressableAssets
{
    public static class Addressables
    {
        private static Dictionary<string, List<string>> assets;

        // Completes on the next frame with blank assets named as the asset list gives the label.
        public static AsyncOperationHandle<IList<TObject>> LoadAssetsAsync<TObject>(object key, Action<TObject> callback) where TObject : Object, new()
        {
            if (assets == null)
            {
                string path = Path.Combine(Engine.AssetsPath, "AddressableAssets.json");
                assets = JsonConvert.DeserializeObject<Dictionary<string, List<string>>>(File.ReadAllText(path));
            }
            AsyncOperationHandle<IList<TObject>> handle = new AsyncOperationHandle<IList<TObject>>();
            // A label missing from the list completes here with an empty result, whereas
            // Addressables fails the operation with an invalid key.
            List<string> names = assets.TryGetValue(key.ToString(), out List<string> n) ? n : new List<string>();
            Engine.AfterFrames(1, () =>
            {
                List<TObject> result = names.Select(name => new TObject { name = name }).ToList();
                result.ForEach(r => callback?.Invoke(r));
                handle.Complete(result);
            });
            return handle;
        }
    }
}

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    public class AsyncOperationHandle<TObject>
    {
        private Action<AsyncOperationHandle<TObject>> completed;
        private bool done;

        public TObject Result { get; private set; }

        public event Action<AsyncOperationHandle<TObject>> Completed
        {
            add
            {
                if (done)
                {
                    value(this);
                }
                else
                {
                    completed += value;
                }
            }
            remove
            {
                completed -= value;
            }
        }

        internal void Complete(TObject result)
        {
            Result = result;
            done = true;
            completed?.Invoke(this);
        }
    }
}
