/*
 * Six levels of tutorial UI display numbered 0 to 5; the default value is TUTORIAL_UI_ALL.
 */
namespace Sh.Settings
{
	public enum TutorialShowUiState
	{
		TUTORIAL_UI_ALL,
		TUTORIAL_UI_MINIMAL,
		TUTORIAL_UI_TRAVEL_MAP,
		TUTORIAL_UI_SHOP,
		TUTORIAL_UI_STORAGE,
		TUTORIAL_UI_QUESTS,
	}
}
