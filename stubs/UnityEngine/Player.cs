// Stand-in for Unity's player (UnityEngine): Input, Time, Screen, Application, PlayerPrefs and GUI
// as state the host sets before a frame, and PlayerLoop, the engine's frame loop that the host
// runs. Not Unity: only what the game and its host call.
using System;
using System.Collections.Generic;
using System.Linq;
using Num = System.Numerics;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum KeyCode { Escape }

    /// <summary>Set by the host before a frame; a press or release edge lasts that one frame.</summary>
    public static class Input
    {
        public static Vector3 mousePosition, acceleration;
        public static Touch[] touches = new Touch[0];
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly bool[] held = new bool[3], down = new bool[3], up = new bool[3];
        static readonly HashSet<string> keys = new HashSet<string>(), keysDown = new HashSet<string>(), keysUp = new HashSet<string>();

        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetMouseButton(int button) => held[button];
        public static bool GetMouseButtonDown(int button) => down[button];
        public static bool GetMouseButtonUp(int button) => up[button];
        public static bool GetKey(string name) => keys.Contains(name);
        public static bool GetKeyDown(string name) => keysDown.Contains(name);
        public static bool GetKeyUp(string name) => keysUp.Contains(name);
        public static bool GetKeyDown(KeyCode key) => GetKeyDown(key.ToString().ToLowerInvariant());
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;

        /// <summary>The host presses or releases a mouse button.</summary>
        public static void SetMouseButton(int button, bool pressed)
        {
            if (pressed != held[button]) (pressed ? down : up)[button] = true;
            held[button] = pressed;
        }
        /// <summary>The host presses or releases a key by its name ("up", "space", "escape").</summary>
        public static void SetKey(string name, bool pressed)
        {
            if (pressed ? keys.Add(name) : keys.Remove(name)) (pressed ? keysDown : keysUp).Add(name);
        }
        internal static void EndFrame()
        {
            Array.Clear(down); Array.Clear(up);
            keysDown.Clear(); keysUp.Clear();
        }
        internal static void Reset()
        {
            EndFrame(); Array.Clear(held); keys.Clear(); axes.Clear();
            touches = new Touch[0]; mousePosition = acceleration = Vector3.zero;
        }
    }

    public static class Time
    {
        /// <summary>The host's frame length; deltaTime follows timeScale.</summary>
        public static float unscaledDeltaTime = 1 / 60f;
        public static float timeScale = 1, timeSinceLevelLoad, realtimeSinceStartup;
        public static float deltaTime => unscaledDeltaTime * timeScale;
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
    }

    public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
        /// <summary>The build order, set by the host: a scene's index is its place here.</summary>
        public static string[] levels = new string[0];
        /// <summary>The host builds the named scene's objects when it loads.</summary>
        public static Action<string> sceneBuilder;
        public static int loadedLevel = -1;
        public static string loadedLevelName = "";
        internal static string pending;

        public static void LoadLevel(string name) => pending = name;
        public static void LoadLevel(int index)
        {
            if (index >= 0 && index < levels.Length) pending = levels[index];
            else Debug.Log("Scene " + index + " is not in the build order");
        }
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
        public static void Quit() => Debug.Log("Quit");

        /// <summary>Loads the named scene now: the scene's objects go and the host builds the new ones.</summary>
        public static void Load(string name)
        {
            int index = Array.IndexOf(levels, name);
            if (index < 0) { Debug.Log("Scene '" + name + "' is not in the build order"); return; }
            Debug.Log("LoadLevel " + name);
            foreach (GameObject g in PlayerLoop.objects.ToArray()) Object.Destroy(g);
            loadedLevel = index;
            loadedLevelName = name;
            Time.timeSinceLevelLoad = 0;
            sceneBuilder?.Invoke(name);
        }
        internal static void EndFrame()
        {
            string name = pending;
            pending = null;
            if (name != null) Load(name);
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public static class GUI
    {
        public static Color color = Color.white;
        public static int depth;
        public static Matrix4x4 matrix = Matrix4x4.identity;
        /// <summary>What OnGUI drew this frame, where, and under which matrix.</summary>
        public static readonly List<(Rect position, Texture2D image, Matrix4x4 matrix)> drawn = new List<(Rect, Texture2D, Matrix4x4)>();
        public static void DrawTexture(Rect position, Texture2D image) => drawn.Add((position, image, matrix));
    }

    public static class GUIUtility
    {
        /// <summary>Rotates GUI.matrix by angle degrees (clockwise on screen) about pivot.</summary>
        public static void RotateAroundPivot(float angle, Vector2 pivot)
        {
            var p = new Num.Vector3(pivot.x, pivot.y, 0);
            GUI.matrix = new Matrix4x4 { m = GUI.matrix.m * Num.Matrix4x4.CreateTranslation(-p) * Num.Matrix4x4.CreateRotationZ(angle * Mathf.Deg2Rad) * Num.Matrix4x4.CreateTranslation(p) };
        }
    }

    /// <summary>The engine's frame loop, run by the host: Start once, then Update, then OnGUI, for each
    /// enabled behaviour on an active object; then a LoadLevel asked for in the frame is applied.</summary>
    public static class PlayerLoop
    {
        /// <summary>The loaded scene's objects.</summary>
        public static readonly List<GameObject> objects = new List<GameObject>();

        static IEnumerable<MonoBehaviour> Live() =>
            objects.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>().ToArray())
                .Where(b => b.enabled && b);

        public static void Frame()
        {
            foreach (MonoBehaviour b in Live().Where(b => !b.started).ToArray())
            {
                b.started = true;
                b.Call("Start");
            }
            foreach (MonoBehaviour b in Live()) if (b.started) b.Call("Update");
            GUI.matrix = Matrix4x4.identity;
            GUI.drawn.Clear();
            foreach (MonoBehaviour b in Live()) if (b.started) b.Call("OnGUI");
            Input.EndFrame();
            Time.timeSinceLevelLoad += Time.deltaTime;
            Time.realtimeSinceStartup += Time.unscaledDeltaTime;
            Application.EndFrame();
        }

        public static void Run(int frames)
        {
            for (int i = 0; i < frames; i++) Frame();
        }

        /// <summary>Empties the scene and the engine's state, as a new player would start.</summary>
        public static void Reset()
        {
            objects.Clear();
            Input.Reset();
            PlayerPrefs.DeleteAll();
            Time.timeScale = 1;
            Time.timeSinceLevelLoad = Time.realtimeSinceStartup = 0;
            AudioListener.volume = 1;
            Application.pending = null;
        }
    }
}

namespace UnityEngine.UI { }
namespace UnityEngine.SceneManagement { }
