namespace Sh.Location.BackToLocationExecution {
	
	/// <summary>
	/// Переход к карте с локации, с которой переходили в склянку. повыщает приоритет склянки над другими переходами
	/// </summary>
	public class BackFromScoutExecution: IBackToLocationExecution{

		private readonly int _lastZoneId;

		public BackFromScoutExecution(int zoneId) {
			_lastZoneId = zoneId;
		}

		public void Execute() {
			// Returns to the zone stored when the execution was created.
			Main.Instance.Session.TravelMap.ShowZoneMap(_lastZoneId);
		}

		/// <summary>
		/// Высокий приоритет - всегда выполнеяем возвращение в склянку
		/// </summary>
		public int GetPriority() {
			return 1;
		}
	}
}
