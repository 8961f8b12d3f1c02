/*
 * Reward summary: the rarity, which may be null, and the reward type.
 */
using Sh.Settings;

namespace Sh.UnityUI
{
	public interface IRewardShortDescription
	{
		Rarity? GetRarity();
		Reward.Types.Type GetRewardType();
	}
}
