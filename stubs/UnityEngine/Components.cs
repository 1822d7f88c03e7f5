// Stand-in for the Unity engine: built-in components and assets (Camera, renderers, particles, audio, textures,
// colliders, TextAsset). They keep their values and draw or play nothing.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        float? aspectOverride;
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 5f;
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public RenderTexture targetTexture { get; set; }
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public Color backgroundColor { get; set; } = Color.black;
        public float aspect
        {
            get => aspectOverride ?? (rect.width * Screen.width) / (rect.height * Screen.height);
            set => aspectOverride = value;
        }
        public int pixelWidth => (int)(rect.width * Screen.width);
        public int pixelHeight => (int)(rect.height * Screen.height);

        public void ResetAspect() => aspectOverride = null;
        public void Render() { }

        // Orthographic: world = camera position + (screen point - viewport centre) * world units per pixel.
        float UnitsPerPixel => orthographicSize * 2f / (rect.height * Screen.height);
        Vector2 Centre => new Vector2((rect.x + rect.width / 2) * Screen.width, (rect.y + rect.height / 2) * Screen.height);

        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            Vector3 p = transform.position;
            float u = UnitsPerPixel;
            return new Vector3(p.x + (s.x - Centre.x) * u, p.y + (s.y - Centre.y) * u, p.z + s.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 p = transform.position;
            float u = UnitsPerPixel;
            return new Vector3(Centre.x + (w.x - p.x) / u, Centre.y + (w.y - p.y) / u, w.z - p.z);
        }

        // The first active camera tagged MainCamera, else the first active camera.
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (var c in Engine.allComponents.ToArray())
                    if (c is Camera cam && !cam.destroyedFlag && cam.enabled && cam.gameObject.activeInHierarchy)
                    {
                        if (cam.gameObject.tag == "MainCamera") return cam;
                        first ??= cam;
                    }
                return first;
            }
        }
        public static Camera current => main;
    }

    public abstract class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public bool isVisible => enabled && gameObject.activeInHierarchy;
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = Color.white;
        public Sprite sprite { get; set; }
        public bool flipX { get; set; }
        public bool flipY { get; set; }
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
        public int fontSize { get; set; }
    }

    // A played system counts as playing for `duration` seconds of game time (or forever when looping).
    public class ParticleSystem : Component
    {
        bool playing;
        double playedAt;
        public float duration { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; }
        public Color startColor { get; set; } = Color.white;
        public float startSize { get; set; } = 1f;
        public float startSpeed { get; set; } = 5f;
        public float startLifetime { get; set; } = 1f;

        public void Play() => Play(true);
        public void Play(bool withChildren)
        {
            playing = true;
            playedAt = Time.timeD;
            if (withChildren) foreach (var ps in GetComponentsInChildren<ParticleSystem>(true)) if (ps != this) ps.Play(false);
        }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren)
        {
            playing = false;
            if (withChildren) foreach (var ps in GetComponentsInChildren<ParticleSystem>(true)) if (ps != this) ps.Stop(false);
        }
        public void Clear() { }
        public void Clear(bool withChildren) { }
        public void Pause() => playing = false;
        public bool isPlaying => playing && (loop || Time.timeD < playedAt + duration);
        public bool isStopped => !isPlaying;
        public bool isPaused => false;
        public int particleCount => isPlaying ? 1 : 0;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name, float length = 0f) { this.name = name; this.length = length; }
        public float length { get; }
        public int frequency => 44100;
        public int channels => 2;
        public int samples => (int)(length * frequency);
    }

    // Plays nothing: tracks a play position in unscaled time against the clip's length.
    public class AudioSource : Behaviour
    {
        bool playing;
        double startedAt;
        float startOffset, stored;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;

        float Elapsed => startOffset + (float)(Time.unscaledD - startedAt) * Math.Abs(pitch);
        float Length => clip != null ? clip.length : 0f;

        public float time
        {
            get
            {
                if (!playing) return stored;
                float t = Elapsed;
                if (loop && Length > 0) t %= Length;
                return Math.Min(t, Length);
            }
            set { stored = value; if (playing) { startOffset = value; startedAt = Time.unscaledD; } }
        }
        public bool isPlaying => playing && clip != null && ((loop && Length > 0) || Elapsed < Length);

        public void Play()
        {
            if (clip == null) return;
            playing = true;
            startOffset = stored;
            startedAt = Time.unscaledD;
        }
        public void Stop() { playing = false; stored = 0; }
        public void Pause() { stored = time; playing = false; }
        public void UnPause() => Play();
        public void PlayOneShot(AudioClip c, float volumeScale = 1f) { }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public enum TextureFormat { Alpha8, RGB24, RGBA32, ARGB32, RGB565, RGBA4444 }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height) { format = textureFormat; }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear) : this(width, height) { format = textureFormat; }
        public TextureFormat format { get; }
        public void Apply() { }
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void SetPixel(int x, int y, Color c) { }
        public Color GetPixel(int x, int y) => Color.clear;
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
        public int depth { get; set; }
        public static RenderTexture active { get; set; }
        public bool Create() => true;
        public bool IsCreated() => true;
        public void Release() { }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset() : this("") { }
        public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(byte[] bytes, string name) { data = bytes; this.name = name; }
        public byte[] bytes => data;
        public string text
        {
            get { using var r = new StreamReader(new MemoryStream(data), Encoding.UTF8, true); return r.ReadToEnd(); }
        }
        public override string ToString() => text;
    }

    // ---------- colliders (axis-aligned; see Engine.RunTriggers) ----------
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float gravityScale { get; set; } = 1f;
        public bool isKinematic { get; set; }
    }

    public abstract class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
        public Vector3 center { get; set; }
    }
}
