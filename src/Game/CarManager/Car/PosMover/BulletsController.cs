/// <summary>
/// Retires a bullet by deactivating its object.
/// </summary>
public class BulletsController : BaseMonoBehaviour
{
	public void CleanBullet(BulletBase bullet)
	{
		bullet.gameObject.SetActive(false);
	}
}
