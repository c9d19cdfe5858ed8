/// <summary>
/// The only member is None, which is also the default value 0.
/// </summary>
public enum BoosterShopVariant
{
	None
}
