// Stand-in for the iTween animation library, written from the game's one call: MoveFrom a given x, local or
// world, over a time with an ease. It runs on the LeanTween stand-in's frame-stepped tweens.
using System;
using System.Collections;
using UnityEngine;

public static class iTween {
    public enum EaseType { linear, easeOutCubic }

    public static Hashtable Hash(params object[] args) {
        Hashtable hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    /// <summary>Puts the object at the given coordinates at once, then moves it back to where it stood.</summary>
    public static void MoveFrom(GameObject target, Hashtable args) {
        Transform t = target.transform;
        bool local = args["isLocal"] is bool b && b;
        Vector3 to = local ? t.localPosition : t.position, from = to;
        if (args.ContainsKey("x")) from.x = Convert.ToSingle(args["x"]);
        if (local) t.localPosition = from; else t.position = from;
        LTDescr tween = local
            ? LeanTween.Add(t, () => t.localPosition, v => t.localPosition = v, to, Convert.ToSingle(args["time"]))
            : LeanTween.Add(t, () => t.position, v => t.position = v, to, Convert.ToSingle(args["time"]));
        if (args["easeType"] is EaseType ease) tween.setEase((LeanTweenType)Enum.Parse(typeof(LeanTweenType), ease.ToString()));
    }
}
