/*
 * Reward slot builder that can merge another builder, fill a slot, and list all its rewards.
 */
using System.Collections.Generic;
using Sh.Settings;

namespace Sh.UnityUI
{
	public interface IRewardSlotBuilder : IRewardShortDescription
	{
		bool TryMerge(IRewardSlotBuilder builder);
		void Build(BaseRewardSlot slot);

		IList<Reward> GetAllRewards();
	}
}
