// Stand-in for the game engine's services (UnityEngine, UnityEngine.SceneManagement): saved
// preferences, the data folder, the log, input and cursor state that the host sets, screen points
// and gizmos written to the console, and the one scene that is loaded.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    // Saved as tab-separated lines beside the running program, and read back at the next start.
    public static class PlayerPrefs
    {
        static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static readonly Dictionary<string, string> values = File.Exists(file)
            ? File.ReadAllLines(file).Select(line => line.Split('\t', 2)).ToDictionary(pair => pair[0], pair => pair[1])
            : new Dictionary<string, string>();

        public static string GetString(string key) => GetString(key, "");

        public static string GetString(string key, string defaultValue) => values.TryGetValue(key, out string value) ? value : defaultValue;

        public static void SetString(string key, string value) => values[key] = value;

        public static void Save() => File.WriteAllLines(file, values.Select(pair => pair.Key + "\t" + pair.Value));
    }

    public static class Application
    {
        public static string dataPath = Path.Combine(AppContext.BaseDirectory, "Data");

        public static void Quit() => Engine.quit = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);

        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => heldKeys.Contains(key);
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class RectTransformUtility
    {
        // The inverse of Camera.ScreenToWorldPoint.
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            Vector3 eye = cam.transform.position;
            return new Vector2((worldPoint.x - eye.x) / cam.UnitsPerPixel + Camera.ScreenWidth / 2, (worldPoint.y - eye.y) / cam.UnitsPerPixel + Camera.ScreenHeight / 2);
        }
    }

    public static class Gizmos
    {
        public static Color color = Color.white;

        public static void DrawWireSphere(Vector3 center, float radius)
        {
            Console.WriteLine($"Gizmos: wire sphere at {center}, radius {radius}, {color}");
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static Scene active;

        public static Scene GetActiveScene() => active;

        // Empties the scene; the host then builds the new one.
        public static void LoadScene(string sceneName)
        {
            Engine.Clear();
            active = new Scene { name = sceneName };
        }
    }
}
