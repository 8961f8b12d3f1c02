/*
 * Combines one server battle record with the participant objects already resolved for its attacker
 * and defender and the number of its phase, and exposes read-only views of them. Battle identity
 * is taken from the server record, not from object references, so a fresh server message can be
 * matched against a battle already held.
 */
using JetBrains.Annotations;
using Sh.Settings;

namespace Sh.Tourney
{
	public class TourneyBattleInfo
	{
		// данные, полученные с сервера
		// по ним можем сравнивать объекты
		private readonly Sh.ServerInteraction.TourneyBattle _data;
		
		/// <summary>
		/// Supplied by the caller; AttackerId and DefenderId read their ids from these objects,
		/// while IsSame compares the ids inside the server record.
		/// </summary>
		private readonly TourneyParticipantInfo _attacker;
		private readonly TourneyParticipantInfo _defender;

		private readonly int _phaseNumber;
		
		public TourneyBattleInfo(ServerInteraction.TourneyBattle data, 
			[NotNull] TourneyParticipantInfo attacker, 
			[NotNull] TourneyParticipantInfo defender,
			int phaseNumber)
		{
			
			_data = data;
			_attacker = attacker;
			_defender = defender;
			_phaseNumber = phaseNumber;
		}

		public int AttackerId
		{
			get { return Attacker.Id; }
		}

		public int DefenderId
		{
			get { return Defender.Id; }
		}

		// вообще этот функционал для сравнения одинаковых битв, когда сервер что то пришлет
		// и нам надо понять применяется ли этот объект к нашему
		public bool IsSame(ServerInteraction.TourneyBattle serverInfo)
		{
			
			// Two battles match when attacker id, defender id and battle time agree; result, score
			// and replay fields are not compared, so an updated record of the same battle still
			// matches.
			return _data.AttackerId == serverInfo.AttackerId
			       && _data.DefenderId == serverInfo.DefenderId
			       && _data.BattleTime == serverInfo.BattleTime;
		}

		public bool IsSame(TourneyBattleInfo battleInfo)
		{
			return IsSame(battleInfo._data);
		}

		public BattleResultType Result
		{
			get { return _data.Result; }
		}

		public TourneyParticipantInfo Attacker
		{
			get { return _attacker; }
		}

		public TourneyParticipantInfo Defender
		{
			get { return _defender; }
		}

		public int Score
		{
			get { return _data.AttackerScore; }
		}

		public long ReplayId
		{
			get { return _data.ReplayId; }
		}

		public int PhaseNumber
		{
			get { return _phaseNumber; }
		}

		public int BattleTime
		{
			get { return _data.BattleTime; }
		}

		public bool IsReplayAvailable()
		{
			// Needs both a nonzero replay id and the client-support flag; a record with ReplayId 0
			// gives false whatever the flag says.
			return _data.ReplayId != 0 && _data.SupportedByClient;
		}
		
		public bool ContainsSessionOwner()
		{
			return AttackerId == Game.Id || DefenderId == Game.Id;
		}

	}
}
