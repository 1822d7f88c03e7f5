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
        public float orthographicSize { get; set; } = 5f;
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public RenderTexture targetTexture { get; set; }
        public float aspect
        {
            get => aspectOverride ?? (rect.width * Screen.width) / (rect.height * Screen.height);
            set => aspectOverride = value;
        }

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
    }

    public class SpriteRenderer : Component
    {
        public Color color { get; set; } = Color.white;
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
    }

    // A played system counts as playing for `duration` seconds of game time (or forever when looping).
    public class ParticleSystem : Component
    {
        bool playing;
        double playedAt;
        public float duration { get; set; } = 1f;
        public bool loop { get; set; }
        public Color startColor { get; set; } = Color.white;
        public float startSize { get; set; } = 1f;
        public float startSpeed { get; set; } = 5f;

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
        public bool isPlaying => playing && (loop || Time.timeD < playedAt + duration);
        public bool isStopped => !isPlaying;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name, float length = 0f) { this.name = name; this.length = length; }
        public float length { get; }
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
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public enum TextureFormat { ARGB32 }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear) : this(width, height) { }
        public void Apply() { }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
        public void Release() { }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;
        internal TextAsset(byte[] bytes, string name) { data = bytes; this.name = name; }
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
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
    }

    public class BoxCollider : Component { }
}
