/// <summary>
/// Shop states: empty, ready or removed.
/// </summary>
public enum ShopState
{
    Empty,
    Ready,
    Removed
}
