// A stand-in for the Unity engine: simulated time, input fed by the host, screen and application settings.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Simulated, not read from a clock; deltaTime and time follow timeScale, the rest do not.</summary>
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount => Engine.FrameCount;

        internal static void Reset()
        {
            timeScale = 1f;
            deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = 0f;
            AudioSettings.dspTime = 0;
        }

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
            realtimeSinceStartup += dt;
            AudioSettings.dspTime += dt;
        }
    }

    public static class AudioSettings
    {
        public static double dspTime { get; internal set; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public TouchPhase phase;
        public Vector2 position, deltaPosition;
        public float deltaTime;
    }

    public enum KeyCode { None = 0, Escape = 27 }

    /// <summary>
    /// Fed by the host between frames. A finger that began stays down as a stationary touch until it
    /// ends; a finger takes one change a frame, later ones wait for the next frame.
    /// </summary>
    public static class Input
    {
        static readonly List<Touch> touches = new List<Touch>();
        static readonly Dictionary<int, Queue<(TouchPhase phase, Vector2 position)>> queued = new Dictionary<int, Queue<(TouchPhase, Vector2)>>();
        static readonly Dictionary<int, (Vector2 position, float time)> down = new Dictionary<int, (Vector2, float)>();
        static HashSet<KeyCode> keys = new HashSet<KeyCode>(), nextKeys = new HashSet<KeyCode>();

        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        public static Vector3 mousePosition { get; private set; }

        public static void FeedTouch(int fingerId, TouchPhase phase, Vector2 position)
        {
            if (!queued.TryGetValue(fingerId, out var q)) queued[fingerId] = q = new Queue<(TouchPhase, Vector2)>();
            q.Enqueue((phase, position));
        }

        public static void FeedKey(KeyCode key) => nextKeys.Add(key);
        public static void FeedMouse(Vector3 position) => mousePosition = position;

        internal static void Reset()
        {
            touches.Clear();
            queued.Clear();
            down.Clear();
            keys.Clear();
            nextKeys.Clear();
            mousePosition = Vector3.zero;
        }

        internal static void BeginFrame()
        {
            keys = nextKeys;
            nextKeys = new HashSet<KeyCode>();
            foreach (Touch t in touches.Where(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)) down.Remove(t.fingerId);
            touches.Clear();
            float now = Time.realtimeSinceStartup;
            foreach (int id in down.Keys.Union(queued.Where(q => q.Value.Count > 0).Select(q => q.Key)).OrderBy(i => i).ToList())
            {
                bool held = down.TryGetValue(id, out var last);
                var t = new Touch { fingerId = id, phase = TouchPhase.Stationary, position = last.position, deltaTime = held ? now - last.time : 0f };
                if (queued.TryGetValue(id, out var q) && q.Count > 0)
                {
                    var (phase, position) = q.Dequeue();
                    if (!held && phase != TouchPhase.Began) continue;
                    t.phase = phase;
                    t.position = position;
                    t.deltaPosition = held && phase == TouchPhase.Moved ? position - last.position : Vector2.zero;
                    down[id] = (position, now);
                }
                touches.Add(t);
            }
        }
    }

    public static class Screen
    {
        /// <summary>
        /// These are plain fields that scripts may write, unlike Unity, where Screen.width and
        /// Screen.height are read-only and report the real window.
        /// </summary>
        public static int width = 1920, height = 1080;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class QualitySettings
    {
        public static int antiAliasing;
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        /// <summary>
        /// This is a fixed relative folder, unlike Unity, which gives a per-platform data folder.
        /// </summary>
        public static string persistentDataPath = ".";
        public static string loadedLevelName => Engine.SceneName;
        public static int loadedLevel => Engine.SceneIndex;

        /// <summary>The scene is replaced at the end of the frame.</summary>
        public static void LoadLevel(string name) => Engine.RequestLoad(name);
        public static void LoadLevel(int index) => Engine.RequestLoad(Engine.SceneAt(index));

        public static void Quit()
        {
            Engine.QuitRequested = true;
            Engine.Print("quit");
        }
    }

    public static class Debug
    {
        /// <summary>
        /// A null message reaches Print as null and the line shows only the time, unlike Unity,
        /// which logs the word Null.
        /// </summary>
        public static void Log(object message) => Engine.Print(message?.ToString());
    }
}
