/*
 * Turns the server's season top into SeasonLeadersRecord rows. The record calls CreateLeadersList
 * on each update, and enumerating the wrapper builds a fresh list every time.
 */
using System.Collections;
using System.Collections.Generic;
using Sh.ServerInteraction;

namespace Sh.Tourney.Seasons
{
	/// <summary>
	/// The server's season top as leaders; places follow the order of the list, from 1.
	/// </summary>
	public class TourneySeasonLeadersWrapper : ISeasonLeadersWrapper
	{
		private readonly TourneySeasonLeaders _leaders;

		public TourneySeasonLeadersWrapper(TourneySeasonLeaders leaders)
		{
			_leaders = leaders;
		}

		public IList<SeasonLeadersRecord.Leader> CreateLeadersList()
		{
			var result = new List<SeasonLeadersRecord.Leader>();
			if (_leaders == null)
			{
				return result;
			}

			foreach (TopEntry entry in _leaders.LeadersList)
			{
				// result.Count is read before Add, so the first entry gets place 1 and the third
				// gets place 3. A player without clan info gets a null clan.
				result.Add(new SeasonLeadersRecord.Leader(entry.Player.Character,
					entry.Player.HasClanInfo ? entry.Player.ClanInfo : null, result.Count + 1, entry.Scores, entry.PositionDiff));
			}

			return result;
		}

		public IEnumerator GetEnumerator()
		{
			return CreateLeadersList().GetEnumerator();
		}
	}
}
