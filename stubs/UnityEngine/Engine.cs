// Stand-in for Unity's engine services the scripts call: Time, Input, Application, PlayerPrefs
// (kept in a file), JsonUtility (System.Text.Json), Debug (standard error), Screen, Camera,
// ScreenCapture (a blank PNG), WWW (reads the local path given) and WaitUntil.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Fixed at one sixtieth of a second, where Unity measures the real frame; Runtime.Frame
        /// adds it to time, so 60 frames advance time by one second.
        /// </summary>
        public static float deltaTime { get { return 1f / 60f; } }
        public static float time { get; internal set; }
    }

    public enum KeyCode { P }

    public static class Input
    {
        /// <summary>Host entry: the pointer and the buttons of this frame.</summary>
        public static Vector3 mousePosition;
        public static bool mouseDown, mouseHeld, mouseUp;
        public static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();

        /// <summary>
        /// Only button 0 is ever down here; Unity also reports the right and middle buttons for 1
        /// and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }

        internal static void EndFrame()
        {
            mouseDown = false;
            mouseUp = false;
            keysUp.Clear();
        }
    }

    public enum RuntimePlatform { LinuxPlayer, WebGLPlayer }

    public enum SystemLanguage { Chinese, ChineseSimplified, ChineseTraditional, English }

    public static class Application
    {
        private static string dataPath = Environment.GetEnvironmentVariable("GAME_DATA_PATH")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "game");

        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
        /// <summary>Settable by the host and the tests (also from GAME_DATA_PATH).</summary>
        public static string persistentDataPath { get { return dataPath; } set { dataPath = value; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
                return lang.StartsWith("zh") ? SystemLanguage.ChineseSimplified : SystemLanguage.English;
            }
        }
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values;
        private static string loadedFrom;

        private static string File { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values == null || loadedFrom != File)
                {
                    loadedFrom = File;
                    values = System.IO.File.Exists(File)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(File))
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        public static string GetString(string key, string defaultValue)
        {
            return Values.TryGetValue(key, out var v) ? v : defaultValue;
        }

        /// <summary>
        /// Writes the file on every call, where Unity keeps changes in memory until
        /// PlayerPrefs.Save or quit.
        /// </summary>
        public static void SetString(string key, string value)
        {
            Values[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            System.IO.File.WriteAllText(File, JsonSerializer.Serialize(values));
        }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// System.Text.Json with fields included writes public fields and public properties and
        /// skips private [SerializeField] fields, unlike Unity's JsonUtility, which ignores
        /// properties and follows Unity's serialization rules.
        /// </summary>
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine("error: " + message); }
    }

    public static class Screen
    {
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 9.6f;

        public static Camera main
        {
            get
            {
                foreach (var go in Runtime.objects)
                    if (!go.destroyed && go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() != null)
                        return go.GetComponent<Camera>();
                return null;
            }
        }

        public float aspect { get { return Screen.width / (float)Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = orthographicSize * 2 / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
        }
    }

    public static class ScreenCapture
    {
        /// <summary>Renderer stand-in: writes a blank (white) PNG of the screen's size.</summary>
        public static void CaptureScreenshot(string filename)
        {
            File.WriteAllBytes(filename, BlankPng(Screen.width, Screen.height));
        }

        private static byte[] BlankPng(int w, int h)
        {
            var raw = new MemoryStream();
            var row = new byte[1 + w * 3];
            for (int i = 1; i < row.Length; i++) row[i] = 255;
            using (var z = new System.IO.Compression.ZLibStream(raw, System.IO.Compression.CompressionLevel.Optimal, true))
                for (int y = 0; y < h; y++) z.Write(row, 0, row.Length);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var ihdr = new byte[13];
            BE(ihdr, 0, (uint)w); BE(ihdr, 4, (uint)h);
            ihdr[8] = 8; ihdr[9] = 2;
            Chunk(png, "IHDR", ihdr);
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static void Chunk(Stream s, string type, byte[] data)
        {
            var head = new byte[8];
            BE(head, 0, (uint)data.Length);
            System.Text.Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
            s.Write(head);
            s.Write(data);
            var crcIn = new byte[4 + data.Length];
            Array.Copy(head, 4, crcIn, 0, 4);
            Array.Copy(data, 0, crcIn, 4, data.Length);
            var crc = new byte[4];
            BE(crc, 0, Crc32(crcIn));
            s.Write(crc);
        }

        private static uint Crc32(byte[] data)
        {
            uint c = 0xFFFFFFFF;
            foreach (byte b in data)
            {
                c ^= b;
                for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
            }
            return ~c;
        }

        private static void BE(byte[] b, int at, uint v)
        {
            b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
        }
    }

    public class WWW
    {
        public readonly string text;
        public WWW(string url) { text = File.ReadAllText(url); }
        /// <summary>
        /// Always true because the constructor has already read the whole file; Unity's WWW loads
        /// in the background and finishes later.
        /// </summary>
        public bool isDone { get { return true; } }
    }

    public class WaitUntil
    {
        internal readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }
}
