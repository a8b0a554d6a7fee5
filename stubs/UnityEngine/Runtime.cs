// Stand-in for the Unity engine (UnityEngine): time, screen, application, log, saved preferences,
// input set by the host per frame, cameras and ray casts. No rendering: a screen point is a world
// point, and a ray hits the BoxCollider box that holds its x and y.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now;
        public static float timeScale = 1;
        public static float time { get { return (float)now; } }
        public static float deltaTime { get { return Engine.FrameTime * timeScale; } }
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed portrait numbers that the host may overwrite; Unity's Screen.width and
        /// height are read-only and report the real display.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
    }

    public enum RuntimePlatform { OSXPlayer, IPhonePlayer, Android }

    public static class Application
    {
        /// <summary>
        /// Android is fixed here until the host sets another value; Unity's Application.platform is
        /// read-only and reports the platform actually running.
        /// </summary>
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static string loadedLevelName { get; internal set; }

        /// <summary>Only asks: the scene loads at the end of the frame.</summary>
        public static void LoadLevel(string name)
        {
            if (Engine.scenes.ContainsKey(name)) Engine.pendingScene = name;
            else Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.AddLog(message + "", false); }
        public static void LogError(object message) { Engine.AddLog(message + "", true); }
    }

    /// <summary>In memory; the host may load and save them to a file (one "key type value" line each).</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : 0; }
        public static float GetFloat(string key) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : 0; }
        public static string GetString(string key) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : ""; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }

        public static void LoadFrom(string path)
        {
            if (!File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] f = line.Split('\t');
                if (f[1] == "int") values[f[0]] = int.Parse(f[2], CultureInfo.InvariantCulture);
                else if (f[1] == "float") values[f[0]] = float.Parse(f[2], CultureInfo.InvariantCulture);
                else values[f[0]] = f[2];
            }
        }

        public static void SaveTo(string path)
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> kv in values)
                lines.Add(kv.Key + "\t" + (kv.Value is int ? "int" : kv.Value is float ? "float" : "string") + "\t" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
            File.WriteAllLines(path, lines);
        }
    }

    public enum KeyCode { Escape }

    /// <summary>The host sets the mouse and keys for the next frame; down and up follow from the held state.</summary>
    public static class Input
    {
        static bool held, wasHeld;
        static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; private set; }

        /// <summary>
        /// Only button 0 is ever pressed here, so buttons 1 and 2 always read false, while Unity
        /// reports the right and middle buttons too.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && held && !wasHeld; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !held && wasHeld; }
        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }

        public static void SetMouse(bool pressed, Vector3 position) { held = pressed; mousePosition = position; }
        public static void SetKeyUp(KeyCode key) { keysUp.Add(key); }

        internal static void EndFrame() { wasHeld = held; keysUp.Clear(); }
        internal static void Reset() { held = wasHeld = false; keysUp.Clear(); mousePosition = Vector3.zero; }
    }

    public sealed class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.objects)
                    if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() != null && go.GetComponent<Camera>().enabled)
                        return go.GetComponent<Camera>();
                return null;
            }
        }

        /// <summary>A screen point is a world point; the ray looks along z.</summary>
        public Ray ScreenPointToRay(Vector3 position) { return new Ray { origin = position }; }
    }

    public struct Ray
    {
        public Vector3 origin;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            // The first box in Engine.objects whose x and y extent holds the point wins, with z,
            // rotation and distance ignored and only BoxColliders tested; Unity returns the
            // nearest collider of any shape along the ray.
            foreach (GameObject go in Engine.objects)
            {
                BoxCollider box = go.GetComponent<BoxCollider>();
                if (box == null || !box.enabled || !go.activeInHierarchy) continue;
                Vector3 centre = go.transform.position, half = Vector3.Scale(box.size, go.transform.lossyScale) * 0.5f;
                if (Math.Abs(ray.origin.x - centre.x) <= Math.Abs(half.x) && Math.Abs(ray.origin.y - centre.y) <= Math.Abs(half.y))
                {
                    hitInfo.collider = box;
                    return true;
                }
            }
            return false;
        }
    }

    public sealed class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    /// <summary>Reads the files of the Resources folder beside the program; a text file loads as a TextAsset.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            // Only a .txt file loads, and only as a TextAsset, so asking for any other type gives
            // null; Unity's Resources.Load also loads sprites, clips and other assets.
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            if (!File.Exists(file)) return null;
            return new TextAsset { name = path, text = File.ReadAllText(file) } as T;
        }
    }
}
