/*
 * Unit stats with fixed codes, where 0 means unknown and 12 to 19 and 22 to 30 are unnamed.
 */
namespace Sh.Settings
{
	public enum UnitStat
	{
		UNKNOWN_UNIT_STAT = 0,
		FIGHTER = 1,
		BLACKSMITH = 2,
		SCRIBE = 3,
		HAPPINESS = 4,
		HEALTH = 5,
		SPEED = 6,
		COOK = 7,
		ALCHEMIST = 8,
		TREASURER = 9,
		CARPENTER = 10,
		MAGIC = 11,
		PHYSICAL_ARMOR = 20,
		MAGICAL_ARMOR = 21,
		CRITICAL_CHANCE = 31,
		DODGE = 32,
		RADIUS = 33,
	}
}
