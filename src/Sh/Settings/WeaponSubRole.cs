/*
 * Weapon sub-roles by fixed code; SHOTGUN is 10 even though it is declared before ROD at 7.
 */
namespace Sh.Settings
{
	public enum WeaponSubRole
	{
		UNKNOWN = 0,
		DAGGER = 1,
		SWORD = 2,
		MACE = 3,
		AXE = 4,
		BOW = 5,
		CROSSBOW = 6,
		SHOTGUN = 10,
		ROD = 7,
		ORB = 8,
		STICK = 9,
	}
}
