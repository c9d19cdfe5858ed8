/// <summary>
/// A GunChanneling variant whose PlayBulletSound override runs no code, replacing the base version.
/// </summary>
public class GunVolt : GunChanneling
{
	protected override void PlayBulletSound()
	{
	}
}
