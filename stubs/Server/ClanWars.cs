// Stand-in for the game's server (not the real product): the clan wars. The client has no request
// that starts a search for a war, so here every clan is matched at once with a rival clan of the
// server's: from its founding it is in a war whose members place their squads on a small map and
// write in the war's chat; when the squads' time is over the squads fight the rival's for the
// points, then the war is fought out and goes to the clan's history, its reward to be handed out,
// and the next begins.
using System.Collections.Generic;
using System.Linq;

namespace Server
{
    public partial class GameServer
    {
        // BaseRequest.Types.Type
        private const int RequestPlaceClanWarSquad = 275;
        private const int RequestMoveClanWarSquad = 274;
        private const int RequestRemoveClanWarSquad = 276;
        private const int RequestLockClanWarMap = 277;
        private const int RequestCompleteEditingClanWarMap = 278;
        private const int RequestCancelEditingClanWarMap = 279;
        private const int RequestReplaceClanWarSquad = 289;
        // The extension fields of CompleteEditingClanWarMapRequest and ReplaceClanWarSquadRequest
        private const int CompleteEditingRequestField = 605;
        private const int ReplaceClanWarSquadRequestField = 921;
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
        private const int ResponseClanWarRating = 190;
        private const int ClanWarTopResponseField = 908;
        // The war top's path (GET, BaseRequest GET_CLAN_WAR_TOP in lower case)
        private const string ClanWarTopPath = "static/get_clan_war_top";
        // PlaceClanWarSquadRequest's extension field, and ClanWarIdRequest's
        private const int PlaceClanWarSquadRequestField = 604;
        private const int ClanWarIdRequestField = 920;
        // ClanWarsOperationResult
        private const int ClanWarSuccess = 1;
        private const int ClanWarNoClan = 2;
        private const int ClanWarNotEnoughRights = 7;
        private const int ClanWarMapLocked = 8;
        private const int ClanWarConcurrentChanges = 9;
        private const int ClanWarManagementFinished = 11;
        // ShortClanWarState.Types.ActiveClanWarState: the squads are being placed, the squads fight
        private const int ClanWarStateManagement = 2;
        private const int ClanWarStateFighting = 4;
        // Wars' ids start past this
        private const long ClanWarIds = 1000;
        // ClanWarActivityType: a squad taking part, a point won
        private const int ActivityParticipate = 0;
        private const int ActivityWinPoint = 2;
        // The rival clans' ids start past this; each holds every point with one squad of this many units.
        private const int RivalClanIds = 900000;
        private const int RivalSquadUnits = 1;
        // The war map's points: name, icon, activity resource, squad slots
        private static readonly string[] ClanWarPointNames = { "Fort", "Mill", "Bridge" };
        private const int ClanWarPointActivity = 30;
        private const int ClanWarPointSlots = 3;

        // How long the squads are placed before they fight (a day), and how long the battles last
        // (the settings' BattlesDuration); a test's own call ends a phase at once (EndClanWarPhase).
        private const int ClanWarManagementSeconds = 24 * 3600;
        private const int ClanWarFightingSeconds = 2 * 3600;

        private readonly Dictionary<int, ClanWar> _clanWars = new Dictionary<int, ClanWar>();
        private readonly Dictionary<long, ClanWar> _clanWarsById = new Dictionary<long, ClanWar>();
        private long _lastClanWarId = ClanWarIds;

        /// <summary>
        /// The clan's war now running: the first starts with the clan; once its squads' time is
        /// over they fight, and once the battles' time is over it is fought out and goes to the
        /// clan's history, and the next war starts.
        /// </summary>
        private ClanWar GetClanWar(Clan clan)
        {
            ClanWar war;
            if (_clanWars.TryGetValue(clan.Id, out war) && Now() < war.FightEnd)
            {
                return war;
            }
            if (war != null)
            {
                war.Score = ClanWarScore(war, clan.Id);
                war.Finished = true;
                clan.WarHistory.Add(war);
            }
            war = new ClanWar { Id = ++_lastClanWarId, Clan = clan, StartTime = Now(), FinishTime = Now() + ClanWarManagementSeconds };
            war.FightEnd = war.FinishTime + ClanWarFightingSeconds;
            // The rival's ClanInfo: its name 2, open to all 4, emblem 5, locale 9.
            string rivalName = "Rivals of " + clan.Name;
            war.Rival = new Clan(RivalClanIds + clan.Id, new WireWriter().String(2, rivalName).Int(4, 1)
                    .Message(5, new WireWriter().Int(1, 1).Int(2, 1).Int(3, 2).Int(4, 1)).Int(9, GlobalLocale).ToArray(), rivalName);
            _clanWars[clan.Id] = war;
            _clanWarsById[war.Id] = war;
            return war;
        }

        /// <summary>
        /// Test-only call: the clan's war goes on to its next phase now, from the squads' time to
        /// the battles or from the battles to fought out.
        /// </summary>
        public void EndClanWarPhase(int clanId)
        {
            lock (_lock)
            {
                ClanWar war = GetClanWar(_clans[clanId]);
                if (Now() < war.FinishTime)
                {
                    war.FinishTime = Now();
                    war.FightEnd = Now() + ClanWarFightingSeconds;
                }
                else
                {
                    war.FightEnd = Now();
                }
            }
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
                            .Message(2, new WireWriter().Bytes(1, clan.Info()).Int(2, ClanWarPlace(war, clan.Id)))
                            .Message(2, new WireWriter().Bytes(1, war.Rival.Info()).Int(2, ClanWarPlace(war, war.Rival.Id)))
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
            bool fighting = Now() >= war.FinishTime;
            return new WireWriter()
                    .Int(1, fighting ? ClanWarStateFighting : ClanWarStateManagement)
                    .Int(2, fighting ? war.FightEnd : war.FinishTime)
                    .Int(3, war.Id)
                    .Bool(4, war.Squads.ContainsKey(player.GameId));
        }

        /// <summary>
        /// The war's map (ClanWarStateResponse: result 1, state 2, version 3): its id 1, points 2
        /// (id 1, name 2, icon 3, activity 4, slots 5, battle state 8: winner 1, over 2), clans 3,
        /// the management phase's state 4 (participants 1, squads 2), the battles' state 5 (squads
        /// 1, battles 2, clans in the points 3) and, once fought out, its result 6; a war nobody
        /// knows is NO_GROUP.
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
                        .Message(8, PointBattleState(war, point)));
            }
            state.Bytes(3, clan.Info()).Bytes(3, war.Rival.Info());
            if (Now() < war.FinishTime)
            {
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
            }
            else
            {
                // BattleState: the squads 1, the battles 2, who is on each point 3.
                WireWriter battleState = new WireWriter();
                foreach (KeyValuePair<int, int[]> squad in war.Squads)
                {
                    battleState.Message(1, ClanWarSquad(squad.Key, squad.Value));
                }
                ClanWarPointBattles(war).ForEach(battle => battleState.Message(2, battle));
                state.Message(5, battleState.Message(3, ClanSquadsInfo(war)));
            }
            if (war.Finished)
            {
                // FinishedState: the battles 1, the result 2, the player's squad's point 3.
                WireWriter finishedState = new WireWriter();
                ClanWarPointBattles(war).ForEach(battle => finishedState.Message(1, battle));
                int[] place;
                state.Message(6, finishedState
                        .Message(2, ClanWarResult(war))
                        .Int(3, war.Squads.TryGetValue(player.GameId, out place) ? place[0] : -1));
            }
            return Header(ResponseClanWarState, number).Message(ClanWarStateResponseField, ClanWarLocker(war, new WireWriter()
                    .Int(1, ClanWarSuccess)
                    .Message(2, state)
                    .Int(3, war.Version)));
        }

        /// <summary>
        /// The member editing the war's map (ClanWarMapEditor: the member 1) as the response's field 4.
        /// </summary>
        private static WireWriter ClanWarLocker(ClanWar war, WireWriter response)
        {
            return war.Locker == 0 ? response : response.Message(4, new WireWriter().Int(1, war.Locker));
        }

        /// <summary>
        /// The map's changes since a version: here every squad as it stands now, and those taken off.
        /// </summary>
        private WireWriter ClanWarChanges(int number, long clanWarId)
        {
            ClanWar war = FindClanWar(clanWarId, out _);
            return war == null
                    ? Header(ResponseClanWarStateChanges, number).Message(ClanWarStateChangesResponseField, new WireWriter().Int(1, ClanWarNoGroup))
                    : ClanWarChangesResponse(number, ClanWarSuccess, war, war.Squads.Keys, war.Removed);
        }

        /// <summary>
        /// The player's clan's war, while its management runs; else the refusal to answer with.
        /// </summary>
        private WireWriter RunningClanWar(Player player, int number, out ClanWar war)
        {
            Clan clan;
            war = null;
            if (!_clansByMember.TryGetValue(player.GameId, out clan))
            {
                return Header(ResponseClanWarStateChanges, number).Message(ClanWarStateChangesResponseField, new WireWriter().Int(1, ClanWarNoClan));
            }
            war = GetClanWar(clan);
            return Now() >= war.FinishTime ? ClanWarChangesResponse(number, ClanWarManagementFinished, war, new int[0]) : null;
        }

        /// <summary>
        /// A member places their squad (the units they chose) in a free slot of a point of the
        /// running war; a squad already on the map moves there.
        /// </summary>
        private WireWriter PlaceClanWarSquad(Player player, int number, WireMessage placeRequest)
        {
            ClanWar war;
            WireWriter refusal = RunningClanWar(player, number, out war);
            if (refusal != null)
            {
                return refusal;
            }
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

            war.Squads[player.GameId] = new[] { point, slot, placeRequest.GetInts(1).Count };
            war.Removed.Remove(player.GameId);
            war.Version++;
            return ClanWarChangesResponse(number, ClanWarSuccess, war, new[] { player.GameId });
        }

        /// <summary>
        /// The running war's map edited: a member moves their squad to a free slot (274), takes it
        /// off (276) or replaces it from its point and slot with the units they chose (289); the
        /// head locks the map (277) to move and take off any squads, which completing the edit
        /// (278) keeps and cancelling (279) drops. Refused while another member holds the lock.
        /// </summary>
        private WireWriter EditClanWarMap(Player player, int type, int number, WireMessage request)
        {
            ClanWar war;
            WireWriter refusal = RunningClanWar(player, number, out war);
            if (refusal != null)
            {
                return refusal;
            }
            if (war.Locker != 0 && war.Locker != player.GameId)
            {
                return ClanWarChangesResponse(number, ClanWarMapLocked, war, new int[0]);
            }
            int[] own;
            war.Squads.TryGetValue(player.GameId, out own);
            var moved = new Dictionary<int, int[]>();
            var removed = new List<int>();
            int result = ClanWarSuccess;
            switch (type)
            {
                case RequestMoveClanWarSquad:
                    WireMessage move = request.GetMessage(PlaceClanWarSquadRequestField);
                    result = own == null ? ClanWarConcurrentChanges : result;
                    moved[player.GameId] = new[] { (int) move.GetInt(2), (int) move.GetInt(3), own == null ? 0 : own[2] };
                    break;
                case RequestReplaceClanWarSquad:
                    WireMessage replace = request.GetMessage(ReplaceClanWarSquadRequestField);
                    result = own == null || own[0] != replace.GetInt(1) || own[1] != replace.GetInt(2) ? ClanWarConcurrentChanges : result;
                    moved[player.GameId] = new[] { (int) replace.GetInt(3), (int) replace.GetInt(4), replace.GetInts(5).Count };
                    break;
                case RequestRemoveClanWarSquad:
                    result = own == null ? ClanWarConcurrentChanges : result;
                    removed.Add(player.GameId);
                    break;
                case RequestLockClanWarMap:
                    result = _clansByMember[player.GameId].Roles[player.GameId] != ClanRoleHead ? ClanWarNotEnoughRights : result;
                    break;
                case RequestCompleteEditingClanWarMap:
                    WireMessage edit = request.GetMessage(CompleteEditingRequestField);
                    result = war.Locker != player.GameId ? ClanWarNotEnoughRights : result;
                    foreach (WireMessage placed in edit.GetMessages(1))
                    {
                        int[] squad;
                        result = war.Squads.TryGetValue((int) placed.GetInt(1), out squad) ? result : ClanWarConcurrentChanges;
                        moved[(int) placed.GetInt(1)] = new[] { (int) placed.GetInt(2), (int) placed.GetInt(3), squad == null ? 0 : squad[2] };
                    }
                    removed.AddRange(edit.GetInts(2).ConvertAll(id => (int) id));
                    break;
            }
            foreach (KeyValuePair<int, int[]> squad in moved)
            {
                bool taken = false;
                foreach (KeyValuePair<int, int[]> other in war.Squads)
                {
                    taken |= !moved.ContainsKey(other.Key) && !removed.Contains(other.Key) && other.Value[0] == squad.Value[0] && other.Value[1] == squad.Value[1];
                }
                if (taken || squad.Value[0] < 1 || squad.Value[0] > ClanWarPointNames.Length || squad.Value[1] < 0 || squad.Value[1] >= ClanWarPointSlots)
                {
                    result = ClanWarConcurrentChanges;
                }
            }
            if (result != ClanWarSuccess)
            {
                return ClanWarChangesResponse(number, result, war, new int[0]);
            }

            war.Locker = type == RequestLockClanWarMap ? player.GameId : type == RequestCompleteEditingClanWarMap || type == RequestCancelEditingClanWarMap ? 0 : war.Locker;
            foreach (KeyValuePair<int, int[]> squad in moved)
            {
                war.Squads[squad.Key] = squad.Value;
            }
            foreach (int member in removed)
            {
                war.Removed.Add(member);
                war.Squads.Remove(member);
            }
            war.Version++;
            return ClanWarChangesResponse(number, ClanWarSuccess, war, moved.Keys, removed);
        }

        /// <summary>
        /// The clan wars' top of a region (every clan for the global region 1), the clans' fought
        /// wars' scores summed (ClanWarTopEntry: the clan 1, its rating 3), highest first.
        /// </summary>
        private WireWriter ClanWarTop(string localeParameter)
        {
            int locale;
            if (!int.TryParse(localeParameter, out locale))
            {
                locale = GlobalLocale;
            }

            List<KeyValuePair<int, Clan>> entries = new List<KeyValuePair<int, Clan>>();
            foreach (Clan clan in _clans.Values)
            {
                GetClanWar(clan);
                if (locale == GlobalLocale || WireMessage.Parse(clan.Info()).GetInt(9) == locale)
                {
                    entries.Add(new KeyValuePair<int, Clan>(clan.WarHistory.Sum(war => war.Score), clan));
                }
            }
            entries.Sort((a, b) => b.Key.CompareTo(a.Key));

            WireWriter top = new WireWriter().Int(1, locale);
            foreach (KeyValuePair<int, Clan> entry in entries)
            {
                top.Message(2, new WireWriter().Bytes(1, entry.Value.Info()).Int(2, 0).Int(3, entry.Key));
            }
            return Header(ResponseClanWarRating, 0).Message(ClanWarTopResponseField, top);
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
        /// ClanWarStateChangesResponse: result 1, changes 2 (the war 1, its changed squads 2 and,
        /// once the squads fight, the battles 3, the points' battle states 5 (point 1, state 2) and
        /// who is on each point 9; once fought out, the result 7), version 3.
        /// </summary>
        private WireWriter ClanWarChangesResponse(int number, int result, ClanWar war, IEnumerable<int> changedSquads, IEnumerable<int> removedSquads = null)
        {
            WireWriter changes = new WireWriter().Int(1, war.Id);
            foreach (int characterId in changedSquads)
            {
                changes.Message(2, ClanWarSquad(characterId, war.Squads[characterId]));
            }
            foreach (int characterId in removedSquads ?? new int[0])
            {
                changes.Int(4, characterId);
            }
            if (Now() >= war.FinishTime)
            {
                ClanWarPointBattles(war).ForEach(battle => changes.Message(3, battle));
                for (int point = 1; point <= ClanWarPointNames.Length; point++)
                {
                    changes.Message(5, new WireWriter().Int(1, point).Message(2, PointBattleState(war, point)));
                }
                changes.Message(9, ClanSquadsInfo(war));
            }
            if (war.Finished)
            {
                changes.Message(7, ClanWarResult(war));
            }
            return Header(ResponseClanWarStateChanges, number).Message(ClanWarStateChangesResponseField, ClanWarLocker(war, new WireWriter()
                    .Int(1, result)
                    .Message(2, changes)
                    .Int(3, war.Version)));
        }

        /// <summary>
        /// The side with more units on a point wins it: the rival holds each point with one small
        /// squad, so a point is the clan's where its squads bring more.
        /// </summary>
        private static int PointWinner(ClanWar war, int point)
        {
            int units = 0;
            foreach (int[] place in war.Squads.Values)
            {
                units += place[0] == point ? place[2] : 0;
            }
            return units > RivalSquadUnits ? war.Clan.Id : war.Rival.Id;
        }

        private static bool HasClanSquads(ClanWar war, int point)
        {
            foreach (int[] place in war.Squads.Values)
            {
                if (place[0] == point)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A point's battle state (winner 1, over 2): the winner is told once the war is fought out.
        /// </summary>
        private static WireWriter PointBattleState(ClanWar war, int point)
        {
            return war.Finished ? new WireWriter().Int(1, PointWinner(war, point)).Bool(2, true) : new WireWriter().Bool(2, false);
        }

        /// <summary>
        /// ClanWarBattle (point 1, battles 2: the clans 1 and 2, the start 3): the clan's squads
        /// fight the rival's on each point they stand on when the squads' time is over.
        /// </summary>
        private static List<WireWriter> ClanWarPointBattles(ClanWar war)
        {
            List<WireWriter> battles = new List<WireWriter>();
            for (int point = 1; point <= ClanWarPointNames.Length; point++)
            {
                if (HasClanSquads(war, point))
                {
                    battles.Add(new WireWriter().Int(1, point).Message(2, new WireWriter()
                            .Int(1, war.Clan.Id).Int(2, war.Rival.Id).Int(3, war.FinishTime)));
                }
            }
            return battles;
        }

        /// <summary>
        /// ClanSquadsInfo: the clans on each point 1 (point 1, clans 2) and each clan's squads 2
        /// (clan 1, count 2).
        /// </summary>
        private static WireWriter ClanSquadsInfo(ClanWar war)
        {
            WireWriter info = new WireWriter();
            for (int point = 1; point <= ClanWarPointNames.Length; point++)
            {
                WireWriter clans = new WireWriter().Int(1, point).Int(2, war.Rival.Id);
                info.Message(1, HasClanSquads(war, point) ? clans.Int(2, war.Clan.Id) : clans);
            }
            return info.Message(2, new WireWriter().Int(1, war.Clan.Id).Int(2, war.Squads.Count))
                    .Message(2, new WireWriter().Int(1, war.Rival.Id).Int(2, ClanWarPointNames.Length));
        }

        /// <summary>
        /// A clan's score in a fought war: each of its squads scores its point's activity, and
        /// each point it won scores it again.
        /// </summary>
        private static int ClanWarScore(ClanWar war, int clanId)
        {
            int score = clanId == war.Clan.Id ? war.Squads.Count * ClanWarPointActivity : ClanWarPointNames.Length * ClanWarPointActivity;
            for (int point = 1; point <= ClanWarPointNames.Length; point++)
            {
                score += PointWinner(war, point) == clanId ? ClanWarPointActivity : 0;
            }
            return score;
        }

        private static int ClanWarPlace(ClanWar war, int clanId)
        {
            int other = clanId == war.Clan.Id ? war.Rival.Id : war.Clan.Id;
            return ClanWarScore(war, clanId) > ClanWarScore(war, other) || (clanId == war.Clan.Id && ClanWarScore(war, clanId) == ClanWarScore(war, other)) ? 1 : 2;
        }

        /// <summary>
        /// ClanWarScoresResult: each clan's score 1 (ClanScore: place 1, clan 2, ratings 3 and
        /// resources 4: activity 1, value 2, point 3), the clan first.
        /// </summary>
        private static WireWriter ClanWarResult(ClanWar war)
        {
            WireWriter result = new WireWriter();
            foreach (Clan clan in new[] { war.Clan, war.Rival })
            {
                WireWriter score = new WireWriter().Int(1, ClanWarPlace(war, clan.Id)).Bytes(2, clan.Info());
                int squads = clan == war.Clan ? war.Squads.Count : ClanWarPointNames.Length;
                score.Message(3, new WireWriter().Int(1, ActivityParticipate).Int(2, squads));
                score.Message(4, new WireWriter().Int(1, ActivityParticipate).Int(2, squads * ClanWarPointActivity));
                for (int point = 1; point <= ClanWarPointNames.Length; point++)
                {
                    if (PointWinner(war, point) == clan.Id)
                    {
                        score.Message(4, new WireWriter().Int(1, ActivityWinPoint).Int(2, ClanWarPointActivity).Int(3, point));
                    }
                }
                result.Message(1, score);
            }
            return result;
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
            // The server's clan the war is fought against.
            public Clan Rival;
            public bool Finished;
            public int Score;
            // The squads' time ends at FinishTime, the battles' at FightEnd.
            public int FinishTime;
            public int FightEnd;
            public int Version = 1;
            // The placed squads: member's game id -> point, slot and units.
            public readonly Dictionary<int, int[]> Squads = new Dictionary<int, int[]>();
            // The members whose squads were taken off, and the member editing the map (0 while nobody).
            public readonly HashSet<int> Removed = new HashSet<int>();
            public int Locker;
            public readonly List<byte[]> Chat = new List<byte[]>();
        }
    }
}
