/// <summary>
/// Boss car view that fires its animator's EnterOfShoot trigger on request.
/// </summary>
public class Boss2CarView : EnemyCarViewBase
{
	public void EnterOfShoot()
	{
		carAnimator.SetTrigger("EnterOfShoot");
	}
}
