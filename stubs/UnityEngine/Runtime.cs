// Unity engine stand-in (not Unity): time, input, screen, saved preferences, levels, logging and GUI buttons.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// A fixed 0.02 with no setter, while Unity lets scripts set fixedDeltaTime.
        /// </summary>
        public static float fixedDeltaTime => 0.02f;
        public static float timeScale = 1f;
    }

    public enum KeyCode { None, D, J }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    /// <summary>One pointer, set by the host each frame, read as a mouse and as a single touch.</summary>
    public static class Input
    {
        internal static bool pointerDown, wasDown, downThisFrame, upThisFrame;
        internal static Vector2 pointer, lastPointer, delta;
        internal static HashSet<KeyCode> keysUpNext = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();

        internal static void Reset()
        {
            pointerDown = wasDown = downThisFrame = upThisFrame = false;
            pointer = lastPointer = delta = Vector2.zero;
            keysUpNext.Clear();
            keysUp.Clear();
        }

        internal static void BeginFrame()
        {
            downThisFrame = pointerDown && !wasDown;
            upThisFrame = !pointerDown && wasDown;
            delta = pointer - lastPointer;
            keysUp = keysUpNext;
            keysUpNext = new HashSet<KeyCode>();
        }

        internal static void EndFrame()
        {
            wasDown = pointerDown;
            lastPointer = pointer;
        }

        public static Vector3 mousePosition => pointer;
        /// <summary>
        /// Only button 0, the one pointer, is ever down here; Unity also reports the right and
        /// middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && downThisFrame;
        public static bool GetMouseButton(int button) => button == 0 && pointerDown;

        /// <summary>
        /// Any axis other than the two mouse ones reads 0 here, while Unity reads its configured
        /// axes, such as the keyboard ones, and throws for names it does not know.
        /// </summary>
        public static float GetAxis(string axisName) =>
            axisName == "Mouse X" ? delta.x * 0.1f : axisName == "Mouse Y" ? delta.y * 0.1f : 0f;

        /// <summary>
        /// The mouse pointer counts as one touch here, including on the frame it is released; in
        /// Unity a mouse gives no touches.
        /// </summary>
        public static int touchCount => pointerDown || upThisFrame ? 1 : 0;

        /// <summary>
        /// The index is ignored here; Unity gives the touch at that index and throws for one out of
        /// range.
        /// </summary>
        public static Touch GetTouch(int index) => new Touch
        {
            position = pointer,
            deltaPosition = delta,
            phase = downThisFrame ? TouchPhase.Began : upThisFrame ? TouchPhase.Ended
                : delta == Vector2.zero ? TouchPhase.Stationary : TouchPhase.Moved,
        };

        public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 750;
        public static int height { get; internal set; } = 1334;
    }

    /// <summary>Saved settings, kept in memory.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        /// <summary>
        /// There is no SetString here, so this gives the default for every key; values live only in
        /// memory and are not written to disk as Unity does.
        /// </summary>
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
    }

    public static class Application
    {
        /// <summary>Destroys the scene and builds the one that the host registered under that index.</summary>
        public static void LoadLevel(int index) => Scene.Load(index);
    }

    public static class Debug
    {
        public static void Log(object message) => Write(message);
        /// <summary>
        /// Recorded exactly like Log here, while Unity marks it as an error.
        /// </summary>
        public static void LogError(object message) => Write(message);

        static void Write(object message)
        {
            string line = Convert.ToString(message, CultureInfo.InvariantCulture);
            EngineHost.log.Add(line);
            if (EngineHost.echo) Console.WriteLine(line);
        }
    }

    public static class GUI
    {
        static bool pressed;
        /// <summary>
        /// Button is true on the frame of the press, not on the release as in Unity; nothing is
        /// drawn and the text is ignored.
        /// </summary>
        internal static void BeginFrame() => pressed = Input.downThisFrame;

        /// <summary>True when the pointer went down inside the rectangle this frame (y counts from the top).</summary>
        public static bool Button(Rect position, string text) =>
            pressed && position.Contains(new Vector2(Input.pointer.x, Screen.height - Input.pointer.y));
    }

    /// <summary>
    /// The host's side of the stand-in, for the example and the tests: reset, step frames, set the pointer
    /// and keys, make prefabs, register levels.
    /// </summary>
    public static class EngineHost
    {
        internal static readonly List<string> log = new List<string>();
        internal static bool echo = true;
        public static IReadOnlyList<string> Log => log;
        public static float FrameTime = 1f / 60f;

        public static void Reset(bool echoLog = true)
        {
            Scene.Reset();
            PlayerPrefs.DeleteAll();
            Input.Reset();
            Tweens.all.Clear();
            log.Clear();
            echo = echoLog;
            Time.time = 0;
            Time.deltaTime = 0;
            Time.timeScale = 1;
            FrameTime = 1f / 60f;
            Screen.width = 750;
            Screen.height = 1334;
            Physics.Reset();
            AudioListener.volume = 1;
            Random.InitState(0);
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) Scene.Step(FrameTime);
        }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 1e-4f; t += FrameTime) Scene.Step(FrameTime);
        }

        public static void Pointer(float x, float y, bool down)
        {
            Input.pointer = new Vector2(x, y);
            Input.pointerDown = down;
        }

        public static void ReleaseKey(KeyCode key) => Input.keysUpNext.Add(key);

        /// <summary>Takes the object out of the scene: Find and the loop skip it, Instantiate copies it.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            go.prefab = true;
            return go;
        }

        public static void RegisterLevel(int index, Action build) => Scene.levels[index] = build;
    }
}
