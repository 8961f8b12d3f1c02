using System.Collections.Generic;
using System.Linq;
using Sh.ServerInteraction;

namespace Sh.Tourney.Seasons
{
	/// <summary>
	/// The leaders of a tourney season, updated in place from the server's lists.
	/// </summary>
	public class SeasonLeadersRecord
	{
		private IList<Leader> _leaders;

		public SeasonLeadersRecord(ISeasonLeadersWrapper wrapper)
		{
			Update(wrapper);
		}

		public void Update(ISeasonLeadersWrapper wrapper)
		{
			_leaders = wrapper == null ? new List<Leader>() : wrapper.CreateLeadersList();
		}

		public IList<Leader> Get()
		{
			return _leaders;
		}

		public Leader GetLeaderForPlace(int place)
		{
			return _leaders.FirstOrDefault(item => item.Place == place);
		}

		public bool ContainsPlayer(int gameId)
		{
			return GetPlayer(gameId) != null;
		}

		public Leader GetPlayer(int gameId)
		{
			return _leaders.FirstOrDefault(item => item.Character != null && item.Character.Id == gameId);
		}

		/// <summary>
		/// One row of the top: the player, his clan (null when clanless), place, score and the
		/// change of his place.
		/// </summary>
		public class Leader
		{
			public Leader(Character character, ClanInfo clan, int place, int score, int positionDif)
			{
				Character = character;
				Clan = clan;
				Place = place;
				Score = score;
				PositionDif = positionDif;
			}

			public Character Character { get; private set; }

			public ClanInfo Clan { get; private set; }

			public int Place { get; private set; }

			public int Score { get; private set; }

			public int PositionDif { get; private set; }
		}
	}
}
