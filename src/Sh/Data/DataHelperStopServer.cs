/*
 * Reads a settings message for server shutdown through a message wrapper and exposes its
 * battle-stop and alert intervals and a per-country time shift.
 */
using System.Linq;
using JetBrains.Annotations;


namespace Sh.Data{
	public class DataHelperStopServer : IDataHelperElement{
		readonly IMessageWrapper<Settings.ServerStopMessageSettings> _data;


		public DataHelperStopServer(){
			_data = MessagesReaderFactory.CreateForMessage(Settings.ServerStopMessageSettings.DefaultInstance, 986u);
		}


		public void SetDataReader(LazyCodedInputStreamReader reader){
			_data.SetDataReader(reader);
		}


		public void Clear(){
			_data.Clear();
		}
		
		
		public int GetBattleStopTimeInterval(){
			return _data.GetMessage().TimeToStopBattles;
		}


		// ReSharper disable once UnusedMember.Global
		public int GetShowAlertTimeInterval(){
			return _data.GetMessage().TimeToShowAlertWindow;
		}


		/// <summary>
		/// A null code returns 0 without reading the message. Otherwise it takes the first shift
		/// entry whose country list holds the code by exact string match, so a code listed under
		/// two entries gets the earlier one's shift, and an unlisted code gets 0.
		/// </summary>
		public int GetTimeShiftForCountry([CanBeNull] string countryCode){
			if (countryCode == null){
				return 0;
			}
			
			var list = _data.GetMessage().GmtShiftsList;
			
			var val = list.FirstOrDefault(item => item.CountriesList.Contains(countryCode));
			return val != null ? val.Shift : 0;
		}
	}
}
