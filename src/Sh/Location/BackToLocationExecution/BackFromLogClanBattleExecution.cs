namespace Sh.Location.BackToLocationExecution {
	
	/// <summary>
	/// Переход к клановому бою из лога клановых боев
	/// </summary>
	public class BackFromLogClanBattleExecution: IBackToLocationExecution{

		private readonly long _clanWarId;

		public BackFromLogClanBattleExecution(long clanWarId) {
			_clanWarId = clanWarId;
		}

		public void Execute() {
			// Dialogs are closed first, then the map of the stored war opens, even if that war is
			// no longer active.
			Main.Instance.GuiManager.CloseActiveDialogs();
			Game.Instance.Location.SetState(new LocationState.MainStateClanWarMap(_clanWarId));
		}

		/// <summary>
		/// Высокий приоритет - всегда выполнеяем возвращение на кланбои, если переходили с него
		/// </summary>
		public int GetPriority() {
			return 1;
		}
	}
}
