/*
 * Three reward description kinds numbered 1, 2 and 3, with 0 left unnamed.
 */
namespace Sh.Settings
{
	public enum RewardDescriptionType
	{
		SIMPLE_REWARD = 1,
		REWARD_WITH_PREVIEW,
		RANDOM_WITH_VISUALIZER
	}
}
