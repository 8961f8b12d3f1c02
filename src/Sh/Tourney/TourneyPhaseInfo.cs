/*
 * Builds a phase's battle list from server phases and binds each battle to the participant objects
 * it was given. Merge may run again for later copies of the same phase. Bound participants keep
 * their score and place updated as the tourney changes.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Sh.Utils.Log;

namespace Sh.Tourney
{
    /// <summary>
    /// One phase of the tourney and its battles. A merge adds the server's battles not yet known
    /// (see TourneyBattleInfo.IsSame); the participants list is the tourney's own, shared.
    /// </summary>
    public class TourneyPhaseInfo
    {
        private readonly List<TourneyBattleInfo> _battles = new List<TourneyBattleInfo>();

        public TourneyPhaseInfo(ServerInteraction.TourneyPhase phase, ReadOnlyCollection<TourneyParticipantInfo> participants)
        {
            Number = phase.PhaseNum;
            Merge(phase, participants);
        }

        public int Number { get; private set; }

        public void Merge(ServerInteraction.TourneyPhase phase, ReadOnlyCollection<TourneyParticipantInfo> participants)
        {
            foreach (ServerInteraction.TourneyBattle battle in phase.BattlesList)
            {
                // Checks every known battle, so merging the same phase twice adds nothing.
                if (_battles.Any(known => known.IsSame(battle)))
                {
                    continue;
                }
                TourneyParticipantInfo attacker = participants.FirstOrDefault(participant => participant.Id == battle.AttackerId);
                TourneyParticipantInfo defender = participants.FirstOrDefault(participant => participant.Id == battle.DefenderId);
                // A battle with either id missing from the participants is logged and dropped. It
                // was never stored, so a later merge with a fuller list can still add it.
                if (attacker == null || defender == null)
                {
                    Logger.Error("TourneyPhaseInfo.Merge battle of an unknown participant");
                    continue;
                }
                _battles.Add(new TourneyBattleInfo(battle, attacker, defender, Number));
            }
        }

        /// <summary>
        /// Battles come in the order they were added; callers sort them as needed.
        /// </summary>
        public IEnumerable<TourneyBattleInfo> GetUnsortedBattles()
        {
            return _battles;
        }

        public static int SortByNumber(TourneyPhaseInfo lhs, TourneyPhaseInfo rhs)
        {
            return lhs.Number.CompareTo(rhs.Number);
        }
    }
}
