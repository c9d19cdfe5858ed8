/// <summary>
/// Product kinds; None comes first and takes value zero, the default for unset fields.
/// </summary>
public enum ProductTypes
{
    None,
    NoAds
}
