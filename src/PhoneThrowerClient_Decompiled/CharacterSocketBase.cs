/// <summary>
/// Base for character sockets on a car: OnCarCreated stores the target car, OnPlayedDead sets a
/// flag that this class never clears, and the other hooks do nothing here.
/// </summary>
public class CharacterSocketBase : BaseMonoBehaviour
{
    protected CarViewBase targetCar;

    protected bool IsPlayedDead { get; private set; }

    public virtual void OnCarCreated(CarViewBase view, CarDriverBase socketChar)
    {
        targetCar = view;
    }

    public virtual void CleanCarView()
    {
    }

    public virtual void StartBehaviour()
    {
    }

    public virtual void StopBehaviour()
    {
    }

    public virtual void OnPlayedDead()
    {
        IsPlayedDead = true;
    }
}
