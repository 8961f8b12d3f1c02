/*
 * Orders six rarity grades from COMMON at 0 up to ANCIENT at 5.
 */
namespace Sh.Settings
{
	public enum Rarity
	{
		COMMON = 0,
		UNCOMMON = 1,
		RARE = 2,
		EPIC = 3,
		LEGENDARY = 4,
		ANCIENT = 5
	}
}
