/// <summary>
/// A GunWithBullets variant whose PlayBulletSound override runs no code, replacing the base
/// version.
/// </summary>
public class GunPlasmagun : GunWithBullets
{
	protected override void PlayBulletSound()
	{
	}
}
