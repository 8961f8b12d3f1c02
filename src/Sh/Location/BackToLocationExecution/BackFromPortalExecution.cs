namespace Sh.Location.BackToLocationExecution {
	
	/// <summary>
	/// Переход к карте с локации, с которой переходили к карте путешествий
	/// </summary>
	public class BackFromPortalExecution: IBackToLocationExecution{

		public void Execute() {
			// Opens the portal dialog over the location without closing other dialogs.
			Main.Instance.GuiManager.ShowDialog<UnityUI.Portal.PortalDialog>();
		}

		/// <summary>
		/// Высокий приоритет - всегда выполнеяем возвращение на карту путешествий, если переходили с карты путешествий
		/// </summary>
		public int GetPriority() {
			return 1;
		}
	}
}
