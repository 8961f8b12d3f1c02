/*
 * Wraps a server crusade opponent, building one unit wrapper per server unit when constructed.
 * Name, level, battle index and clan are read straight from the server message, while unit health
 * changes through the update methods. Power is the sum of the units' power, and the opponent
 * counts as beaten once every unit is dead.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.ServerInteraction;
using Sh.Settings;

namespace Sh.Crusade
{
    /// <summary>
    /// An enemy of the crusade: its units with their live health, the reward of its battle and
    /// the replay of the battle against it (0 when none).
    /// </summary>
    public class CrusadeOpponentWrapper
    {
        private readonly CrusadeOpponent _opponent;

        public CrusadeOpponentWrapper(CrusadeOpponent opponent, RewardPack reward, bool isSpecialReward, bool isTopReward, long replayId)
        {
            _opponent = opponent;
            Reward = reward;
            IsSpecialReward = isSpecialReward;
            IsTopReward = isTopReward;
            ReplayId = replayId;
            // The units are built once here, and each one carries the opponent's name. Later
            // health updates change these same objects.
            Units = opponent.UnitsList
                .Select(u => new CrusadeUnitWrapper(u.Id, opponent.Name, u.Unit, u.AbilitiesList, u.Mercenary))
                .ToList();
        }

        public int BattleNum => _opponent.Index;

        public string Name => _opponent.Name;

        public int Level => _opponent.Level;

        /// <summary>
        /// A missing clan gives null instead of the message's default clan.
        /// </summary>
        public ClanInfo Clan => _opponent.HasClan ? _opponent.Clan : null;

        /// <summary>
        /// Summed again on every read, so it follows the units' current state.
        /// </summary>
        public int Power => Units.Sum(u => u.Power);

        public RewardPack Reward { get; private set; }

        public bool IsSpecialReward { get; private set; }

        public bool IsTopReward { get; private set; }

        public long ReplayId { get; private set; }

        public List<CrusadeUnitWrapper> Units { get; private set; }

        public bool IsBeaten()
        {
            // All is true on an empty list, so an opponent with no units counts as beaten.
            return Units.All(u => u.IsDead);
        }

        public void SetAllUnitsDead()
        {
            foreach (CrusadeUnitWrapper unit in Units)
            {
                unit.UpdateHealth(0);
            }
        }

        public void UpdateUnits(IEnumerable<CrusadeUnitState> states)
        {
            foreach (CrusadeUnitState state in states)
            {
                // States for unit ids this opponent lacks are skipped. Units with no state in the
                // list keep their health.
                CrusadeUnitWrapper unit = Units.FirstOrDefault(u => u.Id == state.UnitId);
                if (unit != null)
                {
                    unit.UpdateHealth((int) state.UnitHealth);
                }
            }
        }

        public void UpdateReplay(long replayId)
        {
            ReplayId = replayId;
        }
    }
}
