// Stand-in for the game's server (not the real product): the trophies in the settings package,
// and each player's trophies and pedestals, sent after the location and changed by the trophy
// requests.
using System.Collections.Generic;
using System.Linq;

namespace Server
{
    public partial class GameServer
    {
        // Settings section (field number of the package)
        private const int TrophySettingsSection = 77;
        // BaseRequest.Types.Type
        private const int RequestGetTrophyState = 231;
        private const int RequestPutTrophyOnPedestal = 232;
        private const int RequestRemoveTrophyFromPedestal = 233;
        private const int RequestClaimAllTrophiesGrades = 234;
        // BaseResponse.Types.Type
        private const int ResponseTrophyState = 96;
        private const int ResponseTrophyStateChanges = 248;
        // Extension fields
        private const int TrophyStateResponseField = 175;
        private const int PutTrophyOnPedestalRequestField = 981;
        private const int RemoveTrophyFromPedestalRequestField = 982;
        // The stand-in's trophies: a new player has won the first trophy (not yet claimed) and
        // has an open pedestal and a closed one.
        public const int FirstTrophyId = 1;
        public const int OpenPedestalId = 1;
        public const int ClosedPedestalId = 2;

        private readonly Dictionary<int, PlayerTrophies> _trophies = new Dictionary<int, PlayerTrophies>();

        /// <summary>
        /// TrophySettings: trophies 1 (id 1, place 5, grades 6: grade 1, counter limit 2, name 3,
        /// description 4, icon 5, model 6, rarity 7, condition 8), pedestals 2 (id 1, unlock type 3).
        /// </summary>
        public static void WriteTrophySettings(WireWriter package)
        {
            package.Message(TrophySettingsSection, new WireWriter()
                    .Message(1, new WireWriter()
                            .Int(1, FirstTrophyId)
                            .Int(5, 1)
                            .Message(6, new WireWriter()
                                    .Int(1, 1)
                                    .Int(2, 1)
                                    .String(3, "LID.Trophy.FirstVictory")
                                    .String(4, "LID.Trophy.FirstVictory.Description")
                                    .String(5, "trophyFirstVictory")
                                    .String(6, "FirstVictory")
                                    .Int(7, 1)
                                    .String(8, "LID.Trophy.FirstVictory.Condition")))
                    .Message(2, new WireWriter().Int(1, OpenPedestalId).Int(3, 0))
                    .Message(2, new WireWriter().Int(1, ClosedPedestalId).Int(3, 1)));
        }

        /// <summary>
        /// The answers to a trophy request, or null when the request is none of them.
        /// </summary>
        private List<WireWriter> AnswerTrophies(Player player, int type, int number, WireMessage request)
        {
            PlayerTrophies state = GetTrophies(player);
            switch (type)
            {
                case RequestGetTrophyState:
                    return new List<WireWriter> { TrophyState(player, ResponseTrophyState, number) };
                case RequestPutTrophyOnPedestal:
                    WireMessage put = request.GetMessage(PutTrophyOnPedestalRequestField);
                    int trophyId = (int) put.GetInt(1);
                    int pedestalId = (int) put.GetInt(2);
                    if (!state.Claimed.ContainsKey(trophyId) || !state.Pedestals.TryGetValue(pedestalId, out PedestalState pedestal) || !pedestal.IsOpen)
                    {
                        return Fail(number, "trophy can't be put there");
                    }
                    foreach (PedestalState other in state.Pedestals.Values.Where(p => p.TrophyId == trophyId))
                    {
                        other.TrophyId = null;
                    }
                    pedestal.TrophyId = trophyId;
                    break;
                case RequestRemoveTrophyFromPedestal:
                    int removed = (int) request.GetMessage(RemoveTrophyFromPedestalRequestField).GetInt(1);
                    foreach (PedestalState other in state.Pedestals.Values.Where(p => p.TrophyId == removed))
                    {
                        other.TrophyId = null;
                    }
                    break;
                case RequestClaimAllTrophiesGrades:
                    foreach (int id in state.Claimed.Keys.ToList())
                    {
                        state.Claimed[id] = true;
                    }
                    break;
                default:
                    return null;
            }
            return new List<WireWriter> { TrophyState(player, ResponseTrophyStateChanges, number) };
        }

        /// <summary>
        /// TrophyStateResponse (175): TrophiesInfo 1 (trophies 1: id 1, grade 2, receive time 3,
        /// progress 4, claimed 5; pedestals 2: id 1, trophy 2, open 3).
        /// </summary>
        private WireWriter TrophyState(Player player, int responseType, int number)
        {
            PlayerTrophies state = GetTrophies(player);
            WireWriter info = new WireWriter();
            foreach (KeyValuePair<int, bool> trophy in state.Claimed)
            {
                info.Message(1, new WireWriter().Int(1, trophy.Key).Int(2, 1).Int(3, player.RegistrationTime).Int(4, 1).Bool(5, trophy.Value));
            }
            foreach (PedestalState pedestal in state.Pedestals.Values)
            {
                WireWriter entry = new WireWriter().Int(1, pedestal.Id);
                if (pedestal.TrophyId.HasValue)
                {
                    entry.Int(2, pedestal.TrophyId.Value);
                }
                info.Message(2, entry.Bool(3, pedestal.IsOpen));
            }
            return Header(responseType, number).Message(TrophyStateResponseField, new WireWriter().Message(1, info));
        }

        private PlayerTrophies GetTrophies(Player player)
        {
            PlayerTrophies state;
            if (!_trophies.TryGetValue(player.GameId, out state))
            {
                state = new PlayerTrophies();
                state.Claimed[FirstTrophyId] = false;
                state.Pedestals[OpenPedestalId] = new PedestalState { Id = OpenPedestalId, IsOpen = true };
                state.Pedestals[ClosedPedestalId] = new PedestalState { Id = ClosedPedestalId, IsOpen = false };
                _trophies[player.GameId] = state;
            }
            return state;
        }

        private class PlayerTrophies
        {
            public readonly SortedDictionary<int, bool> Claimed = new SortedDictionary<int, bool>();
            public readonly SortedDictionary<int, PedestalState> Pedestals = new SortedDictionary<int, PedestalState>();
        }

        private class PedestalState
        {
            public int Id;
            public int? TrophyId;
            public bool IsOpen;
        }
    }
}
