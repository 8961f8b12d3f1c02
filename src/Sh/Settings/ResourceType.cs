/*
 * Numbers the resources from 1 to 26, with 0 standing for no resource.
 */
namespace Sh.Settings
{
	public enum ResourceType
	{
		MANA = 1,
		FOOD = 2,
		GOLD = 3,
		DIAMOND = 4,
		WOOD = 5,
		IRON = 6,
		INK = 7,
		SOUL = 8,
		TOURNEY_TICKET = 9,
		TOURNEY_BADGE = 10,
		GEM_DUST_COMMON = 11,
		GEM_DUST_UNCOMMON = 12,
		GEM_DUST_RARE = 13,
		GEM_DUST_EPIC = 14,
		GEM_DUST_LEGENDARY = 15,
		GEM_SCROLL_COMMON = 16,
		GEM_SCROLL_UNCOMMON = 17,
		GEM_SCROLL_RARE = 18,
		GEM_SCROLL_EPIC = 19,
		GEM_SCROLL_LEGENDARY = 20,
		PRETZEL = 21,
		COMMANDER_STAR = 22,
		CRUSADE_COIN = 23,
		CHINESE_COIN = 24,
		UNICORN_SIGN = 25,
		APRIL_FOOLS_CANDY = 26,
		// No resource (callers use both spellings).
		NONE = 0,
		/// <summary>
		/// Both names share the value 0, so turning 0 back into text may give either name.
		/// </summary>
		None = NONE,
	}
}
