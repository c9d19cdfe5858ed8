/// <summary>
/// Supply drop kinds: none, money or nitro.
/// </summary>
public enum SupDropType
{
    None,
    Money,
    Nitro
}
