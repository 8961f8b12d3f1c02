/*
 * Describes which battle to show and how: an initial state to calculate, or a finished result to
 * display. It also records a replay kind, an offline flag and whether the outcome becomes the last
 * battle result. The factories set fixed combinations of these values, and the query methods
 * derive server sync and rewarded video availability from them.
 */
using JetBrains.Annotations;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Utils;
using Log = Sh.Utils.Log;

namespace Sh.Battle
{
	public sealed class BattleData
	{
		private enum ReplayType
		{
			NotReplay,
			SimpleReplay,
			ReplayAfterBattle
		}

		private bool _forceOffline;
		private ReplayType _replayType;

		public BattleData()
		{
		}

		public BattleInitialState InitialState { get; private set; }
		public BattleResult BattleResult { get; private set; }

		public bool IsReplay
		{
			get { return _replayType != ReplayType.NotReplay; }
		}

		public bool ShouldSetAsLastBattleResult { get; private set; }

		/// <summary>
		/// Shows a finished result offline. It is not a replay, and its outcome becomes the last
		/// battle result.
		/// </summary>
		public static BattleData CreateForPrecalculatedBattle(BattleResult battleResult)
		{
			Log.Logger.Log("CreateBattleData.CreateWithResult");
			BattleData data = new BattleData();
			data.BattleResult = battleResult;
			data.InitialState = battleResult.InitialState;
			data._replayType = ReplayType.NotReplay;
			data._forceOffline = true;
			data.ShouldSetAsLastBattleResult = true;
			return data;
		}

		/// <summary>
		/// Shows a stored result offline as a simple replay, and its outcome is never kept as the
		/// last result.
		/// </summary>
		public static BattleData CreateForReplay(BattleResult battleResult)
		{
			Log.Logger.Log("CreateBattleData.CreateWithResult");
			BattleData data = new BattleData();
			data.BattleResult = battleResult;
			data.InitialState = battleResult.InitialState;
			data._replayType = ReplayType.SimpleReplay;
			data._forceOffline = true;
			data.ShouldSetAsLastBattleResult = false;
			return data;
		}

		/// <summary>
		/// Still counts as a replay, but unlike a simple replay it leaves rewarded video possible.
		/// </summary>
		public static BattleData CreateForReplayAfterBattle(BattleResult battleResult)
		{
			BattleData data = CreateForReplay(battleResult);
			data._replayType = ReplayType.ReplayAfterBattle;
			return data;
		}

		public static BattleData CreateWithInitialState(BattleInitialState initialState)
		{
			return CreateWithInitialState(initialState, false);
		}

		public static BattleData CreateWithInitialStateOffline(BattleInitialState initialState)
		{
			return CreateWithInitialState(initialState, true);
		}

		/// <summary>
		/// Offline battles are calculated without sending server commands and are not kept as the
		/// last result; online ones are kept.
		/// </summary>
		private static BattleData CreateWithInitialState(BattleInitialState initialState, bool forceOffline)
		{
			Log.Logger.Log("CreateBattleData.CreateWithInitialState");
			BattleData data = new BattleData();
			data.BattleResult = null;
			data.InitialState = initialState;
			data._replayType = ReplayType.NotReplay;
			data._forceOffline = forceOffline;
			data.ShouldSetAsLastBattleResult = !forceOffline;
			return data;
		}

		public bool ShouldSendCommandsToServer()
		{
			// Commands go to the server only for an online, non-replay battle whose initial state
			// requires sync.
			return !_forceOffline && !IsReplay && InitialState.SyncRequired;
		}

		public bool HasCalculatedBattleResult()
		{
			return BattleResult != null;
		}

		/// <summary>
		/// Requires that this is not a simple replay, that the player is the attacker, and that
		/// there is no win yet (a null result counts as not won). The battle type must also be PVE,
		/// PVP, invasion or portal.
		/// </summary>
		public bool IsRewardedVideoAvailable([CanBeNull] BattleResult result)
		{
			return _replayType != ReplayType.SimpleReplay
			       && InitialState.Attacker.Id == Game.Id
			        && (result == null || result.Result != BattleResultType.WIN)
			        && IsRewardedVideoAvailableByBattleType();
		}

		private bool IsRewardedVideoAvailableByBattleType()
		{
			switch (InitialState.BattleType)
			{
				case BattleType.PVE_BATTLE_TYPE:
				case BattleType.PVP_BATTLE_TYPE:
				case BattleType.INVASION_BATTLE_TYPE:
				case BattleType.PORTAL_BATTLE_TYPE:
					return true;
				default:
					return false;
			}
		}
	}
}
