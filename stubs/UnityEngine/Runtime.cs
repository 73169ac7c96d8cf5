// Stand-in for Unity's UnityEngine assembly (not Unity's code): the player's services, values, art,
// sound and requests. Paths come from settings: UNITY_PERSISTENT_DATA_PATH and
// UNITY_STREAMING_ASSETS_PATH; UNITY_WWW_HOST (such as http://127.0.0.1:8765) sends every request
// to that address, keeping its path.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Application
    {
        public static string persistentDataPath { get { return Setting("UNITY_PERSISTENT_DATA_PATH", "persistent"); } }
        public static string streamingAssetsPath { get { return Setting("UNITY_STREAMING_ASSETS_PATH", "StreamingAssets"); } }

        public static void LoadLevel(string name) { Engine.LoadLevel(name, false); }
        public static void LoadLevelAdditive(string name) { Engine.LoadLevel(name, true); }

        private static string Setting(string name, string folder)
        {
            return Environment.GetEnvironmentVariable(name) ?? Path.Combine(Environment.CurrentDirectory, folder);
        }
    }

    // Kept in PlayerPrefs.txt in persistentDataPath, a line per key.
    public static class PlayerPrefs
    {
        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        private static Dictionary<string, string> Read()
        {
            if (!File.Exists(FilePath)) return new Dictionary<string, string>();
            return File.ReadAllLines(FilePath).Select(l => l.Split('\t'))
                .ToDictionary(p => Uri.UnescapeDataString(p[0]), p => Uri.UnescapeDataString(p[1]));
        }

        public static bool HasKey(string key) { return Read().ContainsKey(key); }

        public static string GetString(string key, string defaultValue = "")
        {
            string value;
            return Read().TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Dictionary<string, string> prefs = Read();
            prefs[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, prefs.Select(p => Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value)));
        }

        public static void DeleteAll() { File.Delete(FilePath); }
    }

    public static class Debug
    {
        /// <summary>
        /// All four methods write to standard error instead of Unity's console and player log.
        /// </summary>
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        public static void LogException(Exception e) { Console.Error.WriteLine("Exception: " + e); }
    }

    // Game time runs a sixtieth of a second each frame.
    public static class Time
    {
        private static readonly Stopwatch clock = Stopwatch.StartNew();
        public static float time { get; internal set; }
        public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }
    }

    public struct Resolution
    {
        public int width, height;
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is fixed at 640 by 1136 in this stub, unlike Unity, where Screen.width and
        /// Screen.height give the size of the actual window or display.
        /// </summary>
        public static int width { get { return 640; } }
        public static int height { get { return 1136; } }
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
    }

    // Prefabs are the host's; a sound or a sprite with no asset is a blank placeholder.
    public static class Resources
    {
        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type type)
        {
            GameObject prefab = Engine.Prefab(path);
            if (prefab != null && type.IsInstanceOfType(prefab)) return prefab;
            if (type == typeof(AudioClip)) return new AudioClip { name = Path.GetFileName(path) };
            return null;
        }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            // Only Sprite gets a result here: one blank sprite on a 0 by 0 texture, whatever the
            // path holds. Unity returns the assets of type T found at that path.
            if (typeof(T) != typeof(Sprite)) return new T[0];
            return new[] { (T)(Object)Sprite.Create(new Texture2D(0, 0), new Rect(), Vector2.zero, 1) };
        }

        /// <summary>
        /// Does nothing in this stub, unlike Unity, where it unloads assets nothing references and
        /// returns an AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color black { get { return new Color(0, 0, 0, 1); } }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public override string ToString() { return "(x:" + x + ", y:" + y + ", width:" + width + ", height:" + height + ")"; }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        // Reads the size of PNG and JPEG bytes; other bytes aren't an image.
        public bool LoadImage(byte[] data)
        {
            byte[] png = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
            if (data.Length >= 24 && data.Take(8).SequenceEqual(png))
            {
                width = BigEndian(data, 16, 4);
                height = BigEndian(data, 20, 4);
                return true;
            }
            if (data.Length < 4 || data[0] != 0xFF || data[1] != 0xD8) return false;
            for (int i = 2; i + 9 < data.Length && data[i] == 0xFF; i += 2 + BigEndian(data, i + 2, 2))
            {
                int marker = data[i + 1];
                if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                {
                    height = BigEndian(data, i + 5, 2);
                    width = BigEndian(data, i + 7, 2);
                    return true;
                }
            }
            return false;
        }

        private static int BigEndian(byte[] data, int at, int count)
        {
            int value = 0;
            for (int i = 0; i < count; i++) value = value << 8 | data[at + i];
            return value;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        /// <summary>
        /// The pivot and pixelsPerUnit are ignored here, while Unity's Sprite.Create uses them to
        /// place and scale the sprite.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { texture = texture, rect = rect };
        }
    }

    // A blank sound of one second.
    public class AudioClip : Object
    {
        public float length { get { return 1; } }
    }

    public class AudioSource : Behaviour
    {
        private bool playing;
        private float startedAt, position;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; }
        public bool isPlaying { get { return playing && clip != null && (loop || Time.time - startedAt < clip.length); } }

        public float time
        {
            get { return playing ? Time.time - startedAt : position; }
            set { position = value; startedAt = Time.time - value; }
        }

        public void Play()
        {
            startedAt = Time.time - position;
            playing = true;
        }

        public void Pause()
        {
            position = time;
            playing = false;
        }

        public void Stop()
        {
            playing = false;
            position = 0;
        }
    }

    // A real HTTP request: a GET, or a POST of the bytes given.
    public class WWW : CustomYieldInstruction
    {
        private readonly Task<byte[]> request;

        public WWW(string url, byte[] postData = null)
        {
            this.url = url;
            string host = Environment.GetEnvironmentVariable("UNITY_WWW_HOST");
            string target = host == null ? url : host.TrimEnd('/') + new Uri(url).PathAndQuery;
            Interlocked.Increment(ref Engine.requests);
            request = Task.Run(() =>
            {
                try
                {
                    using (WebClient client = new WebClient())
                        return postData == null ? client.DownloadData(target) : client.UploadData(target, postData);
                }
                finally
                {
                    Interlocked.Decrement(ref Engine.requests);
                }
            });
        }

        public string url { get; private set; }
        public bool isDone { get { return request.IsCompleted; } }
        public override bool keepWaiting { get { return !isDone; } }
        public string error { get { return request.IsFaulted ? request.Exception.GetBaseException().Message : null; } }
        public byte[] bytes { get { return request.Status == TaskStatus.RanToCompletion ? request.Result : new byte[0]; } }
        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
    }
}
