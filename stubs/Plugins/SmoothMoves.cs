// Stand-in for the SmoothMoves bone animation plugin: a BoneAnimation plays named clips over time
// (looping or once), and the user triggers of a clip (a tag at a time) reach the delegates registered
// with RegisterUserTriggerDelegate in time order as the clip's time passes. Bones are the child
// transforms of the BoneAnimation by name (a bone asked for that is not there is added as a blank
// child, a placeholder for the missing rig); bone colours, the mesh colour and texture swaps are
// ignored (nothing is drawn, and the bones do not move). A copy made by Instantiate starts with no clip
// playing and no delegates (as Unity copies only serialized fields).
//
// Clip data: BoneAnimation.clipFile names a plain text file under src/Resources (a Resources path
// without extension, e.g. "Animation/CHARA_BRAVER"), read with Resources.Load as a TextAsset on the
// first use. One item a line; blank lines and lines starting with # are skipped:
//     bones Base body weapon R_Hand           the bone names (fills mBoneSource when it is empty, and
//                                             adds a child GameObject for each bone not found below)
//     slash 1.2 once Power_100@0 HitSize_60@0 damage@0.4 end@1.1
//     walk 0.8 loop
// A clip line is: name, length in seconds, loop|once, then its triggers as tag@seconds (spaces split
// them, so a tag has no spaces; a tag is split from its time at the last @). Triggers with the same
// time keep their order in the line. A clip name that is not known plays for 0.5 s, once, with no triggers.
// Playing a clip replaces the one playing.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace SmoothMoves
{
    public delegate void UserTriggerDelegate(UserTriggerEvent userTriggerEvent);

    /// <summary>What a trigger delegate receives.</summary>
    public class UserTriggerEvent
    {
        public string tag;
        /// <summary>Seconds from the clip's start.</summary>
        public float time;
    }

    /// <summary>One bone of the animation's skeleton.</summary>
    public class AnimationBone
    {
        public string boneName;
        public AnimationBone(string boneName) { this.boneName = boneName; }
    }

    /// <summary>A clip: its length, whether it loops, and its triggers (tag at a time).</summary>
    public class BoneAnimationClip
    {
        public string name;
        public float length;
        public bool loop;
        public List<UserTriggerEvent> triggers = new List<UserTriggerEvent>();

        public BoneAnimationClip(string name, float length, bool loop)
        {
            this.name = name;
            this.length = length;
            this.loop = loop;
        }

        public BoneAnimationClip AddTrigger(string tag, float time)
        {
            var e = new UserTriggerEvent { tag = tag, time = time };
            int i = triggers.Count;
            while (i > 0 && triggers[i - 1].time > time) i--;   // kept in time order
            triggers.Insert(i, e);
            return this;
        }
    }

    public class BoneAnimation : MonoBehaviour
    {
        public const float UnknownClipSeconds = 0.5f;

        /// <summary>Resources path of the clip file (see the top of this file).</summary>
        public string clipFile;
        /// <summary>The bones (their names); the "bones" line of the clip file fills it when empty.</summary>
        public AnimationBone[] mBoneSource = new AnimationBone[0];
        /// <summary>Set by the game after colour changes; kept only.</summary>
        public bool updateColors;

        static readonly Dictionary<string, ClipFile> fileCache = new Dictionary<string, ClipFile>();   // by file text

        /// <summary>The state while running, kept apart so that a copy of the component starts afresh.</summary>
        class State
        {
            public BoneAnimation owner;
            public ClipFile file;
            public readonly List<UserTriggerDelegate> triggerDelegates = new List<UserTriggerDelegate>();
            public BoneAnimationClip current;
            public float clipTime;
            public int nextTrigger;
            public bool playing;
            public int playCount;   // changes with every Play, so a trigger that starts another clip ends this one
        }

        State state;
        State S { get { if (state == null || state.owner != this) state = new State { owner = this }; return state; } }

        public void RegisterUserTriggerDelegate(UserTriggerDelegate triggerDelegate) { S.triggerDelegates.Add(triggerDelegate); }

        /// <summary>Plays the named clip from its start, replacing the clip playing.</summary>
        public void Play(string animationName)
        {
            Load().clips.TryGetValue(animationName ?? "", out BoneAnimationClip clip);
            if (clip == null) clip = new BoneAnimationClip(animationName, UnknownClipSeconds, false);
            State s = S;
            s.current = clip;
            s.clipTime = 0;
            s.nextTrigger = 0;
            s.playing = true;
            s.playCount++;
        }

        /// <summary>The transform named boneName anywhere below this one (added blank when missing).</summary>
        public Transform GetBoneTransform(string boneName)
        {
            Load();
            return FindBelow(transform, boneName) ?? AddBone(boneName);
        }

        public void SetBoneColor(string boneName, Color color, float blendingWeight) { }

        public void SetMeshColor(Color color) { }

        public void SwapBoneTexture(string boneName, string searchAtlasName, string searchTextureName, string replaceAtlasName, string replaceTextureName) { }

        void Start() { Load(); }

        void Update()
        {
            State s = S;
            if (!s.playing || s.current == null) return;
            int play = s.playCount;
            BoneAnimationClip clip = s.current;
            float t = s.clipTime + Time.deltaTime;
            while (true)
            {
                float reach = Math.Min(t, clip.length);
                while (s.nextTrigger < clip.triggers.Count && clip.triggers[s.nextTrigger].time <= reach)
                {
                    UserTriggerEvent e = clip.triggers[s.nextTrigger++];
                    foreach (var d in s.triggerDelegates.ToArray())
                    {
                        d(e);
                        if (s.playCount != play || state != s) return;   // a trigger started another clip
                    }
                }
                if (t < clip.length) { s.clipTime = t; return; }
                if (!clip.loop || clip.length <= 0) { s.clipTime = clip.length; s.playing = false; return; }
                t -= clip.length;
                s.nextTrigger = 0;
            }
        }

        static Transform FindBelow(Transform parent, string name)
        {
            for (int i = 0; i < parent.childCount; i++)
            {
                Transform child = parent.GetChild(i);
                if (child.name == name) return child;
                Transform found = FindBelow(child, name);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>The clip file, read on first use; its bones are then made sure of.</summary>
        ClipFile Load()
        {
            State s = S;
            if (s.file != null) return s.file;
            s.file = string.IsNullOrEmpty(clipFile) ? new ClipFile() : ClipFile.Get(clipFile);
            if (s.file.bones.Count == 0) return s.file;
            if (mBoneSource == null || mBoneSource.Length == 0)
                mBoneSource = s.file.bones.ConvertAll(b => new AnimationBone(b)).ToArray();
            foreach (string bone in s.file.bones) if (FindBelow(transform, bone) == null) AddBone(bone);
            return s.file;
        }

        Transform AddBone(string boneName)
        {
            var bone = new GameObject(boneName).transform;
            bone.SetParent(transform, false);
            return bone;
        }

        /// <summary>A parsed clip file, read once per Resources path.</summary>
        class ClipFile
        {
            static readonly HashSet<string> missing = new HashSet<string>();
            public readonly List<string> bones = new List<string>();
            public readonly Dictionary<string, BoneAnimationClip> clips = new Dictionary<string, BoneAnimationClip>();

            public static ClipFile Get(string path)
            {
                var asset = Resources.Load(path) as TextAsset;
                if (asset == null)
                {
                    if (missing.Add(path)) Debug.LogError("SmoothMoves: no clip file at Resources/" + path);
                    return new ClipFile();
                }
                ClipFile file;
                if (fileCache.TryGetValue(asset.text, out file)) return file;
                file = new ClipFile();
                file.Parse(path, asset.text);
                return fileCache[asset.text] = file;
            }

            void Parse(string path, string text)
            {
                string[] lines = text.Replace("\r", "").Split('\n');
                for (int n = 0; n < lines.Length; n++)
                {
                    string line = lines[n].Trim();
                    if (line.Length == 0 || line.StartsWith("#")) continue;
                    string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                    if (w[0] == "bones") { for (int i = 1; i < w.Length; i++) bones.Add(w[i]); continue; }
                    float length;
                    if (w.Length < 3 || !float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out length)
                        || (w[2] != "loop" && w[2] != "once"))
                    {
                        Debug.LogError("SmoothMoves: " + path + " line " + (n + 1) + ": expected 'name length loop|once tag@time...'");
                        continue;
                    }
                    var clip = new BoneAnimationClip(w[0], length, w[2] == "loop");
                    for (int i = 3; i < w.Length; i++)
                    {
                        int at = w[i].LastIndexOf('@');
                        float time;
                        if (at <= 0 || !float.TryParse(w[i].Substring(at + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out time))
                        {
                            Debug.LogError("SmoothMoves: " + path + " line " + (n + 1) + ": bad trigger " + w[i]);
                            continue;
                        }
                        clip.AddTrigger(w[i].Substring(0, at), Math.Min(time, length));
                    }
                    clips[clip.name] = clip;
                }
            }
        }
    }
}
