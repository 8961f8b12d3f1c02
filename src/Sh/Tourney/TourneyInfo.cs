using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Sh.Settings;
using Sh.Utils.Log;

namespace Sh.Tourney
{
	/// <summary>
	/// Client copy of a tournament: participants kept sorted by place and phases kept sorted by
	/// number.
	/// </summary>
	public class TourneyInfo
	{
		private int _version;

		private readonly List<TourneyPhaseInfo> _phases = new List<TourneyPhaseInfo>();
		private readonly List<TourneyParticipantInfo> _participants = new List<TourneyParticipantInfo>();
	
		public TourneyInfo()
		{
		}

		public void Load(ServerInteraction.TourneyInfo serverTourneyInfo)
		{
			// A full load replaces everything, so participants and phases are cleared before the
			// server lists are read.
			_participants.Clear();
			if (!serverTourneyInfo.ParticipantsNullOrEmpty)
			{
				foreach (ServerInteraction.TourneyParticipant participant in serverTourneyInfo.ParticipantsList)
				{
					_participants.Add(new TourneyParticipantInfo(participant));
				}
				// сортируем участников по месту в турнире
				_participants.Sort(TourneyParticipantInfo.SortByPlace);
			}
		
			// Phases are cleared before merging, so every phase here is built fresh against the
			// new participant list.
			_phases.Clear();
			if (!serverTourneyInfo.PhasesNullOrEmpty)
			{
				MergePhases(serverTourneyInfo.PhasesList);
			}

			_version = serverTourneyInfo.Version;
		}

		public void Merge(ServerInteraction.TourneyInfoChange data)
		{
			// мержим полные данные по фазе
			// обновляем за фазу все кол-во очков и места
			if (!data.ParticipantsNullOrEmpty)
			{
				foreach (var participantScore in data.ParticipantsList)
				{
					// Score changes can only update participants already known from a full load;
					// unknown ids are logged and skipped.
					TourneyParticipantInfo participant = _participants.FirstOrDefault(info => info.Id == participantScore.ParticipantId);

					if (participant == null)
					{
						Logger.Error("TourneyInfo.Merge no participant to merge");
						continue;
					}
				
					participant.Update(participantScore);
				}
			
				// сортируем участников по месту в турнире
				_participants.Sort(TourneyParticipantInfo.SortByPlace);
			
			}

			// мержим все фазы
			if (!data.PhasesNullOrEmpty)
			{
				MergePhases(data.PhasesList);
			}

			_version = data.Version;
		}

		private void MergePhases(ReadOnlyCollection<ServerInteraction.TourneyPhase> phasesList)
		{
			// нам нужны read only из-за того, что TourneyPhaseInfo не копирует все коллекции, а кеширует ссылки
			var participantsReadOnly = _participants.AsReadOnly();

			foreach (ServerInteraction.TourneyPhase tourneyPhase in phasesList)
			{
				// мержим текущую фазу или создаем новую
				TourneyPhaseInfo tourneyPhaseInfo = _phases.FirstOrDefault(info => info.Number == tourneyPhase.PhaseNum);

				if (tourneyPhaseInfo != null)
				{
					tourneyPhaseInfo.Merge(tourneyPhase, participantsReadOnly);
				}
				else
				{
					_phases.Add(new TourneyPhaseInfo(tourneyPhase, participantsReadOnly));
				}
			}
		
			// Sorting keeps the last element as the highest phase number, which GetLastPhase and
			// GetLastPhaseNumber rely on.
			_phases.Sort(TourneyPhaseInfo.SortByNumber);
		}

		public int GetTourneyVersion()
		{
			return _version;
		}
		

		// кол-во фаз вообще
		public int PhasesCount
		{
			get { return _phases.Count; }
		}

		// кол-во битв вообще
		public int BattlesCount
		{
			get
			{
				// Recounted across all phases on every read.
				return _phases.Sum(info => info.GetUnsortedBattles().Count());
			}
		}

		// кол-во участников
		public int ParticipantsCount
		{
			get { return _participants.Count; }
		}

		// последняя фаза
		public TourneyPhaseInfo GetLastPhase()
		{
			// Null when no phases are loaded yet.
			return _phases.Count == 0 ? null : _phases[_phases.Count - 1];
		}

		// все произошедшие битвы
		public ReadOnlyCollection<TourneyBattleInfo> GetUnsortedBattles()
		{
			return _phases.SelectMany(info => info.GetUnsortedBattles()).ToList().AsReadOnly();
		}

		// получить все битвы в последней фазе
		public IEnumerable<TourneyBattleInfo> GetBattlesInLastPhase()
		{
			if (_phases.Count <= 0)
			{
				return new List<TourneyBattleInfo>();
			}
			
			return _phases[_phases.Count - 1].GetUnsortedBattles();
		}

		// атаковал ли игрок данного участника
		public bool PlayerHadAttackedParticipant(int participantId)
		{
			return GetPlayerAttackInfo(participantId) != null;
		}

		// напал ли любой участник на последней фазе на данного участника
		public bool ParticipantHadAttackedInLastPhase(int participantId)
		{
			return GetBattlesInLastPhase().Any(battleInfo => battleInfo.AttackerId == participantId);
		}

		// данные об атаке, когда игрок нападает на участника
		private TourneyBattleInfo GetPlayerAttackInfo(int participantId)
		{
			// Returns the session player's first attack on this participant, searching phases in
			// number order; null if there was none.
			return 
				_phases.
					Select(tourneyPhaseInfo => tourneyPhaseInfo.GetUnsortedBattles().
						FirstOrDefault(battleInfo => battleInfo.DefenderId == participantId && battleInfo.AttackerId == Game.Id)).
					FirstOrDefault(battle => battle != null);
		}

		// данные об участнике, который является сессионным игроком
		public TourneyParticipantInfo GetPlayer()
		{
			return _participants.FirstOrDefault(info => info.IsMe());
		}
		
		// место игрока
		public int GetPlayerPlace()
		{
			var player = GetPlayer();

			if (player == null)
			{
				Logger.Error("TourneyInfo.GetPlayerPlace no player in participants");
				// -1 marks that the session player is not among the participants.
				return -1;
			}
			
			return player.Place;
		}

		// последний номер фазы
		public int GetLastPhaseNumber()
		{
			// Zero when no phases are loaded.
			return _phases.Count <= 0 ? 0 : _phases[_phases.Count - 1].Number;
		}

		// результат атаки для данного участника
		public BattleResultType GetPlayerAttackResult(int participantId)
		{
			var battleInfo = GetPlayerAttackInfo(participantId);

			if (battleInfo == null)
			{
				Logger.Error("TourneyInfo.GetPlayerAttackResult player did not attacked this participant");
				// With no recorded attack, the result is reported as defeat after logging the
				// error.
				return BattleResultType.DEFEAT;
			}
			
			
			return battleInfo.Result;
		}

		// участник на данном месте
		public TourneyParticipantInfo GetParticipantAtPlace(int place)
		{
			TourneyParticipantInfo participantInfo = _participants.FirstOrDefault(info => info.Place == place);

			if (participantInfo == null)
			{
				Logger.Error("TourneyInfo.GetParticipantAtPlace wrong place");
				return null;
			}

			return participantInfo;
		}

		// кол-во боев, которые провел игрок
		public int GetPlayerBattlesCount()
		{
			return GetUnsortedBattles().Count(info => info.AttackerId == Game.Id);
		}
	}
}
