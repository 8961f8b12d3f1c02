using Sh.Tourney.States;

namespace Sh.Location.BackToLocationExecution {
	/// <summary>
	/// Переход к турниру с локации
	/// </summary>
	public class BackFromTourneyExecution: IBackToLocationExecution{

		public void Execute() {
			ITourneyStateUiHelper tourneyUiHelper = Main.Instance.Session.TourneyManager.GetState().GetUiHelper();
			// The UI is opened only if the tourney's current state allows it; otherwise nothing
			// happens.
			if (tourneyUiHelper.CanDisplayInActiveDialog()) {
				tourneyUiHelper.TryOpenUi();
			}
		}

		/// <summary>
		/// Высокий приоритет - всегда выполнеяем возвращение в турнир, если переходили с турнира
		/// </summary>
		public int GetPriority() {
			return 1;
		}
	}
}
