// Stand-in for the 2D Toolkit (tk2d) sprite plugin: sprites keep their sprite name, colour and clip
// rectangle (nothing is drawn); the sprite animator plays clips over time, changes its sprite's name
// frame by frame and raises AnimationCompleted when a clip that does not loop has run its length.
//
// Clips come from tk2dSpriteAnimator.clips (the plugin's "Library"), filled by the game's scene code;
// Play() plays the first clip of the list.
// A clip lasts frames / fps seconds. A clip name that is not in the list plays for 0.5 s, once.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>The common part of all tk2d sprites: the sprite's name and colour.</summary>
public class tk2dBaseSprite : MonoBehaviour
{
    public Color color = new Color(1, 1, 1, 1);

    /// <summary>The name of the sprite shown (from its sprite collection).</summary>
    public string spriteName;

    public void SetSprite(string name) { spriteName = name; }
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dTiledSprite : tk2dBaseSprite { }

/// <summary>A sprite showing only a part of itself: ClipRect is in the sprite's 0..1 units.</summary>
public class tk2dClippedSprite : tk2dBaseSprite
{
    public Rect ClipRect = new Rect(0, 0, 1, 1);
}

/// <summary>A named run of sprite frames shown at fps frames per second.</summary>
public class tk2dSpriteAnimationClip
{
    public enum WrapMode { Loop, Once }

    public string name;
    public float fps = 30;
    /// <summary>The sprite name shown in each frame.</summary>
    public string[] frames = new string[0];
    public WrapMode wrapMode = WrapMode.Once;

    public tk2dSpriteAnimationClip() { }

    public tk2dSpriteAnimationClip(string name, float fps, WrapMode wrapMode, params string[] frames)
    {
        this.name = name;
        this.fps = fps;
        this.wrapMode = wrapMode;
        this.frames = frames ?? new string[0];
    }

    /// <summary>Length in seconds (frames / fps).</summary>
    public float Duration { get { return fps > 0 ? frames.Length / fps : 0; } }

    public bool Loops
    {
        get { return wrapMode == WrapMode.Loop; }
    }
}

/// <summary>Plays clips on the tk2d sprite of its GameObject.</summary>
public class tk2dSpriteAnimator : MonoBehaviour
{
    /// <summary>Seconds that a clip name missing from <see cref="clips"/> plays for.</summary>
    public const float UnknownClipSeconds = 0.5f;

    /// <summary>The clips this animator knows (tk2d's clip library), filled by the scene code.</summary>
    public List<tk2dSpriteAnimationClip> clips = new List<tk2dSpriteAnimationClip>();

    /// <summary>Raised when a clip that does not loop has played to its end.</summary>
    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;

    tk2dSpriteAnimationClip current;
    float clipTime;
    bool playing;

    /// <summary>The sprite on this GameObject (a tk2dSprite is added when there is none).</summary>
    public tk2dBaseSprite Sprite
    {
        get
        {
            var s = GetComponent<tk2dBaseSprite>();
            return s != null ? s : gameObject.AddComponent<tk2dSprite>();
        }
    }

    public tk2dSpriteAnimationClip GetClipByName(string name)
    {
        if (clips == null) return null;
        foreach (var c in clips) if (c != null && c.name == name) return c;
        return null;
    }

    public tk2dSpriteAnimationClip DefaultClip => clips != null && clips.Count > 0 ? clips[0] : null;

    /// <summary>Plays the default clip from its start.</summary>
    public void Play() { Play(DefaultClip ?? new tk2dSpriteAnimationClip { name = "" }); }

    /// <summary>Plays the named clip from its start.</summary>
    public void Play(string name) { Play(GetClipByName(name) ?? new tk2dSpriteAnimationClip { name = name }); }

    public void Play(tk2dSpriteAnimationClip clip)
    {
        current = clip;
        clipTime = 0;
        playing = true;
        ShowFrame();
    }

    void Update()
    {
        if (!playing || current == null) return;
        clipTime += Time.deltaTime;
        float length = ClipLength(current);
        if (clipTime >= length && !current.Loops)
        {
            clipTime = length;
            playing = false;
            ShowFrame();
            if (AnimationCompleted != null) AnimationCompleted(this, current);
            return;
        }
        ShowFrame();
    }

    static float ClipLength(tk2dSpriteAnimationClip clip)
    {
        return clip.frames != null && clip.frames.Length > 0 && clip.fps > 0 ? clip.Duration : UnknownClipSeconds;
    }

    void ShowFrame()
    {
        if (current.frames == null || current.frames.Length == 0 || current.fps <= 0) return;
        int n = current.frames.Length;
        int frame = (int)(clipTime * current.fps);
        if (current.Loops) frame %= n;
        frame = Math.Min(Math.Max(frame, 0), n - 1);
        Sprite.SetSprite(current.frames[frame]);
    }
}
