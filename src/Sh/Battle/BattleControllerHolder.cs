/*
 * Holds at most one BattleController. ShowBattle replaces any current one, and AbortCurrentBattle
 * or ClearBattle release it through Abort or Dispose and forget it. When no battle exists, the
 * queries log an error and return a fallback.
 */
using Sh.Battle.View;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UnityUI.GuiSystem;
using Sh.Utils;
using Log = Sh.Utils.Log;

namespace Sh.Battle
{
	public class BattleControllerHolder
	{
		private BattleController _instance;

		public BattleControllerHolder()
		{
		}

		public bool IsInBattle()
		{
			return _instance != null;
		}

		public void AbortCurrentBattle()
		{
			if (!IsInBattle())
			{
				return;
			}

			_instance.Abort();
			_instance = null;
		}

		public void ShowBattle(BattleData data, BattleScene scene, IMutableScreenManager screenManager,
			ResourcesCollection travelPrice)
		{
			if (IsInBattle())
			{
				Log.Logger.Error("BattleController.ShowBattle already in battle");
				// The old controller is disposed, not aborted, so its full Clear runs before the
				// new controller takes over.
				_instance.Dispose();
			}

			_instance = new BattleController(scene, screenManager, travelPrice);
			
			_instance.Play(data);

			Statistics.BattleIsShownToUser();
			
			ErrorHandler.Instance.GetState().BattleControllerInited();
		}

		public bool IsReplay()
		{
			if (!IsInBattle())
			{
				Log.Logger.Error("BattleController.GetBattleData not in battle");
				// Returns false when no battle is active, so callers cannot tell that case apart
				// from a non-replay.
				return false;
			}

			return _instance.GetData().IsReplay;
		}

		public BattleType GetCurrentBattleType()
		{
			if (!IsInBattle())
			{
				Log.Logger.Error("BattleController.GetCurrentBattleType not in battle");
				return BattleType.UNKNOWN_BATTLE_TYPE;
			}

			return _instance.GetData().InitialState.BattleType;
		}

		public void ClearBattle()
		{
			if (!IsInBattle())
			{
				return;
			}

			_instance.Dispose();
			_instance = null;
		}
	}
}
