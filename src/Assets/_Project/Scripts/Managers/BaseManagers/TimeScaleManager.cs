/*
 * Eases Time.timeScale from its current value to a target over a duration, shaping the blend with
 * an animation curve and reporting progress each frame. A new call stops the running blend and
 * starts from the scale that blend had reached.
 */
using System;
using System.Collections;
using UnityEngine;

public class TimeScaleManager : MonoBehaviourSingleton<TimeScaleManager>
{
    private Coroutine lerpCoroutine;

    public void LerpTimeScale(float target, float duration, AnimationCurve curve, Action<float> onUpdate)
    {
        if (lerpCoroutine != null)
            StopCoroutine(lerpCoroutine);
        lerpCoroutine = StartCoroutine(Lerp(Time.timeScale, target, duration, curve, onUpdate));
    }

    private IEnumerator Lerp(float from, float target, float duration, AnimationCurve curve, Action<float> onUpdate)
    {
        // Counts unscaled time, so the blend keeps advancing even as the time scale nears zero.
        for (float time = 0f; time < duration; time += Time.unscaledDeltaTime)
        {
            float progress = time / duration;
            Time.timeScale = Mathf.Lerp(from, target, curve.Evaluate(progress));
            onUpdate(progress);
            yield return null;
        }
        // Ends exactly on the target and reports 1; with a zero duration the loop is skipped and
        // only these lines run.
        Time.timeScale = target;
        onUpdate(1f);
        lerpCoroutine = null;
    }
}
