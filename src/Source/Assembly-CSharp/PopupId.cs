/// <summary>
/// Popup identifiers; None comes first and takes value zero, the default for unset fields.
/// </summary>
public enum PopupId
{
    None,
    Failed,
    Settings,
    CarPaint,
    CarsGarage,
    Rate,
    Missions
}
