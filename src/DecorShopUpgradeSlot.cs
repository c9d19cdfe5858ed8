/// <summary>
/// Component with no members beyond those of its base class.
/// </summary>
public class DecorShopUpgradeSlot : BaseMonoBehaviour
{
}
