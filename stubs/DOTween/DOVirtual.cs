// Stand-in for DOTween's DOVirtual: delayed calls.
namespace DG.Tweening
{
    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            Sequence call = DOTween.Sequence();
            call.duration = delay;
            call.ignoreTimeScale = ignoreTimeScale;
            call.onComplete = callback;
            return call;
        }
    }
}
