/*
 * Weapon roles with fixed codes 1 to 3, and 0 for unknown.
 */
namespace Sh.Settings
{
	public enum WeaponRole
	{
		UNKNOWN_ROLE = 0,

		// Рукопашная
		MELEE_ROLE = 1,

		// Смешанная
		MIDDLE_ROLE = 2,

		// Ренжед
		RANGE_ROLE = 3
	}
}
