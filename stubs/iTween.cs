// Stand-in for the iTween tweening library: only what the game's scripts call, written from their calls.
// A tween is an iTween component on the tweened object, advanced in Update by Time.deltaTime. Its own
// methods are named Tween* so messages sent to the object (Finish, Clean...) never reach them.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum LoopType { none, loop, pingPong }
    public enum EaseType { linear, easeInQuad, easeOutQuad, easeInOutQuad, easeOutExpo }

    enum Kind { Move, Color, Shake }

    // Running tweens, so a new tween can replace the one of its kind on the same object.
    static readonly List<iTween> live = new List<iTween>();
    static readonly System.Random rng = new System.Random();

    Kind kind;
    Hashtable args;
    float duration, wait, elapsed, lookAhead;
    bool begun, dead, reverse, orient;
    LoopType loopType;
    EaseType ease;
    Vector3[] nodes;
    float[] cum;
    Material material;
    Color fromColor, toColor;
    Vector3 origin, shake;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move); }
    public static void ColorTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Color); }
    public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, Kind.Shake); }
    /// <summary>
    /// Draws nothing here; iTween's DrawPath draws the path with gizmos.
    /// </summary>
    public static void DrawPath(Transform[] path, Color color) { }

    static void Launch(GameObject target, Hashtable raw, Kind kind)
    {
        Hashtable a = new Hashtable();
        foreach (DictionaryEntry e in raw) a[e.Key.ToString().ToLowerInvariant()] = e.Value;
        for (int i = live.Count - 1; i >= 0; i--)
        {
            iTween t = live[i];
            if (t == null) live.RemoveAt(i);
            else if (t.kind == kind && t.gameObject == target) t.TweenKill();
        }
        iTween tw = (iTween)target.AddComponent(typeof(iTween));
        tw.kind = kind;
        tw.args = a;
        // A speed argument is ignored; iTween would derive the time from it.
        tw.duration = tw.F("time", 1f);
        tw.wait = tw.F("delay", 0f);
        tw.loopType = a.Contains("looptype") ? Parse<LoopType>(a["looptype"]) : LoopType.none;
        tw.ease = a.Contains("easetype") ? Parse<EaseType>(a["easetype"]) : EaseType.easeOutExpo;
        live.Add(tw);
    }

    static T Parse<T>(object v) where T : struct
    {
        return v is T ? (T)v : (T)Enum.Parse(typeof(T), v.ToString(), true);
    }

    float F(string key, float def) { return args.Contains(key) ? Convert.ToSingle(args[key]) : def; }
    bool B(string key, bool def) { return args.Contains(key) ? Convert.ToBoolean(args[key]) : def; }

    static Vector3 PointOf(object o)
    {
        if (o is Transform) return ((Transform)o).position;
        if (o is GameObject) return ((GameObject)o).transform.position;
        return (Vector3)o;
    }

    // Stops this tween now; a shake puts its object back first.
    void TweenKill()
    {
        if (kind == Kind.Shake && begun) transform.position = origin;
        dead = true;
        live.Remove(this);
        Destroy(this);
    }

    public void OnDestroy() { live.Remove(this); }

    public void Update()
    {
        if (dead) return;
        float dt = Time.deltaTime;
        if (!begun)
        {
            wait -= dt;
            if (wait > 0) return;
            TweenBegin();
            if (dead) return;
            elapsed = -wait;
        }
        else elapsed += dt;

        float f = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1f;
        // No onupdate callback is sent here; iTween calls it every frame.
        TweenApply(f);
        if (f < 1f) return;
        // Only move tweens loop here; iTween applies looptype to color and shake tweens too.
        if (loopType == LoopType.none || kind != Kind.Move) { TweenEnd(); return; }
        elapsed = duration > 0 ? elapsed - duration : 0f;
        if (loopType == LoopType.pingPong) reverse = !reverse;
        TweenApply(duration > 0 ? Mathf.Clamp01(elapsed / duration) : 0f);
    }

    void TweenBegin()
    {
        begun = true;
        if (kind == Kind.Move)
        {
            List<Vector3> list = new List<Vector3>();
            object path = args["path"];
            if (path == null && args.Contains("position"))
                list.Add(PointOf(args["position"]));
            else if (path is Transform[])
                foreach (Transform t in (Transform[])path) list.Add(t.position);
            else if (path is Vector3[])
                list.AddRange((Vector3[])path);
            if (list.Count == 0 || B("movetopath", true)) list.Insert(0, transform.position);
            nodes = list.ToArray();
            cum = new float[nodes.Length];
            for (int i = 1; i < nodes.Length; i++) cum[i] = cum[i - 1] + Vector3.Distance(nodes[i - 1], nodes[i]);
            orient = B("orienttopath", false);
            lookAhead = F("lookahead", 0.05f);
        }
        else if (kind == Kind.Color)
        {
            // Only this object's renderer material is tinted; iTween's ColorTo also colors lights
            // and GUI elements and, by default, children.
            Renderer r = renderer;
            material = r != null ? r.material : null;
            if (material != null) fromColor = material.color;
            toColor = args.Contains("color") ? (Color)args["color"] : fromColor;
        }
        else
        {
            origin = transform.position;
            shake = args.Contains("amount") ? (Vector3)args["amount"] : new Vector3(F("x", 0f), F("y", 0f), F("z", 0f));
        }
        TweenSend("onstart");
    }

    void TweenApply(float f)
    {
        float e = TweenEase(f);
        if (kind == Kind.Move)
        {
            float p = reverse ? 1f - e : e;
            Vector3 pos = TweenPoint(p);
            transform.position = pos;
            if (args.Contains("looktarget")) TweenFace(PointOf(args["looktarget"]) - pos);
            else if (orient) TweenFace(TweenPoint(Mathf.Clamp01(p + (reverse ? -lookAhead : lookAhead))) - pos);
        }
        else if (kind == Kind.Color)
        {
            if (material != null) material.color = Color.Lerp(fromColor, toColor, e);
        }
        else if (f < 1f)
        {
            float k = 1f - f;
            transform.position = origin + new Vector3(Jitter(shake.x * k), Jitter(shake.y * k), Jitter(shake.z * k));
        }
        else transform.position = origin;
    }

    static float Jitter(float amount) { return (float)(rng.NextDouble() * 2.0 - 1.0) * amount; }

    void TweenFace(Vector3 dir)
    {
        if (dir.magnitude > 1e-5f) transform.rotation = Quaternion.LookRotation(dir);
    }

    float TweenEase(float t)
    {
        switch (ease)
        {
            case EaseType.easeInQuad: return t * t;
            case EaseType.easeOutQuad: return t * (2f - t);
            case EaseType.easeInOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
            case EaseType.easeOutExpo: return t >= 1f ? 1f : 1f - (float)Math.Pow(2.0, -10.0 * t);
            default: return t;
        }
    }

    // Catmull-Rom through the nodes; p (0..1) is spread over the segments by their straight length.
    Vector3 TweenPoint(float p)
    {
        int n = nodes.Length;
        if (n == 1 || p <= 0f) return nodes[0];
        if (p >= 1f) return nodes[n - 1];
        float total = cum[n - 1];
        if (total <= 0f) return nodes[n - 1];
        float d = p * total;
        int i = 0;
        while (i < n - 2 && d > cum[i + 1]) i++;
        float seg = cum[i + 1] - cum[i];
        float u = seg > 0f ? Mathf.Clamp01((d - cum[i]) / seg) : 1f;
        Vector3 p0 = nodes[Math.Max(i - 1, 0)], p1 = nodes[i], p2 = nodes[i + 1], p3 = nodes[Math.Min(i + 2, n - 1)];
        return 0.5f * (2f * p1 + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (u * u)
                       + (3f * p1 - p0 - 3f * p2 + p3) * (u * u * u));
    }

    // Ends the tween (removed before the callback, so the callback may start a new one here).
    void TweenEnd()
    {
        dead = true;
        live.Remove(this);
        Destroy(this);
        TweenSend("oncomplete");
    }

    void TweenSend(string key)
    {
        string method = args[key] as string;
        if (string.IsNullOrEmpty(method)) return;
        // The target defaults to the tweened object; a target destroyed meanwhile gets nothing.
        GameObject to = args.Contains(key + "target") ? args[key + "target"] as GameObject : gameObject;
        if (to == null) return;
        object param = args[key + "params"];
        if (param == null) to.SendMessage(method);
        else to.SendMessage(method, param);
    }
}
