// Stand-in for LeanTween's LTDescr: one tween or delayed call, with its settings and callbacks.
using System;
using UnityEngine;

public class LTDescr
{
    private static int lastId;

    public readonly int id = ++lastId;

    internal GameObject target;
    internal bool active = true;
    private readonly float time;
    private readonly Func<Action<float>> startup;
    private Action<float> apply;
    private float delay;
    private float passed;
    private bool started;
    private LeanTweenType ease = LeanTweenType.linear;
    private Action onStart;
    private Action onComplete;
    private Action<object> onCompleteWithParam;
    internal Action<float> onUpdateFloat;
    internal Action<Color> onUpdateColor;

    // startup runs when the delay has passed; it reads the start value and returns what sets the tween at a progress.
    internal LTDescr(GameObject target, float time, Func<Action<float>> startup)
    {
        this.target = target;
        this.time = time;
        this.startup = startup;
        LeanTween.Add(this);
    }

    public LTDescr setDelay(float delay)
    {
        this.delay = delay;
        return this;
    }

    public LTDescr setEase(LeanTweenType ease)
    {
        this.ease = ease;
        return this;
    }

    public LTDescr setEaseInCubic() => setEase(LeanTweenType.easeInCubic);

    public LTDescr setOnStart(Action onStart)
    {
        this.onStart = onStart;
        return this;
    }

    public LTDescr setOnUpdate(Action<float> onUpdate)
    {
        onUpdateFloat = onUpdate;
        return this;
    }

    public LTDescr setOnUpdate(Action<Color> onUpdate)
    {
        onUpdateColor = onUpdate;
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }

    public LTDescr setOnComplete(Action<object> onComplete)
    {
        onCompleteWithParam = onComplete;
        return this;
    }

    internal void Tick(float deltaTime)
    {
        if (target is not null && target == null)
        {
            active = false;
            return;
        }
        passed += deltaTime;
        if (passed < delay)
            return;
        if (!started)
        {
            started = true;
            onStart?.Invoke();
            apply = startup();
        }
        float ratio = time > 0f ? Math.Min((passed - delay) / time, 1f) : 1f;
        apply?.Invoke(Progress(ease, ratio));
        if (ratio >= 1f && active)
        {
            active = false;
            onComplete?.Invoke();
            // Always passes null, since this stub has no setOnCompleteParam; LeanTween passes the
            // value given to that setter.
            onCompleteWithParam?.Invoke(null);
        }
    }

    internal static float Progress(LeanTweenType type, float ratio)
    {
        var ease = type <= LeanTweenType.linear
            ? DG.Tweening.Ease.Linear
            : Enum.Parse<DG.Tweening.Ease>(type.ToString().Substring("ease".Length));
        return DG.Tweening.EaseCurves.Evaluate(ease, ratio);
    }
}
