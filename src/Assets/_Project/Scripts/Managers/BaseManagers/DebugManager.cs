/*
 * Holds a settable god-mode flag and offers static logging methods whose bodies are empty, so
 * calling them produces no output.
 */
using UnityEngine;

public class DebugManager : MonoBehaviourSingleton<DebugManager>
{
    [SerializeField] private FPSDisplay _displayLink;
    
    private FPSDisplay currentFps;

    public bool IsGodModeOn { get; set; }

    private void Awake()
    {
        
    }

    void Start()
    {
    }

    public static void LogError(object message) { }

    public static void Log(object message) { }

    public static void LogWarning(object message) { }
}
