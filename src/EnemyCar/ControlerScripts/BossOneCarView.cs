/// <summary>
/// First boss car view; EnterOfShoot fires the animator trigger of the same name.
/// </summary>
public class BossOneCarView : EnemyCarViewBase
{
	public void EnterOfShoot()
	{
		carAnimator.SetTrigger("EnterOfShoot");
	}
}
