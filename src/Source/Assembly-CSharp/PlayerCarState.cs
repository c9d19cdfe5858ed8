/// <summary>
/// Lists three player car states; None is the zero value, so it is the default for unset fields.
/// </summary>
public enum PlayerCarState
{
    None,
    Dodge,
    Counter
}
