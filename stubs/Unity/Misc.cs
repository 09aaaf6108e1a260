/*
 * Stand-in for the Unity engine, which cannot be had here (a whole engine is not rebuilt).
 * This file stands in for its small services and value types: Time, Random, Mathf, Vector2,
 * Vector3, Color, Rect, Screen, Debug, PlayerPrefs, Application, Resources, Sprite, AudioSource,
 * and the Android bridge (AndroidJavaObject, AndroidJavaClass, Permission), which has nothing to
 * reach on a desktop. It holds only the members the game calls.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        private static readonly Stopwatch clock = Stopwatch.StartNew();

        /// <summary>Real seconds between the last two frames.</summary>
        public static float deltaTime { get; internal set; }

        public static float realtimeSinceStartup => (float)clock.Elapsed.TotalSeconds;
    }

    public static class Random
    {
        private static System.Random generator = new System.Random();

        /// <summary>The generator in use; InitState makes a new one, so setting an older state goes on from where it was.</summary>
        public struct State
        {
            internal System.Random generator;
        }

        public static State state
        {
            get { return new State { generator = generator }; }
            set { generator = value.generator; }
        }

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        /// <summary>An int from min up to, but not including, max (min when max is not above it).</summary>
        public static int Range(int min, int max)
        {
            return min < max ? generator.Next(min, max) : min;
        }

        /// <summary>A float from min to max, both included.</summary>
        public static float Range(float min, float max)
        {
            const int steps = 1 << 24;
            return min + (max - min) * (generator.Next(steps + 1) / (float)steps);
        }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;

        public static int Min(int a, int b) => a < b ? a : b;
        public static long Min(long a, long b) => a < b ? a : b;
        public static float Min(float a, float b) => a < b ? a : b;
        public static int Max(int a, int b) => a > b ? a : b;
        public static long Max(long a, long b) => a > b ? a : b;
        public static float Max(float a, float b) => a > b ? a : b;
        public static float Ceil(float f) => (float)Math.Ceiling(f);
        public static float Sqrt(float f) => (float)Math.Sqrt(f);
        public static float Log(float f) => (float)Math.Log(f);
        public static float Sin(float f) => (float)Math.Sin(f);
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);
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

        public static Color operator /(Color c, float d) => new Color(c.r / d, c.g / d, c.b / d, c.a / d);
    }

    public struct Rect
    {
        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public float x { get; }
        public float y { get; }
        public float width { get; }
        public float height { get; }
    }

    public static class Screen
    {
        /// <summary>The width of the portrait phone screen the game is laid out for.</summary>
        public static int width => 1080;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
        public static void LogFormat(string format, params object[] args) => Console.WriteLine(format, args);
    }

    /// <summary>Kept in "playerprefs.txt" in Application.persistentDataPath, one "key=value" line per
    /// key, written on each Set. The game sets only ints; a string it asks for is its default.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, int> values;

        private static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.txt");

        private static Dictionary<string, int> Values => values ??= Load();

        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out int v) ? v : defaultValue;

        public static string GetString(string key, string defaultValue) => defaultValue;

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value));
        }

        /// <summary>Makes the next use read the file again (Engine.Clear).</summary>
        internal static void Reload() => values = null;

        private static Dictionary<string, int> Load()
        {
            var loaded = new Dictionary<string, int>();
            if (!File.Exists(FilePath)) return loaded;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                string[] parts = line.Split('=');
                if (parts.Length == 2 && int.TryParse(parts[1], out int i)) loaded[parts[0]] = i;
            }
            return loaded;
        }
    }

    public static class Application
    {
        /// <summary>The environment setting UNITY_PERSISTENT_DATA_PATH, else the folder "save" under the
        /// current directory; created when missing.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Directory.GetCurrentDirectory(), "save");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
        }

        /// <summary>Calls OnApplicationQuit on every behaviour of the scene, then sets Engine.HasQuit.</summary>
        public static void Quit()
        {
            foreach (MonoBehaviour b in Engine.SceneBehaviours()) Engine.SendMessage(b, "OnApplicationQuit");
            Engine.HasQuit = true;
        }
    }

    public static class Resources
    {
        /// <summary>A blank placeholder Sprite named after the path.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            return systemTypeInstance.IsAssignableFrom(typeof(Sprite)) ? new Sprite { name = path } : null;
        }
    }

    public sealed class Sprite : Object { }

    /// <summary>Keeps its playing state; plays nothing.</summary>
    public sealed class AudioSource : Behaviour
    {
        [SerializeField] private bool m_Loop;

        public bool loop
        {
            get => m_Loop;
            set => m_Loop = value;
        }

        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    /// <summary>Nothing to reach on this desktop: calls do nothing and return default.</summary>
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args) { }

        public void Call(string methodName, params object[] args) { }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) => default;

        public FieldType GetStatic<FieldType>(string fieldName) => default;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.Android
{
    public struct Permission
    {
        public static bool HasUserAuthorizedPermission(string permission) => true;

        public static void RequestUserPermission(string permission) { }
    }
}
