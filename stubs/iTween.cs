// Stand-in for iTween: a component on the target that moves or scales it over its time in the
// player loop, with linear easing. A new tween of the same kind replaces the running one.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    private bool scales;
    private string tweenName;
    private Vector3 from;
    private Vector3 to;
    private float time;
    private float delay;
    private float elapsed;
    private bool ignoreTimeScale;
    private bool running;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        // An odd trailing argument is dropped here; iTween instead logs an error and returns null.
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time) { Launch(target, false, position, time, 0, false, null); }

    public static void MoveFrom(GameObject target, Vector3 position, float time)
    {
        Vector3 destination = target.transform.position;
        target.transform.position = position;
        Launch(target, false, destination, time, 0, false, null);
    }

    public static void MoveAdd(GameObject target, Vector3 amount, float time) { Launch(target, false, target.transform.position + amount, time, 0, false, null); }

    public static void ScaleTo(GameObject target, Vector3 scale, float time) { Launch(target, true, scale, time, 0, false, null); }

    public static void ScaleFrom(GameObject target, Vector3 scale, float time)
    {
        Vector3 destination = target.transform.localScale;
        target.transform.localScale = scale;
        Launch(target, true, destination, time, 0, false, null);
    }

    /// <summary>Keys: name, time, delay, x, y, ignoretimescale (EaseType is taken as linear).</summary>
    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Vector3 scale = target.transform.localScale;
        // Only x and y are read, and z keeps its current value; a "z" or "scale" key, which iTween
        // honours, is ignored here.
        scale = new Vector3(Get(args, "x", scale.x), Get(args, "y", scale.y), scale.z);
        Launch(target, true, scale, Get(args, "time", 1), Get(args, "delay", 0), args.ContainsKey("ignoretimescale") && (bool)args["ignoretimescale"], args["name"] as string);
    }

    public static void StopByName(string name)
    {
        foreach (iTween tween in FindObjectsOfType<iTween>())
        {
            if (tween.tweenName == name) DestroyImmediate(tween);
        }
    }

    private static float Get(Hashtable args, string key, float fallback)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
    }

    /// <summary>Time 0 with no delay puts the target there at once.</summary>
    private static void Launch(GameObject target, bool scales, Vector3 to, float time, float delay, bool ignoreTimeScale, string name)
    {
        foreach (iTween running in target.GetComponents<iTween>())
        {
            if (running.scales == scales) DestroyImmediate(running);
        }
        if (time <= 0 && delay <= 0)
        {
            if (scales) target.transform.localScale = to;
            else target.transform.position = to;
            return;
        }
        iTween tween = target.AddComponent<iTween>();
        tween.scales = scales;
        tween.to = to;
        tween.time = time;
        tween.delay = delay;
        tween.ignoreTimeScale = ignoreTimeScale;
        tween.tweenName = name;
    }

    private void Update()
    {
        elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (elapsed < delay) return;
        if (!running)
        {
            running = true;
            from = scales ? transform.localScale : transform.position;
        }
        Vector3 value = Vector3.Lerp(from, to, time <= 0 ? 1 : (elapsed - delay) / time);
        if (scales) transform.localScale = value;
        else transform.position = value;
        if (elapsed - delay >= time) DestroyImmediate(this);
    }
}
