/*
 * Keeps a shared current checkpoint and the active color preset. On each level load it moves the
 * PlayerMotion singleton to that checkpoint, or to the start point when none is set. The
 * LocationType overload first asks PresetManager to choose its current preset.
 */
using UnityEngine;

public class CheckpointManager : MonoBehaviourSingleton<CheckpointManager>
{
    /// <summary>
    /// Static, so every instance shares it; null means the next load uses startPoint.
    /// </summary>
    public static Transform currentCheckpoint;

    [SerializeField] private Transform startPoint;

    public ColorPreset ColorPreset { get; private set; }

    public void ResetAllCheckpoints()
    {
        currentCheckpoint = null;
    }

    public void UpdatePreset()
    {
        ColorPreset = MonoBehaviourSingleton<PresetManager>.Instance.CurrentPreset;
    }

    /// <summary>
    /// Clearing the checkpoint first makes the load place the player at startPoint, using the last
    /// stored ColorPreset.
    /// </summary>
    public void CreateNewWorld()
    {
        ResetAllCheckpoints();
        LoadLevel(ColorPreset);
    }

    public void LoadLevel(LocationType location)
    {
        MonoBehaviourSingleton<PresetManager>.Instance.SetCurrentLocationPreset();
        LoadLevel(MonoBehaviourSingleton<PresetManager>.Instance.CurrentPreset);
    }

    /// <summary>
    /// Needs the PlayerMotion singleton to exist, and needs startPoint to be set whenever no
    /// checkpoint is stored.
    /// </summary>
    public void LoadLevel(ColorPreset preset)
    {
        ColorPreset = preset;
        var point = currentCheckpoint != null ? currentCheckpoint : startPoint;
        MonoBehaviourSingleton<PlayerMotion>.Instance.transform.position = point.position;
    }
}
