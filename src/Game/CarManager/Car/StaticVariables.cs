/// <summary>
/// Shared gameplay constants: dead limits, a jump chance, an enemy car point, a gun width, damage
/// per gun type including light pierce and driver, and the minimum vampire bullets added.
/// </summary>
public static class StaticVariables
{
	public const float DEAD_LIMIT_0 = 0.0f;
	public const float DEAD_LIMIT_1 = 0.3f;
	public const float DEAD_LIMIT_2 = 0.1f;
	public const float JUMP_CHANCE = 0.5f;

	public const float ENEMY_CAR_POINT = 0.0f;
	public const float GUN2_WIDTH = 0.5f;

	public const float GUN_DAMAGE_DEFAULT = 20.0f;
	public const float GUN_DAMAGE_LASER = 35.0f;
	public const float GUN_DAMAGE_VAMPIRE = 15.0f;
	public const float GUN_DAMAGE_HYPER = 50.0f;
	public const float GUN_DAMAGE_LIGHT_PIERCE = 5.0f;
	public const float GUN_DAMAGE_DRIVER = 100.0f;

	public const int MIN_VAMPIRE_BULLET_ADD = 1;
}
