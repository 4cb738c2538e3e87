// Stand-in for the Unity engine's value types and static services the game calls (vectors, colors,
// Mathf, Time, Debug, Application, Screen, Random, Input, attributes, plain assets).
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero
        {
            get { return new Vector2(0, 0); }
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0}, {1})", x, y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero
        {
            get { return new Vector3(0, 0, 0); }
        }

        public static Vector3 one
        {
            get { return new Vector3(1, 1, 1); }
        }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0}, {1}, {2})", x, y, z);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color black
        {
            get { return new Color(0, 0, 0, 1); }
        }

    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public static class Mathf
    {
        public static int Abs(int value)
        {
            return Math.Abs(value);
        }

        public static int Max(int a, int b)
        {
            return Math.Max(a, b);
        }

        public static int Min(int a, int b)
        {
            return Math.Min(a, b);
        }

        public static float Min(float a, float b)
        {
            return Math.Min(a, b);
        }

        public static int CeilToInt(float f)
        {
            return (int)Math.Ceiling(f);
        }

        public static float Floor(float f)
        {
            return (float)Math.Floor(f);
        }

        public static int FloorToInt(float f)
        {
            return (int)Math.Floor(f);
        }

        public static float Log10(float f)
        {
            return (float)Math.Log10(f);
        }

        // Unity rounds halves to even.
        public static int RoundToInt(float f)
        {
            return (int)Math.Round(f);
        }
    }

    public static class Time
    {
        public static float time
        {
            get { return Engine.ScaledTime; }
        }

        public static float deltaTime
        {
            get { return Engine.FrameTime * Engine.TimeScale; }
        }

        public static float timeScale
        {
            get { return Engine.TimeScale; }
            set { Engine.TimeScale = value; }
        }
    }

    public static class Debug
    {
        // Plain logs show only when the host asks for them (Engine.Verbose); warnings and errors
        // always do.
        public static void Log(object message)
        {
            if (Engine.Verbose)
            {
                Engine.Log("log: " + message);
            }
        }

        public static void LogWarning(object message)
        {
            Engine.Log("warning: " + message);
        }

        public static void LogError(object message)
        {
            Engine.Log("log error: " + message);
        }

        public static void LogFormat(string format, params object[] args)
        {
            Log(string.Format(format, args));
        }
    }

    public enum RuntimePlatform
    {
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
    }

    public enum SystemLanguage
    {
        Chinese = 6,
        English = 10,
        Japanese = 22,
        ChineseSimplified = 40,
        ChineseTraditional = 41,
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork,
    }

    public static class Application
    {
        /// <summary>
        /// These are fixed values here, whereas Unity reports the identifier and version from the
        /// player settings.
        /// </summary>
        public static string identifier
        {
            get { return "com.example.game"; }
        }

        public static string version
        {
            get { return "1.0"; }
        }

        public static string streamingAssetsPath
        {
            get { return System.IO.Path.Combine(Engine.AssetsPath, "StreamingAssets"); }
        }

        public static bool isEditor
        {
            get { return false; }
        }

        public static RuntimePlatform platform
        {
            get { return Engine.Platform; }
        }

        public static string persistentDataPath
        {
            get { return Engine.DataPath; }
        }

        /// <summary>
        /// Always English and always reachable here, whereas Unity reads the device's language and
        /// network state.
        /// </summary>
        public static SystemLanguage systemLanguage
        {
            get { return SystemLanguage.English; }
        }

        public static NetworkReachability internetReachability
        {
            get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        public static void OpenURL(string url)
        {
            Engine.Log("open url: " + url);
        }

        public static void Quit()
        {
            Engine.Log("application quit");
            Engine.Quit();
        }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get { return Environment.MachineName; }
        }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 640 by 1136 screen here, whereas Unity reports the current window or display
        /// size.
        /// </summary>
        public static int width
        {
            get { return 640; }
        }

        public static int height
        {
            get { return 1136; }
        }
    }

    // Seeded, so every run is the same.
    public static class Random
    {
        public static int Range(int min, int max)
        {
            return max <= min ? min : Engine.random.Next(min, max);
        }

        /// <summary>
        /// max itself never comes out here, because NextDouble stays below 1, whereas Unity's float
        /// Range can return max.
        /// </summary>
        public static float Range(float min, float max)
        {
            return min + (float)Engine.random.NextDouble() * (max - min);
        }
    }

    public enum KeyCode
    {
        Escape = 27,
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.keysDown.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && Engine.mouseDown;
        }
    }

    public static class GL
    {
        /// <summary>
        /// Does nothing here, whereas Unity clears the current render target.
        /// </summary>
        public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor)
        {
        }
    }

    public static class RectTransformUtility
    {
        /// <summary>
        /// The camera is ignored and the world x and y come back unchanged, whereas Unity projects
        /// the point through the camera.
        /// </summary>
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            return new Vector2(worldPoint.x, worldPoint.y);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public RequireComponent(Type type)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DisallowMultipleComponent : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    // Blank placeholder assets: only their names are real.
    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    // A texture of a size and no pixels: the stand-in has no renderer.
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        // Takes the size from a PNG header (the images the game downloads); the pixels are dropped.
        public bool LoadImage(byte[] bytes)
        {
            // Only PNG data loads here, with its width and height read big-endian from the IHDR
            // chunk. JPG bytes give false, whereas Unity's LoadImage accepts them.
            if (bytes == null || bytes.Length < 24 || bytes[1] != 'P' || bytes[2] != 'N' || bytes[3] != 'G')
            {
                return false;
            }
            width = bytes[16] << 24 | bytes[17] << 16 | bytes[18] << 8 | bytes[19];
            height = bytes[20] << 24 | bytes[21] << 16 | bytes[22] << 8 | bytes[23];
            return true;
        }

        // Encoding pixels is the renderer's business and there are none here: the JPG is empty.
        public byte[] EncodeToJPG()
        {
            return new byte[0];
        }
    }

    public static class ScreenCapture
    {
        // A blank screenshot of the screen's size (the screen itself is the text dump).
        public static Texture2D CaptureScreenshotAsTexture()
        {
            return new Texture2D(Screen.width, Screen.height);
        }
    }
}
