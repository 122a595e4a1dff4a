// Stand-in for the game engine's value types and static helpers: vectors, rotation, maths, random,
// colour, time, logging, the application, saved preferences and resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public static Vector2 right { get { return new Vector2(1, 0); } }
        public static Vector2 down { get { return new Vector2(0, -1); } }

        public static Vector2 operator *(Vector2 v, float d) { return new Vector2(v.x * d, v.y * d); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }

        public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 v, float d) { return new Vector3(v.x * d, v.y * d, v.z * d); }
    }

    // Kept as Euler angles: the game only turns things about z.
    public struct Quaternion
    {
        private Vector3 euler;

        public static Quaternion identity { get { return new Quaternion(); } }

        public Vector3 eulerAngles { get { return euler; } }

        public static Quaternion Euler(float x, float y, float z)
        {
            // % keeps the sign, so Euler(0, 0, -90) stores z = -90 and 450 becomes 90; Unity's
            // eulerAngles would read -90 back as 270.
            return new Quaternion { euler = new Vector3(x % 360, y % 360, z % 360) };
        }

        /// <summary>
        /// Only the z angle is applied, turning x and y in their plane, whereas Unity rotates by
        /// all three angles.
        /// </summary>
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            double a = q.euler.z * Math.PI / 180;
            return new Vector3((float)(v.x * Math.Cos(a) - v.y * Math.Sin(a)), (float)(v.x * Math.Sin(a) + v.y * Math.Cos(a)), v.z);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color grey { get { return new Color(0.5f, 0.5f, 0.5f); } }
    }

    public struct Rect
    {
        public float x, y, width, height;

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
        public static int Max(int a, int b) { return Math.Max(a, b); }
        public static float Max(float a, float b) { return Math.Max(a, b); }
        public static float Abs(float f) { return Math.Abs(f); }
        /// <summary>
        /// Math.Clamp throws ArgumentException when min is greater than max, whereas Unity's
        /// Mathf.Clamp returns a value without throwing.
        /// </summary>
        public static float Clamp(float value, float min, float max) { return Math.Clamp(value, min, max); }
        public static float Clamp01(float value) { return Math.Clamp(value, 0f, 1f); }
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        public static void InitState(int seed)
        {
            random = new System.Random(seed);
        }

        public static float value { get { return (float)random.NextDouble(); } }

        public static float Range(float min, float max)
        {
            // NextDouble stays below 1, so max itself never comes back, while Unity's float Range
            // can return max.
            return min + (float)random.NextDouble() * (max - min);
        }

        // The upper bound is exclusive for whole numbers, as in the engine.
        public static int Range(int min, int max)
        {
            return max <= min ? min : random.Next(min, max);
        }
    }

    public static class Time
    {
        public static float deltaTime { get { return Engine.FrameTime * Engine.timeScale; } }
        public static float unscaledDeltaTime { get { return Engine.FrameTime; } }
        public static float realtimeSinceStartup { get { return (float)Engine.realtime; } }

        public static float timeScale
        {
            get { return Engine.timeScale; }
            set { Engine.timeScale = value; }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Print(message == null ? "Null" : message.ToString());
        }
    }

    public enum RuntimePlatform
    {
        WindowsEditor,
        OSXPlayer,
        IPhonePlayer,
        Android
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    // The setters are the stand-in's: the host and the tests say what machine the game runs on.
    public static class Application
    {
        public static bool isEditor { get; set; }
        public static RuntimePlatform platform { get; set; }
        public static NetworkReachability internetReachability { get; set; }
        /// <summary>Where saved preferences and the cloud saves' files live; null keeps them in memory.</summary>
        public static string persistentDataPath { get; set; }

        internal static void Reset()
        {
            isEditor = false;
            platform = RuntimePlatform.Android;
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            persistentDataPath = null;
        }
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values;

        private static string FilePath
        {
            get { return Application.persistentDataPath == null ? null : Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        internal static void Reset()
        {
            values = null;
        }

        private static Dictionary<string, string> Values()
        {
            if (values == null)
            {
                values = new Dictionary<string, string>();
                if (FilePath != null && File.Exists(FilePath))
                {
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        string[] parts = line.Split(' ');
                        values[parts[0]] = Encoding.UTF8.GetString(Convert.FromBase64String(parts[1]));
                    }
                }
            }
            return values;
        }

        private static void Write()
        {
            if (FilePath == null)
                return;
            Directory.CreateDirectory(Application.persistentDataPath);
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in values)
                lines.Add(pair.Key + " " + Convert.ToBase64String(Encoding.UTF8.GetBytes(pair.Value)));
            File.WriteAllLines(FilePath, lines);
        }

        public static string GetString(string key)
        {
            return Values().TryGetValue(key, out string value) ? value : "";
        }

        public static void SetString(string key, string value)
        {
            Values()[key] = value;
            // Each change is written to the file at once, whereas Unity writes preferences on
            // PlayerPrefs.Save or when the application quits.
            Write();
        }

        public static void DeleteAll()
        {
            Values().Clear();
            Write();
        }
    }

    public static class Resources
    {
        // Prefabs are the ones the host registered; art and sound are blank placeholders named after the path.
        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(GameObject))
                return (T)Engine.LoadPrefab(path);
            if (typeof(T) == typeof(Sprite))
                return Engine.Placeholder<Sprite>(path) as T;
            if (typeof(T) == typeof(AudioClip))
                return Engine.Placeholder<AudioClip>(path) as T;
            if (typeof(T) == typeof(Texture2D))
                return Engine.Placeholder<Texture2D>(path) as T;
            // Every other asset type gives null here for every path, where Unity loads the asset
            // if one exists.
            return null;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>Waits in real time, which goes on while timeScale is 0.</summary>
    public class WaitForSecondsRealtime : YieldInstruction
    {
        internal float seconds;

        public WaitForSecondsRealtime(float time)
        {
            seconds = time;
        }
    }

    public class WaitForEndOfFrame : YieldInstruction
    {
    }

    public class WaitForFixedUpdate : YieldInstruction
    {
    }

    public class Coroutine : YieldInstruction
    {
    }

    public class AsyncOperation : YieldInstruction
    {
        internal int sceneIndex;
        public bool allowSceneActivation = true;
        public bool isDone { get; internal set; }
    }
}
