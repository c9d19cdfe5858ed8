/// <summary>
/// A GunMinigun variant whose PlayBulletSound override runs no code, replacing the minigun's
/// version.
/// </summary>
public class GunLaserMG : GunMinigun
{
	protected override void PlayBulletSound()
	{
	}
}
