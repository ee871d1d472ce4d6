// Plain stand-in for the Unity engine's runtime services (not Unity): time, input, logging, the application,
// saved preferences, the camera and a ray test against the ground. example/ sets what a device would.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>The frame step times timeScale.</summary>
        public static float deltaTime;
        public static float timeScale = 1;
        /// <summary>Scaled time since the program started.</summary>
        public static float time;
    }

    public enum KeyCode { Escape, X, Z }

    /// <summary>Input for one frame, set by example/.</summary>
    public static class Input
    {
        public static KeyCode? keyDown;
        public static bool mouseUp;
        public static Vector3 mousePosition;
        public static bool GetKey(KeyCode key) => keyDown == key;
        public static bool GetKeyDown(KeyCode key) => keyDown == key;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static bool isEditor;
        public static string persistentDataPath = ".";
        /// <summary>The level asked for; example/ loads it at the end of the frame.</summary>
        public static int? levelToLoad;
        public static bool quitting;
        public static void LoadLevel(int index) => levelToLoad = index;
        public static void Quit() => quitting = true;
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
    }

    public static class QualitySettings
    {
        public static float shadowDistance;
    }

    public static class Screen
    {
        public static int width = 720, height = 1280;
    }

    /// <summary>Saved text values, kept in a file under persistentDataPath so they survive a restart.</summary>
    public static class PlayerPrefs
    {
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static System.Collections.Generic.Dictionary<string, string> Read() => File.Exists(FilePath)
            ? File.ReadAllLines(FilePath).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
            : new System.Collections.Generic.Dictionary<string, string>();

        public static bool HasKey(string key) => Read().ContainsKey(key);
        public static string GetString(string key) => Read().TryGetValue(key, out var v) ? v : "";

        public static void SetString(string key, string value)
        {
            var all = Read();
            all[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, all.Select(p => p.Key + "\t" + p.Value));
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public static Camera main => Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        /// <summary>A perspective ray from the camera through a screen point (pixels, origin bottom left).</summary>
        public Ray ScreenPointToRay(Vector3 point)
        {
            float h = MathF.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad), aspect = Screen.width / (float)Screen.height;
            var local = new Vector3((2 * point.x / Screen.width - 1) * h * aspect, (2 * point.y / Screen.height - 1) * h, 1);
            return new Ray(transform.position, transform.rotation * local);
        }
    }

    /// <summary>With no physics engine, a ray hits the ground plane y = 0 only.</summary>
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            float t = ray.direction.y == 0 ? -1 : -ray.origin.y / ray.direction.y;
            if (t < 0 || t > maxDistance) return false;
            hitInfo.point = ray.origin + ray.direction * t;
            return true;
        }
    }
}
