/*
 * STANDARD and Default both equal 0, and Portal through UnicornPath follow as 1 to 5.
 */
namespace Sh.UnityUI
{
	public enum StyleType
	{
		Default,
		STANDARD = Default,
		Portal,
		Tourney,
		Crusade,
		DragonPath,
		UnicornPath,
	}
}
