/*
 * Holds the model of one lottery for the current player and sends spin requests for it. A spin
 * locks the controller until the reply arrives, so a second spin is refused and logged. Listeners
 * learn of lock changes through OnLockChanged and of the reply through OnResponse. Server state
 * and throne upgrades both rebuild the model for the current throne grade and raise
 * OnLotteryChanged. ApplyPrize gives a won reward locally, counts it on the prize and notifies the
 * server.
 */
using Sh.ServerInteraction;
using Sh.ServerInteraction.Commands;
using Sh.Settings;
using Sh.Rewards;
using System;
using LotteryConfig = Sh.Settings.Lottery;
using Sh.Festivals;
using System.Collections.Generic;

namespace Sh.Lottery
{
	/// <summary>
	/// Controller of one lottery in current location and for current user.
	/// </summary>
	public class LotteryController : ILotteryPrizeApplier
	{
		public event Action OnLotteryChanged;
		public event Action OnLockChanged;
		public event Action<SpinLotteryRewardResponse> OnResponse;

		public FestivalAdController AdController { get; set; }

		LotteryModel _lottery;
		readonly int _lotteryId;
		readonly int _endTime;
		bool _locked;

		public LotteryController(int lotteryId, int endTime)
		{
			_lotteryId = lotteryId;
			_endTime = endTime;
			// The starting model has no prizes until SetState supplies server state.
			_lottery = new LotteryModel(DataHelper.GetLottery(_lotteryId), endTime, Main.Instance.Session.Owner.ThroneRoomGrade);
		}

		public void ForceRequestLotteryState()
		{
			LotteriesCommands.GetLotteryState(_lotteryId);
		}

		public ILotteryModel CurrentLottery { get { return _lottery; } }

		public void SpinForDiamond()
		{
			if (IsLocked())
			{
				Sh.Utils.Log.Logger.Error("lottery already locked by request !");
				return;
			}
			Lock();
			// The price comes from the model's settings for its throne grade, and the reply is
			// handled in ProcessLotteryReward.
			LotteriesCommands.SendSpinLotteryForResource(_lotteryId, _lottery.GetDiamondsSpinPrice(), ResourceType.DIAMOND, ProcessLotteryReward);
		}

		public void SpinForEventResource()
		{
			if (IsLocked())
			{
				Sh.Utils.Log.Logger.Error("lottery already locked by request !");
				return;
			}
			Lock();
			LotteriesCommands.SendSpinLotteryForResource(_lotteryId, _lottery.GetResourcesSpinPrice(), _lottery.GetEventResourceType(), ProcessLotteryReward);
		}

		void ProcessLotteryReward(SpinLotteryRewardResponse rewardResponse)
		{
			// Outside our normal location only a warning is logged, and the unlock and callback
			// still happen.
			if (!Game.IsOurNormalLocation())
			{
				Sh.Utils.Log.Logger.Warning("LotteryController.ProcessLotteryReward no game");
			}
			// Unlocking before OnResponse lets handlers see the controller as free and spin again.
			Unlock();

			if (OnResponse != null)
			{
				OnResponse(rewardResponse);
			}
		}

		void Lock()
		{
			_locked = true;
			if (OnLockChanged != null)
			{
				OnLockChanged();
			}
		}

		void Unlock()
		{
			_locked = false;
			if (OnLockChanged != null)
			{
				OnLockChanged();
			}
		}

		public bool IsLocked()
		{
			return _locked;
		}

		public void SetState(LotteryStateResponse state)
		{
			// State for another grade is dropped, for example state for grade 3 while our throne
			// is grade 4, and the previous model stays.
			if (Main.Instance.Session.Owner.ThroneRoomGrade != state.ThroneGrade)
			{
				Sh.Utils.Log.Logger.WarningFormat("LotteryController.SetState Lottery for {0} throne grade, our throne is {1} - skip", state.ThroneGrade, Main.Instance.Session.Owner.ThroneRoomGrade);
				return;
			}
			// A fresh model replaces the old one, so prizes from an earlier state never mix with
			// the new ones.
			_lottery = new LotteryModel(DataHelper.GetLottery(_lotteryId), _endTime, state.ThroneGrade);
			_lottery.UpdateState(state);
			if (OnLotteryChanged != null)
			{
				OnLotteryChanged();
			}
		}

		public void OnThroneRoomUpgraded()
		{
			// The model switches to the new grade at once and has no prizes until the requested
			// state arrives.
			_lottery = new LotteryModel(DataHelper.GetLottery(_lotteryId), _endTime, Main.Instance.Session.Owner.ThroneRoomGrade);
			ForceRequestLotteryState();

			if (OnLotteryChanged != null)
			{
				OnLotteryChanged();
			}
		}

		public int GetEndTime() { return _endTime; }

		public string GetDialogIconName() { return DataHelper.GetLottery(_lotteryId).DialogIcon; }

		public int GetLotteryId() { return _lotteryId; }

		public void ApplyPrize(ILotteryPrize prize, Reward reward)
		{
			// Outside our normal location nothing is given, counted or sent.
			if (Game.IsOurNormalLocation())
			{
				var rew = new List<Reward>();
				rew.Add(reward);
				// The reward is given locally first, then counted on the prize, then reported to
				// the server.
				RewardsManager.GiveWithoutCheck(rew);
				prize.GiveOutReward(reward);
				LotteriesCommands.ApplyPrize(_lotteryId);
			}
		}
	}
}
