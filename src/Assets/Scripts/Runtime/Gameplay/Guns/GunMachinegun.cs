/// <summary>
/// A GunWithBullets variant whose PlayBulletSound override runs no code, replacing the base
/// version.
/// </summary>
public class GunMachinegun : GunWithBullets
{
	protected override void PlayBulletSound()
	{
	}
}
