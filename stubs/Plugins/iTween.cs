// Stand-in for the iTween tweening plugin and its companion iTweenPath (the visual path editor):
// each tween is an iTween component added to the tweened GameObject. It waits "delay", then moves
// its target over "time" seconds (or at "speed" units per second) by Time.deltaTime (unscaled with
// "ignoretimescale"), with the "easetype" curve, calls "onstart"/"onupdate"/"oncomplete" through
// SendMessage on the "...target" GameObject (default: the tweened one) with "...params" (ValueTo's
// onupdate gets the current value), and removes itself when done. Argument keys are matched without
// regard to case ("easeType" = "easetype"). Linear easing is exact; the other curves are the usual
// ones; every tween ends exactly on its end value.
//
// Paths by name: iTweenPath.GetPath(name) returns a copy of the nodes registered under that name,
// either in code with iTweenPath.Register("BoundMove", nodes) or by an iTweenPath component whose
// pathName and nodes the scene code sets (it enlists itself on Awake; its name and nodes are read
// when GetPath asks, so they may be set after AddComponent).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear, easeOutExpo,
        easeOutBack, easeInOutBack, easeOutBounce, easeOutElastic,
    }

    enum Kind { Move, MoveAdd, Scale, Rotate, Shake, Value }

    Kind kind;
    Hashtable args;
    bool local, started, finished, ignoreTimeScale;
    float time = 1, delayLeft, elapsed, lastEased;
    EaseType ease = EaseType.easeOutExpo;   // iTween's default curve
    Vector3 from, to, shakeOffset;
    Vector3[] path;
    bool valueIsFloat;

    // ---- the static API ---------------------------------------------------------------------

    /// <summary>Builds the argument table from name, value, name, value, ...</summary>
    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        if (args.Length % 2 != 0) Debug.LogError("iTween.Hash: an odd number of arguments");
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i].ToString()] = args[i + 1];
        return table;
    }

    /// <summary>Moves to "position" or "x"/"y"/"z", or along "path" (Vector3[] or Transform[]).</summary>
    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move); }
    public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
    /// <summary>Moves by "amount" or "x"/"y"/"z" (added to whatever else moves the object).</summary>
    public static void MoveAdd(GameObject target, Hashtable args) { Launch(target, args, Kind.MoveAdd); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale); }
    /// <summary>Turns to "rotation" or "x"/"y"/"z" (Euler degrees; 1440 turns four times).</summary>
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate); }
    /// <summary>Shakes by up to "amount" or "x"/"y"/"z", less and less, and ends where it started.</summary>
    public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, Kind.Shake); }
    /// <summary>Tweens "from" to "to" (float or Vector3), handing the value to "onupdate".</summary>
    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Value); }

    /// <summary>Called every frame: moves a step toward "position" or "x"/"y"/"z" (smooth follow;
    /// about 86 % of the way after "time" seconds).</summary>
    public static void MoveUpdate(GameObject target, Hashtable args)
    {
        if (target == null) return;
        args = Clean(args);
        bool isLocal = GetBool(args, "islocal");
        Vector3 current = isLocal ? target.transform.localPosition : target.transform.position;
        Vector3 goal = TargetVector(args, current, "position");
        float t = args.Contains("time") ? ToFloat(args["time"]) : 1f;
        float dt = GetBool(args, "ignoretimescale") ? Time.unscaledDeltaTime : Time.deltaTime;
        float step = t <= 0 ? 1 : 1 - (float)Math.Exp(-2 * dt / t);
        Vector3 next = Lerp(current, goal, step);
        if (isLocal) target.transform.localPosition = next; else target.transform.position = next;
    }

    /// <summary>Stops and removes every tween on the GameObject.</summary>
    public static void Stop(GameObject target)
    {
        if (target == null) return;
        foreach (var tween in target.GetComponents<iTween>()) tween.Remove();
    }

    /// <summary>Prepares iTween on the GameObject (nothing to prepare here).</summary>
    public static void Init(GameObject target) { }

    static void Launch(GameObject target, Hashtable args, Kind kind)
    {
        if (target == null) return;
        var tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = Clean(args);
        tween.Setup();
    }

    // ---- one running tween ------------------------------------------------------------------

    void Setup()
    {
        local = GetBool(args, "islocal");
        ignoreTimeScale = GetBool(args, "ignoretimescale");
        if (args.Contains("time")) time = ToFloat(args["time"]);
        if (args.Contains("delay")) delayLeft = ToFloat(args["delay"]);
        object e = args["easetype"];
        if (e is EaseType et) ease = et;
        else if (e is string s && Enum.TryParse(s, true, out EaseType parsed)) ease = parsed;
    }

    void Update()
    {
        if (finished || args == null) return;
        float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (!started)
        {
            delayLeft -= dt;
            if (delayLeft > 0) return;
            dt = -delayLeft;
            Begin();
            if (finished) return;
        }
        elapsed += dt;
        float t = time <= 0 ? 1 : Math.Min(1, elapsed / time);
        Apply(t);
        if (finished) return;   // a callback may stop the tween
        Callback("onupdate");
        if (t >= 1 && !finished)
        {
            Remove();
            Callback("oncomplete");
        }
    }

    void Begin()
    {
        started = true;
        // A new move, scale or rotate tween takes over from one of the same kind running on the
        // object (MoveAdd, shakes and values add up instead).
        if (kind == Kind.Move || kind == Kind.Scale || kind == Kind.Rotate)
            foreach (var other in GetComponents<iTween>())
                if (other != this && other.started && !other.finished && other.kind == kind) other.Remove();

        Transform tr = transform;
        switch (kind)
        {
            case Kind.Move:
                from = local ? tr.localPosition : tr.position;
                if (args["path"] is IList nodes && nodes.Count > 0)
                {
                    var list = new List<Vector3>();
                    bool moveToPath = !args.Contains("movetopath") || GetBool(args, "movetopath");
                    if (moveToPath && Distance(from, NodePosition(nodes[0])) > 1e-4f) list.Add(from);
                    foreach (object n in nodes) list.Add(NodePosition(n));
                    path = list.ToArray();
                    to = path[path.Length - 1];
                }
                else to = TargetVector(args, from, "position");
                if (args.Contains("speed")) TimeFromSpeed(path != null ? PathLength(path) : Distance(from, to));
                break;
            case Kind.MoveAdd:
                to = TargetVector(args, Vector3.zero, "amount");
                if (args.Contains("speed")) TimeFromSpeed(Distance(Vector3.zero, to));
                break;
            case Kind.Scale:
                from = tr.localScale;
                to = TargetVector(args, from, "scale");
                break;
            case Kind.Rotate:
                Vector3 e = local ? tr.localEulerAngles : tr.eulerAngles;
                from = new Vector3(Signed(e.x), Signed(e.y), Signed(e.z));
                to = TargetVector(args, from, "rotation");
                break;
            case Kind.Shake:
                to = TargetVector(args, Vector3.zero, "amount");
                break;
            case Kind.Value:
                valueIsFloat = !(args["from"] is Vector3);
                from = ToVector(args["from"]);
                to = ToVector(args["to"]);
                break;
        }
        Callback("onstart");
    }

    void Apply(float t)
    {
        float k = t >= 1 ? 1 : Ease(ease, t);
        Transform tr = transform;
        switch (kind)
        {
            case Kind.Move:
                Vector3 p = t >= 1 ? to : path != null ? PathPoint(path, k) : Lerp(from, to, k);
                if (local) tr.localPosition = p; else tr.position = p;
                break;
            case Kind.MoveAdd:
                Vector3 step = Scale(to, k - lastEased);
                lastEased = k;
                if (local) tr.localPosition = Add(tr.localPosition, step); else tr.position = Add(tr.position, step);
                break;
            case Kind.Scale:
                tr.localScale = Lerp(from, to, k);
                break;
            case Kind.Rotate:
                Vector3 r = Lerp(from, to, k);
                if (local) tr.localEulerAngles = r; else tr.eulerAngles = r;
                break;
            case Kind.Shake:
                float left = 1 - t;   // the shake dies down, and is gone at the end
                Vector3 offset = new Vector3(Rand(to.x) * left, Rand(to.y) * left, Rand(to.z) * left);
                Vector3 delta = Add(offset, Scale(shakeOffset, -1));
                shakeOffset = offset;
                if (local) tr.localPosition = Add(tr.localPosition, delta); else tr.position = Add(tr.position, delta);
                break;
        }
    }

    /// <summary>The current value of a ValueTo tween.</summary>
    object CurrentValue()
    {
        float t = time <= 0 ? 1 : Math.Min(1, elapsed / time);
        Vector3 v = t >= 1 ? to : Lerp(from, to, Ease(ease, t));
        return valueIsFloat ? (object)v.x : v;
    }

    void Callback(string key)
    {
        object callback = args[key];
        if (callback == null) return;
        GameObject receiver = args[key + "target"] as GameObject ?? gameObject;
        object param = kind == Kind.Value && key == "onupdate" ? CurrentValue() : args[key + "params"];
        if (callback is string method)
        {
            if (receiver == null) return;
            if (param == null) receiver.SendMessage(method, SendMessageOptions.DontRequireReceiver);
            else receiver.SendMessage(method, param, SendMessageOptions.DontRequireReceiver);
        }
        else if (callback is Delegate d)
        {
            d.DynamicInvoke(d.Method.GetParameters().Length == 0 ? new object[0] : new[] { param });
        }
    }

    void Remove()
    {
        if (finished) return;
        finished = true;
        if (kind == Kind.Shake && started)
        {
            Vector3 back = Scale(shakeOffset, -1);
            shakeOffset = Vector3.zero;
            if (local) transform.localPosition = Add(transform.localPosition, back); else transform.position = Add(transform.position, back);
        }
        Destroy(this);
    }

    void TimeFromSpeed(float distance)
    {
        float speed = ToFloat(args["speed"]);
        if (speed > 0) time = distance / speed;
    }

    // ---- helpers ------------------------------------------------------------------------------

    static Hashtable Clean(Hashtable args)
    {
        var table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        if (args != null) foreach (DictionaryEntry e in args) table[e.Key.ToString()] = e.Value;
        return table;
    }

    /// <summary>The whole vector under vectorKey, else start with "x"/"y"/"z" replaced where given.</summary>
    static Vector3 TargetVector(Hashtable args, Vector3 start, string vectorKey)
    {
        object v = args[vectorKey];
        if (v is Transform t) return t.position;
        if (v is Vector3 v3) return v3;
        if (v is Vector2 v2) return new Vector3(v2.x, v2.y, start.z);
        return new Vector3(args.Contains("x") ? ToFloat(args["x"]) : start.x,
                           args.Contains("y") ? ToFloat(args["y"]) : start.y,
                           args.Contains("z") ? ToFloat(args["z"]) : start.z);
    }

    static Vector3 NodePosition(object node)
    {
        if (node is Transform t) return t.position;
        return node is Vector3 v ? v : Vector3.zero;
    }

    static bool GetBool(Hashtable args, string key) { return args[key] is bool b && b; }

    static float ToFloat(object o) { return o == null ? 0 : Convert.ToSingle(o, System.Globalization.CultureInfo.InvariantCulture); }

    static Vector3 ToVector(object o)
    {
        if (o is Vector3 v) return v;
        if (o is Vector2 v2) return new Vector3(v2.x, v2.y, 0);
        return new Vector3(ToFloat(o), 0, 0);
    }

    static float Signed(float angle)
    {
        angle %= 360;
        if (angle > 180) angle -= 360;
        if (angle <= -180) angle += 360;
        return angle;
    }

    static float Rand(float amount) { return amount == 0 ? 0 : UnityEngine.Random.Range(-amount, amount); }

    static Vector3 Add(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
    static Vector3 Scale(Vector3 a, float s) { return new Vector3(a.x * s, a.y * s, a.z * s); }
    static Vector3 Lerp(Vector3 a, Vector3 b, float k) { return new Vector3(a.x + (b.x - a.x) * k, a.y + (b.y - a.y) * k, a.z + (b.z - a.z) * k); }

    static float Distance(Vector3 a, Vector3 b)
    {
        float x = a.x - b.x, y = a.y - b.y, z = a.z - b.z;
        return (float)Math.Sqrt(x * x + y * y + z * z);
    }

    static float PathLength(Vector3[] nodes)
    {
        float d = 0;
        for (int i = 1; i < nodes.Length; i++) d += Distance(nodes[i - 1], nodes[i]);
        return d;
    }

    /// <summary>A point on the smooth curve (Catmull-Rom) through all nodes; k = 0..1 over the path.</summary>
    static Vector3 PathPoint(Vector3[] n, float k)
    {
        if (n.Length == 1) return n[0];
        int segments = n.Length - 1;
        float u = Math.Max(0, k) * segments;   // back/elastic eases may step outside 0..1
        int i = Math.Min((int)u, segments - 1);
        float s = u - i;
        Vector3 a = n[Math.Max(i - 1, 0)], b = n[i], c = n[i + 1], d = n[Math.Min(i + 2, segments)];
        return new Vector3(CatmullRom(a.x, b.x, c.x, d.x, s), CatmullRom(a.y, b.y, c.y, d.y, s), CatmullRom(a.z, b.z, c.z, d.z, s));
    }

    static float CatmullRom(float a, float b, float c, float d, float s)
    {
        return 0.5f * (2 * b + (c - a) * s + (2 * a - 5 * b + 4 * c - d) * s * s + (3 * b - a - 3 * c + d) * s * s * s);
    }

    static float Ease(EaseType type, float t)
    {
        const float back = 1.70158f;
        switch (type)
        {
            case EaseType.easeOutExpo: return 1 - (float)Math.Pow(2, -10 * t);
            case EaseType.easeOutBack: { float u = t - 1; return u * u * ((back + 1) * u + back) + 1; }
            case EaseType.easeInOutBack:
            {
                const float s = back * 1.525f;
                float u = t * 2;
                if (u < 1) return 0.5f * u * u * ((s + 1) * u - s);
                u -= 2;
                return 0.5f * (u * u * ((s + 1) * u + s) + 2);
            }
            case EaseType.easeOutBounce:
                if (t < 1 / 2.75f) return 7.5625f * t * t;
                if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
                if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
                t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
            case EaseType.easeOutElastic:
                if (t <= 0) return 0;
                return (float)(Math.Pow(2, -10 * t) * Math.Sin((t - 0.075) * 2 * Math.PI / 0.3)) + 1;
            default: return t;
        }
    }
}

/// <summary>Named paths (lists of points) for iTween's "path" argument.</summary>
public class iTweenPath : MonoBehaviour
{
    static readonly Dictionary<string, Vector3[]> registered = new Dictionary<string, Vector3[]>(StringComparer.OrdinalIgnoreCase);
    static readonly List<iTweenPath> components = new List<iTweenPath>();

    public string pathName = "";
    public List<Vector3> nodes = new List<Vector3>();

    /// <summary>Registers (or replaces) a path under the name.</summary>
    public static void Register(string name, Vector3[] points) { registered[name] = (Vector3[])points.Clone(); }

    /// <summary>A copy of the named path's points (the caller may change it), or null when unknown.</summary>
    public static Vector3[] GetPath(string requestedName)
    {
        for (int i = components.Count - 1; i >= 0; i--)
        {
            var c = components[i];
            if (c == null) { components.RemoveAt(i); continue; }
            if (c.nodes != null && string.Equals(c.pathName, requestedName, StringComparison.OrdinalIgnoreCase))
                return c.nodes.ToArray();
        }
        Vector3[] points;
        if (registered.TryGetValue(requestedName, out points)) return (Vector3[])points.Clone();
        Debug.LogError("iTweenPath: no path named " + requestedName);
        return null;
    }

    void Awake() { Enlist(); }
    void OnEnable() { Enlist(); }
    void Start() { Enlist(); }
    void OnDestroy() { components.Remove(this); }

    void Enlist() { if (!components.Contains(this)) components.Add(this); }
}
