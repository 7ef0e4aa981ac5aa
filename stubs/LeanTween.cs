// Stand-in for the LeanTween tweening library, written from the game's calls: size, move, moveX, moveY, scale and
// rotate on a RectTransform, with delay, ease, repeat and ping-pong. A tween moves its value frame by frame
// (Host.Frame steps it) from where it stands when it starts to its end; a tween of a destroyed object stops.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { notUsed, linear, easeOutSine, easeInOutCirc, easeOutCubic, once, clamp, pingPong }

public class LTDescr {
    internal UnityEngine.Object target;
    internal Func<Vector3> get;
    internal Action<Vector3> set;
    internal Vector3 from, to;
    internal int axis = -1;
    internal float time, delay, passed;
    internal bool started, backwards;
    internal int loops;
    LeanTweenType ease = LeanTweenType.linear, loopType = LeanTweenType.once;

    public LTDescr setDelay(float delay) { this.delay = delay; return this; }
    public LTDescr setEase(LeanTweenType ease) { this.ease = ease; return this; }
    public LTDescr setEaseInOutCirc() { return setEase(LeanTweenType.easeInOutCirc); }
    public LTDescr setRepeat(int repeat) {
        loops = repeat;
        if (loopType == LeanTweenType.once) loopType = LeanTweenType.clamp;
        return this;
    }
    /// <summary>Back and forth; without setRepeat, for ever.</summary>
    public LTDescr setLoopPingPong() {
        loopType = LeanTweenType.pingPong;
        if (loops == 0) loops = -1;
        return this;
    }
    /// <summary>How a repeated tween loops: clamp restarts from the beginning, pingPong goes back and forth.</summary>
    public LTDescr setLoopType(LeanTweenType loopType) {
        this.loopType = loopType;
        return this;
    }

    /// <summary>Moves the value on by dt; false once the tween is over.</summary>
    internal bool Update(float dt) {
        if (!target) return false;
        if (!started) {
            delay -= dt;
            if (delay > 0) return true;
            started = true;
            from = get();
            dt = -delay;
        }
        passed += dt;
        float t = time > 0 ? Mathf.Clamp01(passed / time) : 1;
        Vector3 value = from + (to - from) * Ease(backwards ? 1 - t : t);
        if (axis >= 0) {
            Vector3 current = get();
            current[axis] = value[axis];
            value = current;
        }
        set(value);
        if (t < 1) return true;
        if (loops == 0 || loopType == LeanTweenType.once) return false;
        if (loops > 0) loops--;
        passed = 0;
        if (loopType == LeanTweenType.pingPong) backwards = !backwards;
        return true;
    }

    float Ease(float t) {
        switch (ease) {
            case LeanTweenType.easeOutSine: return (float)Math.Sin(t * Math.PI / 2);
            case LeanTweenType.easeInOutCirc:
                return t < 0.5f ? (float)(1 - Math.Sqrt(1 - 4 * t * t)) / 2 : (float)(Math.Sqrt(1 - Math.Pow(-2 * t + 2, 2)) + 1) / 2;
            case LeanTweenType.easeOutCubic: return 1 - (float)Math.Pow(1 - t, 3);
            default: return t;
        }
    }
}

public static class LeanTween {
    internal static readonly List<LTDescr> tweens = new List<LTDescr>();

    internal static LTDescr Add(UnityEngine.Object target, Func<Vector3> get, Action<Vector3> set, Vector3 to, float time, int axis = -1) {
        LTDescr tween = new LTDescr { target = target, get = get, set = set, to = to, time = time, axis = axis };
        tweens.Add(tween);
        return tween;
    }
    internal static void Update(float dt) {
        foreach (LTDescr tween in tweens.ToArray())
            if (!tween.Update(dt)) tweens.Remove(tween);
    }

    public static LTDescr size(RectTransform rect, Vector2 to, float time) {
        return Add(rect, () => rect.sizeDelta, v => rect.sizeDelta = v, to, time);
    }
    public static LTDescr move(RectTransform rect, Vector3 to, float time) {
        return Add(rect, () => rect.anchoredPosition3D, v => rect.anchoredPosition3D = v, to, time);
    }
    public static LTDescr moveX(RectTransform rect, float to, float time) {
        return Add(rect, () => rect.anchoredPosition3D, v => rect.anchoredPosition3D = v, new Vector3(to, 0, 0), time, 0);
    }
    public static LTDescr moveY(RectTransform rect, float to, float time) {
        return Add(rect, () => rect.anchoredPosition3D, v => rect.anchoredPosition3D = v, new Vector3(0, to, 0), time, 1);
    }
    public static LTDescr scale(RectTransform rect, Vector3 to, float time) {
        return Add(rect, () => rect.localScale, v => rect.localScale = v, to, time);
    }
    public static LTDescr rotate(RectTransform rect, Vector3 to, float time) {
        return Add(rect, () => rect.localEulerAngles, v => rect.localEulerAngles = v, to, time);
    }
}
