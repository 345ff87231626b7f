// A stand-in for the Unity engine: cameras, what renderers would show, sound, physics and animation.
// Nothing is drawn; the state that would be is kept for the host to read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Material
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Material() { }
        public Material(Material source) { colors = new Dictionary<string, Color>(source.colors); }

        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public bool HasProperty(string name) => colors.ContainsKey(name);
        public Color GetColor(string name) => colors.TryGetValue(name, out Color c) ? c : Color.white;
        public void SetColor(string name, Color value) => colors[name] = value;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
        public float characterSize = 1f;
    }

    public class GUIText : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
        public int fontSize;
    }

    public class Font : Object { }
    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public static Texture2D blackTexture { get; } = new Texture2D { name = "black" };
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public Font font;
        public GUIStyleState normal = new GUIStyleState();
    }

    /// <summary>What is drawn in a frame is listed in Engine.Drawn.</summary>
    public static class GUI
    {
        public static Color color = Color.white;
        public static int depth;

        /// <summary>
        /// Only the text is recorded; position and style are ignored here, whereas Unity draws the
        /// label.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) => Engine.Drawn.Add(text);

        /// <summary>
        /// This records the texture's name and GUI.color instead of drawing, and position and
        /// GUI.depth have no effect, whereas Unity draws the texture in that rect.
        /// </summary>
        public static void DrawTexture(Rect position, Texture image) => Engine.Drawn.Add("texture " + image.name + " " + color);
    }

    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f;

        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        /// <summary>Orthographic: the screen's centre is the camera's position, orthographicSize the half height.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // Only the orthographic mapping is done, even when orthographic is false, whereas
            // Unity also handles perspective cameras.
            float aspect = (float)Screen.width / Screen.height;
            var local = new Vector3((position.x / Screen.width * 2f - 1f) * orthographicSize * aspect,
                (position.y / Screen.height * 2f - 1f) * orthographicSize, position.z);
            return transform.position + transform.rotation * local;
        }
    }

    /// <summary>
    /// Plays clips the host describes by name and length; a clip may end with an animation event,
    /// a method called on the object's components.
    /// </summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, (float length, string endEvent)> clips = new Dictionary<string, (float, string)>();
        public string playing { get; private set; }
        float clipTime;

        public void AddClip(string name, float length, string endEvent = null) => clips[name] = (length, endEvent);

        public void Play(string stateName, int layer, float normalizedTime)
        {
            // layer is ignored here, unlike Unity.
            playing = stateName;
            clipTime = clips.TryGetValue(stateName, out var clip) ? clip.length * normalizedTime : 0f;
        }

        internal void Tick(float dt)
        {
            if (playing == null || !clips.TryGetValue(playing, out var clip)) return;
            clipTime += dt;
            if (clipTime < clip.length) return;
            playing = null;
            if (clip.endEvent != null) Engine.SendMessage(gameObject, clip.endEvent);
        }
    }

    public class ParticleSystem : Component
    {
        public float time { get; private set; }

        /// <summary>
        /// Only a time counter is kept: withChildren is ignored and no particles exist, unlike
        /// Unity.
        /// </summary>
        public void Simulate(float t, bool withChildren, bool restart) => time = restart ? t : time + t;
    }

    public class AudioClip : Object
    {
        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }
        public float length => (float)samples / frequency;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            // stream is ignored and no sample data is held; only the sizes are kept.
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
        }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    /// <summary>A playing source's time advances each frame unless AudioListener.pause holds it; it stops at the clip's end unless it loops.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop, ignoreListenerPause;
        public float time;
        public bool isPlaying { get; private set; }
        double scheduledAt = double.NegativeInfinity;

        public void Play()
        {
            if (clip == null) return;
            isPlaying = true;
            scheduledAt = double.NegativeInfinity;
        }

        public void PlayScheduled(double dspTime)
        {
            Play();
            scheduledAt = dspTime;
        }

        public void Stop()
        {
            isPlaying = false;
            time = 0f;
        }

        internal void Tick(float dt)
        {
            if (!isPlaying || AudioSettings.dspTime < scheduledAt || (AudioListener.pause && !ignoreListenerPause)) return;
            time += dt;
            if (time < clip.length) return;
            if (loop) time -= clip.length;
            else Stop();
        }
    }

    public class Rigidbody : Component
    {
        /// <summary>
        /// This is a plain field, so no gravity or collision moves the body, unlike Unity's
        /// physics.
        /// </summary>
        public Vector3 velocity;
    }

    public abstract class Collider : Component
    {
        public bool isTrigger;
        public abstract Bounds bounds { get; }
    }

    /// <summary>Bounds of the transformed box.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        public override Bounds bounds
        {
            get
            {
                var corners = new List<Vector3>();
                for (int i = 0; i < 8; i++)
                    corners.Add(transform.TransformPoint(center + Vector3.Scale(size * 0.5f, new Vector3(i % 2 * 2 - 1, i / 2 % 2 * 2 - 1, i / 4 * 2 - 1))));
                var min = new Vector3(corners.Min(c => c.x), corners.Min(c => c.y), corners.Min(c => c.z));
                var max = new Vector3(corners.Max(c => c.x), corners.Max(c => c.y), corners.Max(c => c.z));
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
                return new Bounds(transform.TransformPoint(center), new Vector3(r, r, r) * 2f);
            }
        }
    }
}
