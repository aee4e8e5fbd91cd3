// Stand-in for the Unity engine: audio, animation, rendering, textures and WWW. The art is missing,
// so these keep their values and do only what the game's scripts rely on.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        AudioClip() { }

        /// <summary>A silent clip of that name; the samples are not kept.</summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;

        /// <summary>True from Play until Stop.</summary>
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }

        public void Stop() { isPlaying = false; }

        public void PlayOneShot(AudioClip clip) { }
    }

    public class RuntimeAnimatorController : Object { }

    public class AnimationClip : Object { }

    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();

        public AnimatorOverrideController(RuntimeAnimatorController controller) { runtimeAnimatorController = controller; }

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public AnimationClip this[string name]
        {
            set { clips[name] = value; }
        }
    }

    /// <summary>
    /// While a state started by Play runs, sends AnimationEnd to the scripts on its own object once
    /// per clip length (1 s of game time), as a looping clip with an end event does.
    /// </summary>
    public class Animator : Behaviour
    {
        const float ClipLength = 1f;

        public RuntimeAnimatorController runtimeAnimatorController;
        float elapsed;

        /// <summary>The state last played on any layer; null before the first Play and after Rebind.</summary>
        public string LastPlayed { get; private set; }

        public void Play(string stateName, int layer = -1, float normalizedTime = 0f)
        {
            LastPlayed = stateName;
            elapsed = 0f;
        }

        public void Rebind()
        {
            LastPlayed = null;
            elapsed = 0f;
        }

        internal void Tick(float deltaTime)
        {
            if (LastPlayed == null) return;
            elapsed += deltaTime;
            if (elapsed < ClipLength) return;
            elapsed -= ClipLength;
            Engine.SendToObject(gameObject, "AnimationEnd");
        }
    }

    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    /// <summary>Linear between keys.</summary>
    public class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        public float Evaluate(float time)
        {
            if (keys == null || keys.Length == 0) return 0f;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
            {
                if (time <= keys[i].time)
                {
                    float t = (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time);
                    return keys[i - 1].value + (keys[i].value - keys[i - 1].value) * t;
                }
            }
            return keys[keys.Length - 1].value;
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    /// <summary>A blank placeholder with a size.</summary>
    public class Sprite : Object
    {
        public Rect rect { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { rect = rect }; }
    }

    public class Texture2D : Object
    {
        byte[] data = new byte[0];

        public Texture2D(int width, int height) { }

        internal static Texture2D FromPng(byte[] bytes) { return new Texture2D(0, 0) { data = bytes }; }

        /// <summary>The bytes the texture was read from.</summary>
        public byte[] EncodeToPNG() { return data; }
    }

    /// <summary>A file:// URL reads the file at once.</summary>
    public class WWW : System.IDisposable
    {
        static readonly byte[] PngSignature = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };

        public WWW(string url)
        {
            string path = url.StartsWith("file://") ? url.Substring("file://".Length) : null;
            if (path != null && File.Exists(path)) bytes = File.ReadAllBytes(path);
            else error = "Couldn't open file " + url;
        }

        public byte[] bytes { get; private set; }
        public bool isDone { get { return true; } }

        /// <summary>Null when the file was read.</summary>
        public string error { get; private set; }

        public void Dispose() { bytes = null; }

        /// <summary>The texture when the data holds a PNG, else null.</summary>
        public Texture2D texture
        {
            get
            {
                if (bytes == null || bytes.Length < PngSignature.Length) return null;
                for (int i = 0; i < PngSignature.Length; i++)
                {
                    if (bytes[i] != PngSignature[i]) return null;
                }
                return Texture2D.FromPng(bytes);
            }
        }
    }

    /// <summary>The upload reaches no server, so the form keeps nothing.</summary>
    public class WWWForm
    {
        public void AddField(string fieldName, string value) { }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null) { }
    }

    public class Collider : Behaviour { }

    public class MeshCollider : Collider { }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    /// <summary>No physics simulation: forces are neither kept nor applied.</summary>
    public class Rigidbody : Component
    {
        public void AddForce(Vector3 force) { }

        public void AddTorque(Vector3 torque) { }
    }

    public class Rigidbody2D : Component
    {
        public bool simulated = true;
    }
}
