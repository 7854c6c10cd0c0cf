// Stand-in for the iTween plugin (not its code): real MoveTo and RotateTo tweens over scaled time.
// A new tween of the same kind on an object replaces the running one; when a tween ends, its
// oncomplete message goes to oncompletetarget (else to the tweened object).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInOutQuad, easeOutSine, easeOutExpo }

    bool rotate, local, stopped;
    Vector3 from, to;
    float duration, elapsed;
    EaseType ease;
    string oncomplete;
    GameObject oncompletetarget;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, false, (Vector3)args["position"], args); }

    public static void RotateTo(GameObject target, Vector3 rotation, float time) { Launch(target, true, rotation, Hash("time", time)); }

    static void Launch(GameObject target, bool rotate, Vector3 to, Hashtable args)
    {
        foreach (iTween running in target.GetComponents<iTween>())
        {
            if (running.rotate != rotate) continue;
            running.stopped = true;
            Destroy(running);
        }
        iTween t = target.AddComponent<iTween>();
        t.rotate = rotate;
        t.local = args["islocal"] is bool && (bool)args["islocal"];
        t.duration = Convert.ToSingle(args["time"] ?? 1f);
        // An easetype given as a name string falls back to easeOutExpo here; iTween itself parses
        // the name into the enum.
        t.ease = args["easetype"] is EaseType ? (EaseType)args["easetype"] : EaseType.easeOutExpo;
        t.oncomplete = args["oncomplete"] as string;
        t.oncompletetarget = args["oncompletetarget"] as GameObject ?? target;
        t.from = t.Current();
        t.to = to;
        if (rotate)
        {
            for (int a = 0; a < 3; a++)
            {
                float turn = (to[a] - t.from[a]) % 360f;
                t.to[a] = t.from[a] + (turn > 180f ? turn - 360f : turn < -180f ? turn + 360f : turn);
            }
        }
    }

    Vector3 Current()
    {
        if (rotate) return transform.eulerAngles;
        return local ? transform.localPosition : transform.position;
    }

    float Eased(float p)
    {
        switch (ease)
        {
            case EaseType.easeInOutQuad: return p < 0.5f ? 2f * p * p : 1f - 2f * (1f - p) * (1f - p);
            case EaseType.easeOutSine: return (float)Math.Sin(p * Math.PI / 2);
            case EaseType.easeOutExpo: return p >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * p);
            default: return p;
        }
    }

    void Update()
    {
        if (stopped) return;
        elapsed += Time.deltaTime;
        float p = duration <= 0 ? 1f : Mathf.Clamp01(elapsed / duration);
        Vector3 v = Vector3.LerpUnclamped(from, to, Eased(p));
        if (rotate) transform.eulerAngles = v;
        else if (local) transform.localPosition = v;
        else transform.position = v;
        if (p < 1f) return;
        stopped = true;
        Destroy(this);
        if (oncomplete != null && oncompletetarget != null) oncompletetarget.SendMessage(oncomplete);
    }
}
