// A small working replacement of the iTween tweening package, with the calls the scripts make. A tween is an iTween
// component on its target while it runs: it moves, rotates (Euler degrees) or scales the target linearly to the
// "x", "y", "z" given (local when "islocal" is true) over "time" seconds or at "speed" units a second, then sends
// "oncomplete" to "oncompletetarget" (the target by default) with "oncompleteparams", and removes itself.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    Hashtable args;
    char kind;
    Vector3 from, to;
    float duration, elapsed;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable hash = new Hashtable();
        for (int i = 0; i < args.Length; i += 2)
            hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, 'm'); }

    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, 'r'); }

    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, 's'); }

    static void Launch(GameObject target, Hashtable args, char kind)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.args = args;
        tween.kind = kind;
        tween.from = tween.to = tween.Value;
        if (args.Contains("x")) tween.to.x = Convert.ToSingle(args["x"]);
        if (args.Contains("y")) tween.to.y = Convert.ToSingle(args["y"]);
        if (args.Contains("z")) tween.to.z = Convert.ToSingle(args["z"]);
        tween.duration = args.Contains("time") ? Convert.ToSingle(args["time"]) : (tween.to - tween.from).magnitude / Convert.ToSingle(args["speed"]);
    }

    bool IsLocal { get { return args["islocal"] is true; } }

    Vector3 Value
    {
        get
        {
            if (kind == 'm')
                return IsLocal ? transform.localPosition : transform.position;
            if (kind == 'r')
                return (IsLocal ? transform.localRotation : transform.rotation).eulerAngles;
            return transform.localScale;
        }
        set
        {
            if (kind == 'm' && IsLocal) transform.localPosition = value;
            else if (kind == 'm') transform.position = value;
            else if (kind == 'r' && IsLocal) transform.localRotation = Quaternion.Euler(value);
            else if (kind == 'r') transform.rotation = Quaternion.Euler(value);
            else transform.localScale = value;
        }
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        float part = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1;
        Value = from + (to - from) * part;
        if (part < 1)
            return;
        Destroy(this);
        if (args.Contains("oncomplete"))
            ((GameObject)(args["oncompletetarget"] ?? gameObject)).SendMessage((string)args["oncomplete"], args["oncompleteparams"]);
    }
}
