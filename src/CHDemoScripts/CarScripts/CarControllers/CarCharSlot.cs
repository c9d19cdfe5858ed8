/// <summary>
/// Component holding a hit flag that only SetHit changes.
/// </summary>
public class CarCharSlot : BaseMonoBehaviour
{
    public bool IsHit { get; private set; }

    public void SetHit(bool hit)
    {
        IsHit = hit;
    }
}
