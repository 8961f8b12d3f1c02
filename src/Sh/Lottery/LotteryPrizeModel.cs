/*
 * Combines a server prize entry with the matching prize settings for the player's current throne
 * grade. The entry tells whether the prize is a generated reward or an equipment template, and how
 * often it has been given. The settings supply the sort order, the receive limit and the unique
 * views. GiveOutReward raises the local given count and notifies listeners, and IsPrizeFullyGiven
 * compares that count with the limit.
 */
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Utils.Log;
using System;
using System.Linq;
using LotteryPrizeEntry = Sh.ServerInteraction.LotteryStateResponse.Types.LotteryPrizeEntry;
using Lottery = Sh.Settings.Lottery;
using LotteryPrize = Sh.Settings.Lottery.Types.LotteryPrize;
using ThroneLotteryPrizes = Sh.Settings.Lottery.Types.ThroneLotteryPrizes;
using Sh.Rewards;
using Logger = Sh.Utils.Log.Logger;
using UnityEngine;
using Sh.Festivals;

namespace Sh.Lottery
{
	/// <summary>
	/// Represent lottery prize entry as our model
	/// </summary>
	public class LotteryPrizeModel : ILotteryPrize
	{
		public event Action<Reward> OnRewardGiven;

		readonly LotteryPrizeEntry _prizeEntry;
		readonly LotteryPrize _prize;

		int _givenCount = 0;

		public LotteryPrizeModel(LotteryPrizeEntry prizeEntry, int lotteryId)
		{
			_prizeEntry = prizeEntry;

			// search our empty prize settings
			var throneGrade = Main.Instance.Session.Owner.ThroneRoomGrade;
			var lottery = DataHelper.GetLottery(lotteryId);
			var gradeSettings = lottery.ThroneGradePrizesList.FirstOrDefault(item => item.ThroneGrade == throneGrade);
			// Without settings for the grade, the constructor returns early, leaving the given
			// count at 0 and no settings prize.
			if (gradeSettings == null)
			{
				Logger.Error("Can't find prize settings for throne grade " + throneGrade);
				return;
			}
			_givenCount = prizeEntry.GivenCount;
			// fill with server data
			_prize = gradeSettings.PrizesList.FirstOrDefault(item => item.Id == prizeEntry.PrizeId);
			if (_prize == null)
			{
				Logger.WarningFormat("LotteryPrizeModel PrizeId:{0}, lotteryId:{1}, current throneRoomGrade:{2}",
					prizeEntry.PrizeId, lotteryId, throneGrade);
				Logger.Error("LotteryPrizeModel.ctor prize is null");
			}
		}

		public int Id { get { return _prizeEntry.PrizeId; } }

		public int SortIndex
		{
			// Prizes without a sort index get a new random value from 1000000 to 1999999 on each
			// read, which places them in random order after indexed prizes below 1000000.
			get { return _prize.HasSortIndex ? _prize.SortIndex : 1000000 + UnityEngine.Random.Range(0, 1000000); }
		}

		public LotteryPrizeType PrizeType
		{
			// An entry with a generated reward is a Reward, and any other entry counts as an
			// equipment Template.
			get { return _prizeEntry.HasGeneratedReward ? LotteryPrizeType.Reward : LotteryPrizeType.Template; }
		}

		public Reward GetReward()
		{
			// A type mismatch is only logged, and the entry's field is still returned.
			if (PrizeType != LotteryPrizeType.Reward)
			{
				Logger.Error("prize hasn't generated reward!");
			}
			return _prizeEntry.GeneratedReward;
		}

		public EquipmentTemplate GetTemplate()
		{
			if (PrizeType != LotteryPrizeType.Template)
			{
				Logger.Error("prize hasn't equipment template");
			}
			return _prizeEntry.EquipmentTemplate;
		}

		public string GetName()
		{
			switch (PrizeType)
			{
				case LotteryPrizeType.Reward:
					return RewardsHelper.GetLocalizedName(GetReward());
				case LotteryPrizeType.Template:
					// The name is the localized name of the template's equipment tier.
					return Localization.Get(DataHelper.EquipmentData.GetEquipmentTier(GetTemplate().TierId).Name);
				default:
					Logger.Error("LotteryPrize.GetName wrong type: " + PrizeType);
					return string.Empty;
			}
		}

		public int MaxRecievedCount { get { return _prize.MaxReceiveCount; } }

		public int GivenCount { get { return _givenCount; } }

		public void GiveOutReward(Reward reward)
		{
			// The count grows only locally; the server's value is read once, in the constructor.
			_givenCount++;

			if (OnRewardGiven != null)
			{
				OnRewardGiven(reward);
			}
		}

		public bool IsLastReceived { get; set; }

		public UniqueCustomizeView GetUniqueCustomizeView() { return _prize.UniqueCustomizeView; }
		public UniqueItemView GetUniqueItemView() { return _prize.UniqueItemView; }

		public bool IsPrizeFullyGiven()
		{
			// A limit of 0 or less means unlimited, so this never returns true then; with a limit
			// of 2 and 2 given, it returns true.
			return MaxRecievedCount > 0 && GivenCount >= MaxRecievedCount;
		}
	}
}
