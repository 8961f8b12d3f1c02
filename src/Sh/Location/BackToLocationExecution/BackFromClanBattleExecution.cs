namespace Sh.Location.BackToLocationExecution {
	
	/// <summary>
	/// Переход к клановому бою с локации
	/// </summary>
	public class BackFromClanBattleExecution: IBackToLocationExecution{

		public void Execute() {
			// Does nothing when no clan war is active, so the player simply stays on the location.
			if (!Main.Instance.Session.ClanManager.ClanWars.ShortInfo.IsClanWarActive()) {
				return;
			}

			// Dialogs are closed before the state change so none stay above the clan war map.
			Main.Instance.GuiManager.CloseActiveDialogs();
			// The war id is read from the current short info at run time, not stored when the
			// execution is created.
			Game.Instance.Location.SetState(new LocationState.MainStateClanWarMap(Main.Instance.Session.ClanManager.ClanWars.ShortInfo.ClanWarId));
		}

		/// <summary>
		/// Высокий приоритет - всегда выполнеяем возвращение на кланбой, если переходили с него
		/// </summary>
		public int GetPriority() {
			return 1;
		}
	}
}
