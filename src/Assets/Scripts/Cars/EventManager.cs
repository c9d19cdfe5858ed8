/*
 * Static callbacks shared between game systems, each null until something subscribes.
 */
using System;

public static class EventManager
{
    public static Action<float, bool> OnLevelStart;
    public static Action CarDestroyedEvent;
    public static Action<float> OnSpeedChanged;
    public static Action<float> OnSpeedChangedComplete;
    public static Action<bool, float> PlayerCarStop;
    public static Action LevelFinished;
    public static Action<BaseState> BaseStateChanged;
    public static Action CarPushedEvent;
    public static Action CarShootedEvent;
    public static Action<BoosterType, int> BoosterTaken;
    public static Action<BoosterType, int> BoosterUsed;

    /// <summary>
    /// Extension on a parameterless Action only, so it raises it safely when nothing has
    /// subscribed.
    /// </summary>
    public static void SafeInvoke(this Action action)
    {
        action?.Invoke();
    }
}
