/*
 * Two tutorial game states: the default at 0 and the battle map at 1.
 */
namespace Sh.Settings
{
	public enum TutorialGameStateId
	{
		TUTORIAL_GAME_STATE_DEFAULT = 0,
		TUTORIAL_GAME_STATE_BATTLE_MAP = 1
	}
}
