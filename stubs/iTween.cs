// Stands in for iTween (the tween library by Bob Berkebile): a small working replacement with the
// calls, keys and ease types the game uses. Each tween is an iTween component on the tweened object
// that advances every frame, sends "onupdate"/"oncomplete" by name and removes itself when done.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// Only three of iTween's many ease types are defined.
    /// </summary>
    public enum EaseType
    {
        linear,
        easeInOutExpo,
        easeOutCirc
    }

    private enum Kind { Value, Move, Scale, Color }

    private Kind kind;
    private Dictionary<string, object> args;
    private float time;
    private EaseType? easeType;
    private bool ignoreTimeScale;
    private string loopType;
    private bool started;
    private bool forward = true;
    private float elapsed;

    private object from, to;     // ValueTo: float, Vector2 or Vector3
    private Vector3 fromV, toV;  // MoveTo, ScaleTo
    private Color fromC, toC;    // ColorTo

    /// <summary>Builds a Hashtable from key, value pairs.</summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(args.Length / 2);
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    /// <summary>"from" to "to" (float or Vector2), passed each frame to "onupdate".</summary>
    public static void ValueTo(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.Value);
    }

    /// <summary>World position to "position", or only y to "y".</summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.Move);
    }

    /// <summary>Local scale to "scale".</summary>
    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.Scale);
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        ScaleTo(target, Hash("scale", scale, "time", time));
    }

    /// <summary>The color of the object's SpriteRenderer, Image or Light.</summary>
    public static void ColorTo(GameObject target, Color color, float time)
    {
        Launch(target, Hash("color", color, "time", time), Kind.Color);
    }

    private static void Launch(GameObject target, Hashtable hash, Kind kind)
    {
        if (!target)
        {
            Debug.LogWarning("iTween: no target");
            return;
        }
        Dictionary<string, object> args = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        foreach (DictionaryEntry entry in hash)
        {
            args[entry.Key.ToString()] = entry.Value;
        }
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        // Only the keys read here and in Begin, Apply and Finish are used, so iTween's "delay" and
        // "speed", for instance, have no effect.
        tween.time = Number(args, "time", 1f);
        tween.ignoreTimeScale = Get(args, "ignoretimescale") is bool b && b;
        tween.loopType = Get(args, "looptype") as string;
        if (Get(args, "easetype") is EaseType ease)
        {
            tween.easeType = ease;
        }
    }

    void Update()
    {
        if (args == null)
        {
            return;
        }
        float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (!started)
        {
            Begin();
            started = true;
        }
        else
        {
            elapsed += dt;
        }

        float t = time <= 0f ? 1f : Mathf.Clamp01(elapsed / time);
        Apply(forward ? t : 1f - t);
        if (!Alive())
        {
            return;
        }
        if (t < 1f)
        {
            return;
        }

        if (Is(loopType, "loop"))
        {
            elapsed = 0f;
        }
        else if (Is(loopType, "pingpong"))
        {
            elapsed = 0f;
            forward = !forward;
        }
        else
        {
            Finish();
        }
    }

    /// <summary>Takes the start values when the tween starts.</summary>
    private void Begin()
    {
        switch (kind)
        {
            case Kind.Value:
                from = Get(args, "from");
                to = Get(args, "to");
                if (IsNumber(from) || IsNumber(to))
                {
                    from = ToFloat(from);
                    to = ToFloat(to);
                }
                break;
            case Kind.Move:
                fromV = transform.position;
                // Only "position" and "y" are read; iTween's MoveTo also takes "x", "z", "islocal"
                // and paths.
                toV = Get(args, "position") is object p ? ToVector3(p) : fromV;
                if (Get(args, "y") != null) { toV.y = Number(args, "y", fromV.y); }
                break;
            case Kind.Scale:
                fromV = transform.localScale;
                toV = Get(args, "scale") is object s ? ToVector3(s) : fromV;
                break;
            case Kind.Color:
                fromC = GetColor();
                toC = (Color)Get(args, "color");
                break;
        }
    }

    /// <summary>Applies the value at progress p (0..1); p == 1 gives the exact end value.</summary>
    private void Apply(float p)
    {
        float k = p >= 1f ? 1f : p <= 0f ? 0f : Ease(p);
        switch (kind)
        {
            case Kind.Value:
                // "onupdatetarget" is not read, so values always go to the tweened object; iTween
                // sends them to that key's object when it is given.
                Send(gameObject, Get(args, "onupdate") as string, Lerp(from, to, k));
                break;
            case Kind.Move:
                transform.position = LerpV(fromV, toV, k);
                break;
            case Kind.Scale:
                transform.localScale = LerpV(fromV, toV, k);
                break;
            case Kind.Color:
                SetColor(new Color(
                    fromC.r + (toC.r - fromC.r) * k,
                    fromC.g + (toC.g - fromC.g) * k,
                    fromC.b + (toC.b - fromC.b) * k,
                    fromC.a + (toC.a - fromC.a) * k));
                break;
        }
    }

    private void Finish()
    {
        string oncomplete = Get(args, "oncomplete") as string;
        GameObject target = Get(args, "oncompletetarget") as GameObject;
        if (target == null)
        {
            target = gameObject;
        }
        args = null;
        Destroy(this);
        // No "oncompleteparams" is passed along; iTween sends that value with the message when it
        // is given.
        Send(target, oncomplete, null);
    }

    /// <summary>False once the tweened object (or this tween) was destroyed; the tween then just ends.</summary>
    private bool Alive()
    {
        if (this == null || gameObject == null)
        {
            args = null;
            return false;
        }
        return args != null;
    }

    private static void Send(GameObject target, string method, object value)
    {
        if (string.IsNullOrEmpty(method) || !target)
        {
            return;
        }
        if (value == null)
        {
            target.SendMessage(method, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            target.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Only a SpriteRenderer, Image or Light is read; iTween's ColorTo also uses a Renderer's
    /// material color.
    /// </summary>
    private Color GetColor()
    {
        SpriteRenderer sprite = GetComponent<SpriteRenderer>();
        if (sprite != null) { return sprite.color; }
        Image image = GetComponent<Image>();
        if (image != null) { return image.color; }
        Light light = GetComponent<Light>();
        if (light != null) { return light.color; }
        return (Color)Get(args, "color");
    }

    private void SetColor(Color c)
    {
        SpriteRenderer sprite = GetComponent<SpriteRenderer>();
        if (sprite != null) { sprite.color = c; }
        Image image = GetComponent<Image>();
        if (image != null) { image.color = c; }
        Light light = GetComponent<Light>();
        if (light != null) { light.color = c; }
    }

    /// <summary>Eased fraction; with no "easetype" iTween's default, easeOutExpo.</summary>
    private float Ease(float p)
    {
        switch (easeType)
        {
            case EaseType.linear:
                return p;
            case EaseType.easeInOutExpo:
                p *= 2f;
                if (p < 1f) { return 0.5f * Mathf.Pow(2f, 10f * (p - 1f)); }
                return 0.5f * (2f - Mathf.Pow(2f, -10f * (p - 1f)));
            case EaseType.easeOutCirc:
                p -= 1f;
                return Mathf.Sqrt(1f - p * p);
            default:
                return 1f - Mathf.Pow(2f, -10f * p);
        }
    }

    private static object Lerp(object a, object b, float k)
    {
        if (a is float fa && b is float fb) { return fa + (fb - fa) * k; }
        if (a is Vector2 va && b is Vector2 vb) { return new Vector2(va.x + (vb.x - va.x) * k, va.y + (vb.y - va.y) * k); }
        return LerpV(ToVector3(a), ToVector3(b), k);
    }

    private static Vector3 LerpV(Vector3 a, Vector3 b, float k)
    {
        return new Vector3(a.x + (b.x - a.x) * k, a.y + (b.y - a.y) * k, a.z + (b.z - a.z) * k);
    }

    private static object Get(Dictionary<string, object> args, string key)
    {
        return args.TryGetValue(key, out object value) ? value : null;
    }

    private static float Number(Dictionary<string, object> args, string key, float fallback)
    {
        object value = Get(args, key);
        return IsNumber(value) ? ToFloat(value) : fallback;
    }

    private static bool IsNumber(object value)
    {
        return value is float || value is int || value is double || value is long;
    }

    private static float ToFloat(object value)
    {
        return IsNumber(value) ? Convert.ToSingle(value) : 0f;
    }

    private static Vector3 ToVector3(object value)
    {
        if (value is Vector3 v3) { return v3; }
        if (value is Vector2 v2) { return new Vector3(v2.x, v2.y, 0f); }
        return Vector3.zero;
    }

    private static bool Is(string value, string name)
    {
        return string.Equals(value, name, StringComparison.OrdinalIgnoreCase);
    }
}
