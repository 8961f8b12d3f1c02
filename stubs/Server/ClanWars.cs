// Stand-in for the game's server (not the real product): the clan wars. The client has no request
// that starts a search for a war, so here every clan is matched at once: from its founding it is in
// a war whose members place their squads on a small map and write in the war's chat; when the
// squads' time is over the war is fought out and goes to the clan's history, its reward to be
// handed out, and the next begins.
using System.Collections.Generic;

namespace Server
{
    public partial class GameServer
    {
        // BaseRequest.Types.Type
        private const int RequestPlaceClanWarSquad = 275;
        private const int RequestSendClanWarChatMessage = 290;
        private const int RequestGiveOutClanWarReward = 281;
        private const int GiveOutClanWarRewardRequestField = 608;
        // BaseClanEvent.Types.Type GIVE_OUT_CLAN_WAR_REWARD and its extension field
        private const int ClanEventGiveOutReward = 14;
        private const int GiveOutRewardEventField = 112;
        // ClanMemberRewardStatus: the member may get a reward
        private const int RewardReadyForCollect = 1;
        // A fought war's reward: one chest (index 0) of gold
        private const int ClanWarRewardId = 1;
        private const int ClanWarRewardGold = 100;
        // BaseResponse.Types.Type
        private const int ResponseClanWarChatMessages = 133;
        // PlaceClanWarSquadRequest's extension field, and ClanWarIdRequest's
        private const int PlaceClanWarSquadRequestField = 604;
        private const int ClanWarIdRequestField = 920;
        // ClanWarsOperationResult
        private const int ClanWarSuccess = 1;
        private const int ClanWarNoClan = 2;
        private const int ClanWarConcurrentChanges = 9;
        // ShortClanWarState.Types.ActiveClanWarState: the squads are being placed
        private const int ClanWarStateManagement = 2;
        // Wars' ids start past this
        private const long ClanWarIds = 1000;
        // ClanWarActivityType: a squad taking part
        private const int ActivityParticipate = 0;
        // The war map's points: name, icon, activity resource, squad slots
        private static readonly string[] ClanWarPointNames = { "Fort", "Mill", "Bridge" };
        private const int ClanWarPointActivity = 30;
        private const int ClanWarPointSlots = 3;

        // How long the squads are placed before a war is fought out (a day; a test may shorten it).
        public static int ClanWarManagementSeconds = 24 * 3600;

        private readonly Dictionary<int, ClanWar> _clanWars = new Dictionary<int, ClanWar>();
        private readonly Dictionary<long, ClanWar> _clanWarsById = new Dictionary<long, ClanWar>();
        private long _lastClanWarId = ClanWarIds;

        /// <summary>
        /// The clan's war now running: the first starts with the clan; once its squads' time is
        /// over it is fought out at once (each placed squad scores its point's activity) and goes
        /// to the clan's history, and the next war starts.
        /// </summary>
        private ClanWar GetClanWar(Clan clan)
        {
            ClanWar war;
            if (_clanWars.TryGetValue(clan.Id, out war) && Now() < war.FinishTime)
            {
                return war;
            }
            if (war != null)
            {
                war.Score = war.Squads.Count * ClanWarPointActivity;
                war.Finished = true;
                clan.WarHistory.Add(war);
            }
            war = new ClanWar { Id = ++_lastClanWarId, Clan = clan, StartTime = Now(), FinishTime = Now() + ClanWarManagementSeconds };
            _clanWars[clan.Id] = war;
            _clanWarsById[war.Id] = war;
            return war;
        }

        private ClanWar FindClanWar(long clanWarId, out Clan clan)
        {
            ClanWar war;
            clan = null;
            if (!_clanWarsById.TryGetValue(clanWarId, out war) || !_clans.ContainsKey(war.Clan.Id))
            {
                return null;
            }
            clan = war.Clan;
            GetClanWar(clan);
            return war;
        }

        /// <summary>
        /// ClanWarsHistoryResponse: the player's clan's fought wars, newest first (the war 1, the
        /// clans' places 2 (clan 1, place 2), its end 3, the rating 4 and resource 5 it won).
        /// </summary>
        private WireWriter ClanWarsHistory(Player player, int number)
        {
            WireWriter history = new WireWriter();
            Clan clan;
            if (_clansByMember.TryGetValue(player.GameId, out clan))
            {
                GetClanWar(clan);
                for (int i = clan.WarHistory.Count - 1; i >= 0; i--)
                {
                    ClanWar war = clan.WarHistory[i];
                    history.Message(1, new WireWriter()
                            .Int(1, war.Id)
                            .Message(2, new WireWriter().Bytes(1, clan.Info()).Int(2, 1))
                            .Int(3, war.FinishTime)
                            .Int(4, war.Score)
                            .Int(5, war.Score));
                }
            }
            return Header(ResponseClanWarHistory, number).Message(ClanWarsHistoryResponseField, history);
        }

        /// <summary>
        /// ShortClanWarState: the phase 1, when it ends 2, the war 3, whether the player's squad is on the map 4.
        /// </summary>
        private WireWriter ShortClanWarState(Player player)
        {
            Clan clan;
            if (!_clansByMember.TryGetValue(player.GameId, out clan))
            {
                return new WireWriter().Int(1, ClanWarStateNo);
            }
            ClanWar war = GetClanWar(clan);
            return new WireWriter()
                    .Int(1, ClanWarStateManagement)
                    .Int(2, war.FinishTime)
                    .Int(3, war.Id)
                    .Bool(4, war.Squads.ContainsKey(player.GameId));
        }

        /// <summary>
        /// The war's map (ClanWarStateResponse: result 1, state 2, version 3): its id 1, points 2
        /// (id 1, name 2, icon 3, activity 4, slots 5, battles over 8), clans 3, the management phase's state 4 (participants 1, squads 2) and, once fought
        /// out, its result 6; a war nobody knows is NO_GROUP.
        /// </summary>
        private WireWriter ClanWarState(Player player, int number, long clanWarId)
        {
            Clan clan;
            ClanWar war = FindClanWar(clanWarId, out clan);
            if (war == null)
            {
                return Header(ResponseClanWarState, number).Message(ClanWarStateResponseField, new WireWriter().Int(1, ClanWarNoGroup));
            }
            WireWriter state = new WireWriter().Int(1, war.Id);
            for (int point = 1; point <= ClanWarPointNames.Length; point++)
            {
                state.Message(2, new WireWriter()
                        .Int(1, point)
                        .String(2, "LID.ClanWars.Point." + ClanWarPointNames[point - 1])
                        .String(3, "clanWarPoint" + ClanWarPointNames[point - 1])
                        .Int(4, ClanWarPointActivity)
                        .Int(5, ClanWarPointSlots)
                        .Message(8, new WireWriter().Bool(2, war.Finished)));
            }
            state.Bytes(3, clan.Info());
            WireWriter editorState = new WireWriter();
            foreach (Player member in clan.Members)
            {
                editorState.Message(1, Character(member, ClanMember(clan, member)));
            }
            foreach (KeyValuePair<int, int[]> squad in war.Squads)
            {
                editorState.Message(2, ClanWarSquad(squad.Key, squad.Value));
            }
            state.Message(4, editorState);
            if (war.Finished)
            {
                // FinishedState: the result 2 (ClanScore: place 1, clan 2, activity scores 3 and
                // resources 4: type 1, value 2), the player's squad's point 3.
                WireWriter score = new WireWriter().Int(1, ActivityParticipate).Int(2, war.Score);
                int[] place;
                state.Message(6, new WireWriter()
                        .Message(2, new WireWriter().Message(1, new WireWriter()
                                .Int(1, 1)
                                .Bytes(2, clan.Info())
                                .Message(3, score)
                                .Message(4, score)))
                        .Int(3, war.Squads.TryGetValue(player.GameId, out place) ? place[0] : -1));
            }
            return Header(ResponseClanWarState, number).Message(ClanWarStateResponseField, new WireWriter()
                    .Int(1, ClanWarSuccess)
                    .Message(2, state)
                    .Int(3, war.Version));
        }

        /// <summary>
        /// The map's changes since a version: here every squad as it stands now.
        /// </summary>
        private WireWriter ClanWarChanges(int number, long clanWarId)
        {
            Clan clan;
            ClanWar war = FindClanWar(clanWarId, out clan);
            return war == null
                    ? Header(ResponseClanWarStateChanges, number).Message(ClanWarStateChangesResponseField, new WireWriter().Int(1, ClanWarNoGroup))
                    : ClanWarChangesResponse(number, ClanWarSuccess, war, war.Squads.Keys);
        }

        /// <summary>
        /// A member places their squad (the units they chose) in a free slot of a point of the
        /// running war; a squad already on the map moves there.
        /// </summary>
        private WireWriter PlaceClanWarSquad(Player player, int number, WireMessage placeRequest)
        {
            Clan clan;
            if (!_clansByMember.TryGetValue(player.GameId, out clan))
            {
                return Header(ResponseClanWarStateChanges, number).Message(ClanWarStateChangesResponseField, new WireWriter().Int(1, ClanWarNoClan));
            }
            ClanWar war = GetClanWar(clan);
            int point = (int) placeRequest.GetInt(2);
            int slot = (int) placeRequest.GetInt(3);
            bool taken = false;
            foreach (KeyValuePair<int, int[]> squad in war.Squads)
            {
                taken |= squad.Key != player.GameId && squad.Value[0] == point && squad.Value[1] == slot;
            }
            if (taken || point < 1 || point > ClanWarPointNames.Length || slot < 0 || slot >= ClanWarPointSlots)
            {
                return ClanWarChangesResponse(number, ClanWarConcurrentChanges, war, new int[0]);
            }

            war.Squads[player.GameId] = new[] { point, slot };
            war.Version++;
            return ClanWarChangesResponse(number, ClanWarSuccess, war, new[] { player.GameId });
        }

        /// <summary>
        /// A message to the chat of the member's war; the sender gets it back.
        /// </summary>
        private WireWriter SendClanWarChatMessage(Player player, int number, WireMessage sendRequest)
        {
            WireWriter response = new WireWriter();
            Clan clan;
            if (_clansByMember.TryGetValue(player.GameId, out clan))
            {
                byte[] message = ChatMessage(player, sendRequest);
                GetClanWar(clan).Chat.Add(message);
                response.Bytes(1, message);
            }
            return Header(ResponseClanWarChatMessages, number).Message(ChatMessagesResponseField, response);
        }

        /// <summary>
        /// A fought war's rewards (ClanRewardState.Period): its start 1, the chest won 2, the
        /// rewards 3 (id 1, reward 2, the member given it 3) and who may get them 4 (the members
        /// whose squads took part: game id 1, status 2).
        /// </summary>
        private WireWriter ClanWarRewardPeriod(Clan clan, ClanWar war)
        {
            WireWriter reward = new WireWriter().Int(1, ClanWarRewardId).Message(2, GoldReward(ClanWarRewardGold));
            Player owner = war.RewardOwner == 0 ? null : clan.Members.Find(member => member.GameId == war.RewardOwner);
            if (owner != null)
            {
                reward.Message(3, Character(owner, null));
            }
            WireWriter period = new WireWriter().Int(1, war.StartTime).Int(2, 0).Message(3, reward);
            foreach (int member in war.Squads.Keys)
            {
                period.Message(4, new WireWriter().Int(1, member).Int(2, RewardReadyForCollect));
            }
            return period;
        }

        /// <summary>
        /// A member with the right hands the last fought war's reward to a member whose squad took
        /// part; the gold goes to that member's castle and the clan gets the event.
        /// </summary>
        private List<WireWriter> GiveOutClanWarReward(Player player, int number, WireMessage giveRequest)
        {
            Clan clan;
            if (!_clansByMember.TryGetValue(player.GameId, out clan))
            {
                return new List<WireWriter> { ClanOperationResult(number, ClanPlayerHasNoClan) };
            }
            GetClanWar(clan);
            ClanWar war = clan.WarHistory.FindLast(item => item.StartTime == (int) giveRequest.GetInt(1));
            int memberId = (int) giveRequest.GetInt(3);
            Player member = clan.Members.Find(item => item.GameId == memberId);
            if (member == null || war == null || !war.Squads.ContainsKey(memberId))
            {
                return new List<WireWriter> { ClanOperationResult(number, ClanCouldNotFindPlayer) };
            }
            if (clan.Roles[player.GameId] != ClanRoleHead || war.RewardOwner != 0 || giveRequest.GetInt(2) != ClanWarRewardId)
            {
                return new List<WireWriter> { ClanOperationResult(number, ClanNotEnoughRights) };
            }

            war.RewardOwner = memberId;
            GetLocation(member).Add(LocationGold, ClanWarRewardGold);
            byte[] clanEvent = new WireWriter()
                    .Int(1, ++_lastClanEventId)
                    .Int(2, Now())
                    .Int(3, ClanEventGiveOutReward)
                    .Message(GiveOutRewardEventField, new WireWriter()
                            .Int(1, ClanWarRewardId)
                            .Int(2, war.StartTime)
                            .Int(3, memberId)
                            .Message(4, GoldReward(ClanWarRewardGold)))
                    .ToArray();
            AddClanEvent(clan, player, clanEvent);
            return new List<WireWriter> { ClanOperationResult(number, ClanSuccess), ClanEvents(clan, number, clanEvent) };
        }

        /// <summary>
        /// ClanWarStateChangesResponse: result 1, changes 2 (the war 1, its changed squads 2), version 3.
        /// </summary>
        private static WireWriter ClanWarChangesResponse(int number, int result, ClanWar war, IEnumerable<int> changedSquads)
        {
            WireWriter changes = new WireWriter().Int(1, war.Id);
            foreach (int characterId in changedSquads)
            {
                changes.Message(2, ClanWarSquad(characterId, war.Squads[characterId]));
            }
            return Header(ResponseClanWarStateChanges, number).Message(ClanWarStateChangesResponseField, new WireWriter()
                    .Int(1, result)
                    .Message(2, changes)
                    .Int(3, war.Version));
        }

        /// <summary>
        /// ClanWarSquad: the member 1, point 2, slot 3.
        /// </summary>
        private static WireWriter ClanWarSquad(int characterId, int[] place)
        {
            return new WireWriter().Int(1, characterId).Int(2, place[0]).Int(3, place[1]);
        }

        private class ClanWar
        {
            public long Id;
            public int StartTime;
            // Who was given the war's reward (game id), 0 while nobody.
            public int RewardOwner;
            public Clan Clan;
            public bool Finished;
            public int Score;
            public int FinishTime;
            public int Version = 1;
            // The placed squads: member's game id -> point and slot.
            public readonly Dictionary<int, int[]> Squads = new Dictionary<int, int[]>();
            public readonly List<byte[]> Chat = new List<byte[]>();
        }
    }
}
