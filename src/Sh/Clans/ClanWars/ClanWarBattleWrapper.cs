using Sh.ServerInteraction;

namespace Sh.Clans.ClanWars
{
    /// <summary>
    /// One battle at a clan war point: the two participants and when it starts.
    /// </summary>
    public class ClanWarBattleWrapper
    {
        private readonly ClanWarBattle.Types.BattleInfo _info;

        public ClanWarBattleWrapper(ClanWarBattle.Types.BattleInfo info)
        {
            _info = info;
        }

        public int Participant1 => _info.Participant1;

        public int Participant2 => _info.Participant2;

        public int StartTime => _info.StartTime;
    }
}
