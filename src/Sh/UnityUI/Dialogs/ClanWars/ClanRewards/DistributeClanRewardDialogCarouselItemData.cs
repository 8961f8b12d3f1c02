/*
 * Holds the data behind one carousel row: either a pretender with its reward element, or a divider
 * with both set to null. The constructor is private, so instances come only from the two factory
 * methods. The place is set separately through SetPretenderPlace and is 0 until then.
 */
using Sh.Clans.ClanResource;
using Sh.ServerInteraction;

namespace Sh.UnityUI.Dialogs.ClanWars.ClanRewards
{
	public class DistributeClanRewardDialogCarouselItemData
	{
		/// <summary>
		/// Null exactly for dividers, and IsDivider tests only this field.
		/// </summary>
		private readonly PretenderForClanReward _character;
		private readonly ClanResourceRewardElement _rewardElement;

		private int _place;
		
		
		private DistributeClanRewardDialogCarouselItemData(PretenderForClanReward character, ClanResourceRewardElement rewardElement)
		{
			_character = character;
			_rewardElement = rewardElement;
		}


		public static DistributeClanRewardDialogCarouselItemData CreateForCharacter(PretenderForClanReward character, ClanResourceRewardElement rewardElement)
		{
			return new DistributeClanRewardDialogCarouselItemData(character, rewardElement);
		}


		public static DistributeClanRewardDialogCarouselItemData CreateDivider()
		{
			return new DistributeClanRewardDialogCarouselItemData(null, null);
		}


		public bool IsDivider()
		{
			return _character == null;
		}


		/// <summary>
		/// On a divider this logs an error and returns null, so callers test IsDivider first.
		/// </summary>
		public PretenderForClanReward GetPretender()
		{
			if (IsDivider())
			{
				Utils.Log.Logger.Error($"{nameof(DistributeClanRewardDialogCarouselItemData)}.GetCharacter on divider");
				return null;
			}

			return _character;
		}

		public void SetPretenderPlace(int place)
		{
			_place = place;
		}

		public int GetPretenderPlace()
		{
			return _place;
		}

		public ClanResourceRewardElement GetReward()
		{
			return _rewardElement;
		}
	}
}
