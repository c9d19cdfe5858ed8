// Stand-in for LeanTween: tweens of objects and values, delayed calls, cancel and the ease helpers, run on UnityHost frames.
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LeanTween
{
    private static readonly List<LTDescr> tweens = new List<LTDescr>();

    static LeanTween()
    {
        UnityHost.Ticked += Tick;
        UnityHost.Resetting += tweens.Clear;
    }

    internal static void Add(LTDescr tween) => tweens.Add(tween);

    private static void Tick()
    {
        foreach (LTDescr tween in tweens.ToArray())
        {
            if (tween.active)
                tween.Tick(Time.deltaTime);
        }
        tweens.RemoveAll(t => !t.active);
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return Vector(gameObject, time, () => t.position, v => t.position = v, to);
    }

    // Moves the anchored position (with z, the local position).
    public static LTDescr move(RectTransform rectTrans, Vector3 to, float time) =>
        Vector(rectTrans.gameObject, time, () => rectTrans.localPosition, v => rectTrans.localPosition = v, to);

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return Vector(gameObject, time, () => t.localPosition, v => t.localPosition = v, to);
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return Vector(gameObject, time, () => t.localScale, v => t.localScale = v, to);
    }

    public static LTDescr scale(RectTransform rectTrans, Vector3 to, float time) => scale(rectTrans.gameObject, to, time);

    // Turns the object by add degrees around its own axis.
    public static LTDescr rotateAroundLocal(GameObject gameObject, Vector3 axis, float add, float time)
    {
        Transform t = gameObject.transform;
        return new LTDescr(gameObject, time, () =>
        {
            Quaternion from = t.localRotation;
            return e => t.localRotation = from * Quaternion.AngleAxis(add * e, axis);
        });
    }

    public static LTDescr rotateAroundLocal(RectTransform rectTrans, Vector3 axis, float add, float time) =>
        rotateAroundLocal(rectTrans.gameObject, axis, add, time);

    // Fades the colour of the UI graphic on rectTrans.
    public static LTDescr color(RectTransform rectTrans, Color to, float time)
    {
        Graphic graphic = rectTrans.GetComponent<Graphic>();
        return new LTDescr(rectTrans.gameObject, time, () =>
        {
            Color from = graphic.color;
            return e => graphic.color = LerpColor(from, to, e);
        });
    }

    public static LTDescr value(float from, float to, float time)
    {
        LTDescr tween = null;
        tween = new LTDescr(null, time, () => e => tween.onUpdateFloat?.Invoke(from + (to - from) * e));
        return tween;
    }

    public static LTDescr value(GameObject gameObject, Color from, Color to, float time)
    {
        LTDescr tween = null;
        tween = new LTDescr(gameObject, time, () => e => tween.onUpdateColor?.Invoke(LerpColor(from, to, e)));
        return tween;
    }

    public static LTDescr delayedCall(float delayTime, Action callback) =>
        new LTDescr(null, delayTime, () => null).setOnComplete(callback);

    public static void cancel(GameObject gameObject) => tweens.ForEach(t => { if (t.target == gameObject) t.active = false; });

    public static void cancel(int uniqueId) => tweens.ForEach(t => { if (t.id == uniqueId) t.active = false; });

    public static void cancel(LTDescr tween) => tween.active = false;

    public static float easeOutQuart(float start, float end, float val) =>
        start + (end - start) * EaseCurves.Evaluate(Ease.OutQuart, val);

    public static float easeOutElastic(float start, float end, float val, float overshoot = 1f, float period = 0.3f) =>
        start + (end - start) * EaseCurves.OutElastic(val, overshoot, period);

    private static LTDescr Vector(GameObject gameObject, float time, Func<Vector3> get, Action<Vector3> set, Vector3 to) =>
        new LTDescr(gameObject, time, () =>
        {
            Vector3 from = get();
            return e => set(from + (to - from) * e);
        });

    private static Color LerpColor(Color a, Color b, float t) =>
        new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
}
