// Stand-in for the Unity engine: sound, animation, sprites, lines and the camera, holding what the
// scripts set; nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }

    /// <summary>Plays from Play or PlayOneShot, given a clip, until Stop.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool playOnAwake = true;
        public bool loop;

        /// <summary>Sounds playing at once (stand-in only): Play starts the clip, each PlayOneShot adds one more.</summary>
        public int voices { get; private set; }

        public bool isPlaying => voices > 0;

        public void Play()
        {
            if (clip != null) voices = System.Math.Max(voices, 1);
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            if (oneShot != null) voices++;
        }

        public void Stop() => voices = 0;

        internal override void OnActive()
        {
            if (playOnAwake) Play();
        }
    }

    public class Animator : Behaviour
    {
        internal readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        internal string trigger;

        public void SetTrigger(string name) => trigger = name;

        public void SetBool(string name, bool value) => bools[name] = value;
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
    }

    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Material(Shader shader) { name = shader.name; }
    }

    public class LineRenderer : Component
    {
        public Material material;
        public Color startColor, endColor;
        internal Vector3[] points = new Vector3[0];

        public int positionCount
        {
            get => points.Length;
            set => System.Array.Resize(ref points, value);
        }

        public void SetPosition(int index, Vector3 position) => points[index] = position;

        public Vector3 GetPosition(int index) => points[index];
    }

    /// <summary>An orthographic camera over a screen of pixelWidth by pixelHeight.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public int pixelWidth = 1920, pixelHeight = 1080;

        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        float UnitsPerPixel => 2 * orthographicSize / pixelHeight;

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(c.x + (p.x - pixelWidth / 2f) * UnitsPerPixel, c.y + (p.y - pixelHeight / 2f) * UnitsPerPixel, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3((p.x - c.x) / UnitsPerPixel + pixelWidth / 2f, (p.y - c.y) / UnitsPerPixel + pixelHeight / 2f, p.z - c.z);
        }
    }
}
