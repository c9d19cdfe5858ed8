/// <summary>
/// Camera modes: following a target or moving to an object.
/// </summary>
public enum CameraState
{
    Follow,
    MoveToObject
}
