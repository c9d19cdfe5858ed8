/// <summary>
/// A GunRocketLauncher variant whose two sound overrides run no code, so neither base sound method
/// runs for it.
/// </summary>
public class GunBombs : GunRocketLauncher
{
	public override void PlayBeforeShotSound()
	{
	}

	protected override void PlayBulletSound()
	{
	}
}
