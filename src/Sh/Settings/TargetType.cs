/*
 * Lists target selection kinds, numbered by declaration order from NO_TARGET at 0 to AOE_CASTER at
 * 17, so inserting a member renumbers every later one.
 */
namespace Sh.Settings
{
	public enum TargetType
	{
		NO_TARGET,
		DISTANCE,
		DAMAGE_PHYSICAL,
		DAMAGE_MAGICAL,
		HEALTHY,
		ARMOR_PHYSICAL,
		ARMOR_MAGICAL,
		HEAL_ABILITY,
		DEAD,
		CURRENT_TARGET,
		ATTACKER,
		AOE_ZONE,
		RECT_ZONE,
		HEALTHY_RELATIVE,
		RANDOM,
		PLAYER_OBJECT,
		PARENT_ABILITY_SUBJECTS,
		AOE_CASTER,
		// A target given by its position alone.
		PLAIN = NO_TARGET,
	}
}
