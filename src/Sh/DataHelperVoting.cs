/*
 * Looks up voting entries by id. Each raw Voting message, read from its section of the shared data
 * reader, is wrapped once in a VotingData and the wrappers are cached.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.Settings;


namespace Sh
{
	public class DataHelperVoting : IDataHelperElement
	{
		public DataHelperVoting()
		{
			_voteData = MessagesReaderFactory.CreateForRepeated< Voting >( Voting.DefaultInstance, 954U );
		}

		private List< VotingData > VoteSettingsList
		{
			get
			{
				// The wrapper list is built on first use, and Clear sets it back to null, so the
				// next access builds it again from the current data.
				if ( _voteSettingsListTmp == null )
				{
					_voteSettingsListTmp = new List< VotingData >();
					var voteSettings = _voteData.GetCollection();
					_voteSettingsListTmp.Clear();
					for ( int i = 0; i < voteSettings.Count; i++ )
					{
						_voteSettingsListTmp.Add( new VotingData( voteSettings[ i ] ) );
					}
				}
				return _voteSettingsListTmp;
			}
		}

		public void SetDataReader(LazyCodedInputStreamReader reader)
		{
			_voteData.SetDataReader( reader );
		}

		public void Clear()
		{
			_voteData.Clear();
			_voteSettingsListTmp = null;
		}

		public VotingData GetVoteSetting(int id)
		{
			// Returns the first wrapper with the id, or null when none matches.
			return VoteSettingsList.FirstOrDefault( ( VotingData i ) => i.Id == id );
		}

		private readonly IMessagesCollection< Voting > _voteData;

		private List< VotingData > _voteSettingsListTmp;
	}
}
