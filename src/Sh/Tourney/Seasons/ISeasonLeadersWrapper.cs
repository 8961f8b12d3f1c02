/*
 * Non-generic enumerable that also builds a list of SeasonLeadersRecord.Leader entries.
 */
using System.Collections;
using System.Collections.Generic;

namespace Sh.Tourney.Seasons
{
	public interface ISeasonLeadersWrapper : IEnumerable
	{
		IList<SeasonLeadersRecord.Leader> CreateLeadersList();
	}
}
