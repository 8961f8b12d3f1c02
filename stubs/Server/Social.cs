// Stand-in for the game's server (not the real product): the clan and chat requests, answered from
// a small state of clans, their members and the global chat's messages.
using System.Collections.Generic;

namespace Server
{
    public partial class GameServer
    {
        // BaseRequest.Types.Type
        private const int RequestSubscribeOnChat = 135;
        private const int RequestSendChatMessage = 136;
        private const int RequestComplainChatMessage = 137;
        private const int RequestCreateClan = 200;
        private const int RequestEditClan = 201;
        private const int RequestGetClansForJoin = 208;
        private const int RequestLeaveClan = 202;
        private const int RequestSearchForClans = 204;
        private const int RequestJoinClan = 205;
        private const int RequestGetClanInfo = 206;
        private const int RequestGetPlayerClan = 207;
        private const int RequestSendClanMessage = 210;
        private const int RequestGetClanWarState = 272;
        private const int RequestGetClanWarChanges = 273;
        private const int RequestGetShortClanWarState = 280;
        private const int RequestGetClanWarResult = 288;
        private const int RequestGetClanRewardState = 282;
        private const int RequestGetClanWarsHistory = 287;
        // BaseResponse.Types.Type (those the client's default handlers take: OPERATION_RESULT, CLAN_INFO, SEARCH_RESULT, ...)
        private const int ResponseChatMessages = 71;
        private const int ResponseClanOperationResult = 228;
        private const int ResponseComplainResult = 194;
        private const int ResponseClanRewardState = 185;
        private const int ResponsePlayerClan = 81;
        private const int ResponseFullClanInfo = 184;
        private const int ResponseSearchForClansResult = 240;
        private const int ResponseClanEvents = 183;
        private const int ResponseClansTopRating = 181;
        private const int ResponseClanWarState = 186;
        private const int ResponseClanWarStateChanges = 187;
        private const int ResponseClanWarHistory = 189;
        private const int ResponseShortClanWarState = 191;
        // Extension fields
        private const int ChatMessagesResponseField = 115;
        private const int ComplainRequestField = 114;
        private const int ComplainResultField = 118;
        // ComplainChatMsgResultResponse.Types.ComplainResultType, and how many complaints one player may make
        private const int ComplainOk = 1;
        private const int ComplainLimitAchieved = 2;
        private const int ComplainDuplicate = 3;
        private const int ComplaintsLimit = 5;
        // An author complained about by this many players is banned from the chat, for a short while.
        private const int ComplainersForBan = 2;
        private const int ChatBanSeconds = 3;
        // CHAT_STATUS, its extension field, ChatStatusType STATUS_PLAYER_BANNED, BannedChatStatus's
        // extension field and BanReasonType LID
        private const int ResponseChatStatus = 72;
        private const int ChatStatusResponseField = 116;
        private const int ChatStatusPlayerBanned = 1;
        private const int BannedChatStatusField = 101;
        private const int BanReasonLid = 2;
        // ChatStatusType INITIAL_REPLAY, MsgCooldownStatus's extension field, ChatType GLOBAL and CLAN,
        // ChatMsgBody.Types.Type REPLAY_CHAT_MSG, and the server's setting: a battle is shared to a
        // chat once a minute.
        private const int ChatStatusInitialReplay = 3;
        private const int CooldownChatStatusField = 102;
        private const int ChatGlobal = 1;
        private const int ChatClan = 2;
        private const int ReplayChatMessage = 4;
        private const int ReplayShareCooldown = 60;
        private const int ClanOperationResultField = 900;
        private const int PlayerClanResponseField = 901;
        private const int CreateOrEditClanRequestField = 902;
        private const int ClanIdRequestField = 900;
        private const int SearchForClansRequestField = 911;
        private const int SearchForClansResponseField = 903;
        private const int FullClanInfoResponseField = 902;
        private const int SendChatMessageRequestField = 912;
        private const int PlayerChatAuthorField = 101;
        // ChatMsgAuthor.Types.Type of a player (the client builds its author for CHARACTER)
        private const int ChatAuthorCharacter = 1;
        private const int SendClanMessageRequestField = 904;
        private const int ClanEventsResponseField = 904;
        private const int ClanMessageEventField = 104;
        private const int ClansTopResponseField = 907;
        private const int ShortClanWarStateResponseField = 910;
        private const int ClanRewardStateResponseField = 906;
        private const int ClanWarStateResponseField = 911;
        private const int ClanWarStateChangesResponseField = 912;
        // ClanWarsOperationResult: no such war
        private const int ClanWarNoGroup = 10;
        // The clans' reward period: a week from Monday 00:00 UTC
        private const int RewardPeriodSeconds = 7 * 24 * 3600;
        private const int RewardPeriodOffset = 4 * 24 * 3600;
        private const int ClanWarsHistoryResponseField = 914;
        // ShortClanWarState.Types.ActiveClanWarState: the clan takes part in no war
        private const int ClanWarStateNo = 1;
        // The top's path (GET, BaseRequest GET_CLANS_TOP_REQUEST in lower case) and its whole-world region
        private const string ClansTopPath = "static/get_clans_top_request";
        private const int GlobalLocale = 1;
        // BaseClanEvent.Types.Type
        private const int ClanEventMessage = 6;
        // ClanOperationResult.Types.Type
        private const int ClanSuccess = 0;
        private const int ClanPlayerAlreadyInAnotherClan = 1;
        private const int ClanNotFound = 2;
        private const int ClanPlayerHasNoClan = 15;
        // ClanInvitePolicy OPEN
        private const int ClanPolicyOpen = 1;
        // ClanMemberRole
        private const int ClanRoleHead = 1;
        private const int ClanRoleSoldier = 4;
        // How many of the newest global chat messages a subscription gets.
        private const int ChatMessagesOnSubscribe = 50;

        // Settings section of the clans (Config.CONFIG_GLOBAL_CLAN_SETTINGS)
        public const int ClanSettingsSection = 141;
        // Settings section of the clans' emblems and colours (Config.CONFIG_CLAN_ICONS_SETTINGS)
        public const int ClanEmblemsSection = 139;
        // Settings section of the clan wars (Config.CONFIG_CLAN_WARS_SETTINGS)
        public const int ClanWarsSection = 140;
        // Settings section of the regions (the repeated Locale, field 69)
        private const int LocalesSection = 69;
        // The steps of a clan's minimum rating to join (GlobalClanSettings' MinClanRatingIntervals)
        private static readonly int[] ClanMinRatingSteps = { 0, 100, 500, 1000 };
        // ResourceType
        private const int ClanPriceResource = 3;
        private const int ClanPriceValue = 50;

        private readonly Dictionary<int, Clan> _clans = new Dictionary<int, Clan>();
        private readonly Dictionary<int, Clan> _clansByMember = new Dictionary<int, Clan>();
        private readonly List<byte[]> _chatMessages = new List<byte[]>();
        // The global chat messages' senders (as _chatMessages), and how many of them each subscriber has had.
        private readonly List<int> _chatAuthors = new List<int>();
        private readonly Dictionary<int, int> _chatMessagesHad = new Dictionary<int, int>();
        private readonly Dictionary<int, HashSet<long>> _complaints = new Dictionary<int, HashSet<long>>();
        // Who complained about each author, and the authors' chat bans (their end) and those not told yet.
        private readonly Dictionary<int, HashSet<int>> _complainersOf = new Dictionary<int, HashSet<int>>();
        private readonly Dictionary<int, int> _chatBans = new Dictionary<int, int>();
        private readonly HashSet<int> _chatBansToTell = new HashSet<int>();
        // When each player may share a battle to each chat again (game id, chat type).
        private readonly Dictionary<KeyValuePair<int, int>, int> _replayShareEnds = new Dictionary<KeyValuePair<int, int>, int>();
        private int _lastClanId;
        private long _lastChatMessageId;
        private long _lastClanEventId;

        /// <summary>
        /// The answers to a clan or chat request, or null when the request is none of them.
        /// </summary>
        private List<WireWriter> AnswerSocial(Player player, int type, int number, WireMessage request)
        {
            switch (type)
            {
                case RequestCreateClan:
                    return CreateClan(player, number, request.GetMessage(CreateOrEditClanRequestField));
                case RequestEditClan:
                    return new List<WireWriter> { EditClan(player, number, request.GetMessage(CreateOrEditClanRequestField)) };
                case RequestGetClansForJoin:
                    return new List<WireWriter> { ClansForJoin(player, number) };
                case RequestMoveClanWarSquad:
                case RequestRemoveClanWarSquad:
                case RequestReplaceClanWarSquad:
                case RequestLockClanWarMap:
                case RequestCompleteEditingClanWarMap:
                case RequestCancelEditingClanWarMap:
                    return new List<WireWriter> { EditClanWarMap(player, type, number, request) };
                case RequestJoinClan:
                    return JoinClan(player, number, (int) request.GetMessage(ClanIdRequestField).GetInt(1));
                case RequestGetClanInfo:
                    return new List<WireWriter> { FullClanInfo(number, (int) request.GetMessage(ClanIdRequestField).GetInt(1)) };
                case RequestLeaveClan:
                    return LeaveClan(player, number);
                case RequestSearchForClans:
                    return new List<WireWriter> { SearchForClans(number, request.GetMessage(SearchForClansRequestField).GetString(1) ?? string.Empty) };
                case RequestSendClanMessage:
                    return new List<WireWriter> { SendClanMessage(player, number, request.GetMessage(SendClanMessageRequestField)) };
                case RequestGetShortClanWarState:
                    WireWriter shortState = new WireWriter();
                    if (_clansByMember.ContainsKey(player.GameId))
                    {
                        shortState.Message(1, ShortClanWarState(player));
                    }
                    return new List<WireWriter> { Header(ResponseShortClanWarState, number).Message(ShortClanWarStateResponseField, shortState) };
                case RequestGetClanRewardState:
                    WireWriter rewardState = new WireWriter();
                    if (_clansByMember.ContainsKey(player.GameId))
                    {
                        rewardState.Message(1, ClanRewardState(_clansByMember[player.GameId]));
                    }
                    return new List<WireWriter> { Header(ResponseClanRewardState, number).Message(ClanRewardStateResponseField, rewardState) };
                case RequestGetClanWarState:
                case RequestGetClanWarResult:
                    return new List<WireWriter> { ClanWarState(player, number, request.GetMessage(ClanWarIdRequestField).GetInt(1)) };
                case RequestGetClanWarChanges:
                    return new List<WireWriter> { ClanWarChanges(number, request.GetMessage(ClanWarIdRequestField).GetInt(1)) };
                case RequestSendClanWarChatMessage:
                    return new List<WireWriter> { SendClanWarChatMessage(player, number, request.GetMessage(SendChatMessageRequestField)) };
                case RequestGiveOutClanWarReward:
                    return GiveOutClanWarReward(player, number, request.GetMessage(GiveOutClanWarRewardRequestField));
                case RequestPlaceClanWarSquad:
                    return new List<WireWriter> { PlaceClanWarSquad(player, number, request.GetMessage(PlaceClanWarSquadRequestField)) };
                case RequestGetClanWarsHistory:
                    return new List<WireWriter> { ClanWarsHistory(player, number) };
                case RequestGetPlayerClan:
                    return new List<WireWriter> { PlayerClan(player, number) };
                case RequestSubscribeOnChat:
                    _chatMessagesHad[player.GameId] = _chatMessages.Count;
                    int first = System.Math.Max(0, _chatMessages.Count - ChatMessagesOnSubscribe);
                    return new List<WireWriter> { ChatMessages(number, _chatMessages.GetRange(first, _chatMessages.Count - first)), ReplayCooldownStatus(player, number) };
                case RequestComplainChatMessage:
                    WireMessage complain = request.GetMessage(ComplainRequestField);
                    return new List<WireWriter> { Complain(player, number, complain.GetInt(1), (int) complain.GetInt(2)) };
                case RequestSendChatMessage:
                    return new List<WireWriter> { SendChatMessage(player, number, request.GetMessage(SendChatMessageRequestField)) };
                default:
                    return AnswerClanRoles(player, type, number, request);
            }
        }

        /// <summary>
        /// The player founds a clan from the info the client sent (the server gives it its id),
        /// pays its price and becomes its head; a player already in a clan, or short of the price,
        /// is refused. The operation's result comes first, then the player's clan.
        /// </summary>
        private List<WireWriter> CreateClan(Player player, int number, WireMessage createRequest)
        {
            if (_clansByMember.ContainsKey(player.GameId))
            {
                return new List<WireWriter> { ClanOperationResult(number, ClanPlayerAlreadyInAnotherClan) };
            }
            int gold;
            GetLocation(player).Resources.TryGetValue(ClanPriceResource, out gold);
            if (gold < ClanPriceValue)
            {
                return Fail(number, "not enough resources");
            }
            GetLocation(player).Add(ClanPriceResource, -ClanPriceValue);

            Clan clan = new Clan(++_lastClanId, createRequest.GetBytes(1), createRequest.GetMessage(1).GetString(2));
            _clans[clan.Id] = clan;
            AddMember(clan, player, ClanRoleHead);
            System.Console.WriteLine("Server: clan " + clan.Id + " created by game " + player.GameId);

            return new List<WireWriter> { ClanOperationResult(number, ClanSuccess), PlayerClan(player, number) };
        }

        /// <summary>
        /// The head keeps the clan's new info (the client sends it whole; the server's id and
        /// members count stay).
        /// </summary>
        private WireWriter EditClan(Player player, int number, WireMessage editRequest)
        {
            Clan clan;
            if (!_clansByMember.TryGetValue(player.GameId, out clan))
            {
                return ClanOperationResult(number, ClanPlayerHasNoClan);
            }
            if (clan.Roles[player.GameId] != ClanRoleHead)
            {
                return ClanOperationResult(number, ClanNotEnoughRights);
            }
            clan.Edit(editRequest.GetBytes(1));
            return ClanOperationResult(number, ClanSuccess);
        }

        /// <summary>
        /// The clans open to all (ClanInfo's invite policy 4) that the player is not in.
        /// </summary>
        private WireWriter ClansForJoin(Player player, int number)
        {
            Clan own;
            _clansByMember.TryGetValue(player.GameId, out own);
            WireWriter response = new WireWriter();
            foreach (Clan clan in _clans.Values)
            {
                if (clan != own && WireMessage.Parse(clan.Info()).GetInt(4) == ClanPolicyOpen)
                {
                    response.Bytes(1, clan.Info());
                }
            }
            return Header(ResponseSearchForClansResult, number).Message(SearchForClansResponseField, response);
        }

        /// <summary>
        /// A player without a clan joins the clan as a soldier.
        /// </summary>
        private List<WireWriter> JoinClan(Player player, int number, int clanId)
        {
            Clan clan;
            if (!_clans.TryGetValue(clanId, out clan))
            {
                return new List<WireWriter> { ClanOperationResult(number, ClanNotFound) };
            }
            if (_clansByMember.ContainsKey(player.GameId))
            {
                return new List<WireWriter> { ClanOperationResult(number, ClanPlayerAlreadyInAnotherClan) };
            }

            AddMember(clan, player, ClanRoleSoldier);
            return new List<WireWriter> { ClanOperationResult(number, ClanSuccess), PlayerClan(player, number) };
        }

        /// <summary>
        /// The player leaves the clan; a clan left without members is gone.
        /// </summary>
        private List<WireWriter> LeaveClan(Player player, int number)
        {
            Clan clan;
            if (!_clansByMember.TryGetValue(player.GameId, out clan))
            {
                return new List<WireWriter> { ClanOperationResult(number, ClanPlayerHasNoClan) };
            }

            clan.Members.Remove(player);
            _clansByMember.Remove(player.GameId);
            if (clan.Members.Count == 0)
            {
                _clans.Remove(clan.Id);
            }
            return new List<WireWriter> { ClanOperationResult(number, ClanSuccess), PlayerClan(player, number) };
        }

        /// <summary>
        /// A clan with its members and their ranks; nothing for a clan that is gone.
        /// </summary>
        private WireWriter FullClanInfo(int number, int clanId)
        {
            WireWriter response = new WireWriter();
            Clan clan;
            if (_clans.TryGetValue(clanId, out clan))
            {
                response.Bytes(1, clan.Info());
                foreach (Player member in clan.Members)
                {
                    response.Message(2, Character(member, ClanMember(clan, member)));
                }
            }
            return Header(ResponseFullClanInfo, number).Message(FullClanInfoResponseField, response);
        }

        private static WireWriter ClanMember(Clan clan, Player member)
        {
            return new WireWriter()
                    .Int(1, clan.Id)
                    .Int(2, clan.JoinTimes[member.GameId])
                    .Int(3, clan.Roles[member.GameId]);
        }

        /// <summary>
        /// The clans whose name holds the pattern, whatever the case.
        /// </summary>
        private WireWriter SearchForClans(int number, string pattern)
        {
            WireWriter response = new WireWriter();
            foreach (Clan clan in _clans.Values)
            {
                if (clan.Name.IndexOf(pattern, System.StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    response.Bytes(1, clan.Info());
                }
            }
            return Header(ResponseSearchForClansResult, number).Message(SearchForClansResponseField, response);
        }

        private void AddMember(Clan clan, Player player, int role)
        {
            clan.Members.Add(player);
            clan.JoinTimes[player.GameId] = Now();
            clan.Roles[player.GameId] = role;
            _clansByMember[player.GameId] = clan;
        }

        private WireWriter ClanOperationResult(int number, int result)
        {
            return Header(ResponseClanOperationResult, number).Message(ClanOperationResultField, new WireWriter().Int(1, result));
        }

        /// <summary>
        /// The player's clan with its members, or no clan; the clan's events, the player's donations
        /// (ClanDonations.cs), the clan's war (ClanWars.cs) and its rewards.
        /// </summary>
        private WireWriter PlayerClan(Player player, int number)
        {
            WireWriter response = new WireWriter();
            Clan clan;
            if (_clansByMember.TryGetValue(player.GameId, out clan))
            {
                response.Bytes(1, clan.Info());
                foreach (Player member in clan.Members)
                {
                    response.Message(2, Character(member, ClanMember(clan, member)));
                }
                _clanChangesHad[player.GameId] = clan.Changes.Count;
                response.Message(3, ClanEventsView(clan, clan.Events)).Message(4, DonationInfo(player)).Message(5, ShortClanWarState(player)).Message(6, ClanRewardState(clan));
            }

            return Header(ResponsePlayerClan, number).Message(PlayerClanResponseField, response);
        }

        /// <summary>
        /// A clan member's clan comes with their location, as the game has it nowhere else.
        /// </summary>
        private void AddPlayerClanAfterLocation(Player player, WireWriter pack)
        {
            if (_clansByMember.ContainsKey(player.GameId))
            {
                pack.Message(1, PlayerClan(player, 0));
            }
        }

        /// <summary>
        /// A global chat message: the body the client sent, the server's id and time, the sender as
        /// its author. The sender gets it back, the other subscribers with their next answer; a banned
        /// sender gets their ban instead.
        /// </summary>
        private WireWriter SendChatMessage(Player player, int number, WireMessage sendRequest)
        {
            int banEnd;
            if (_chatBans.TryGetValue(player.GameId, out banEnd) && Now() <= banEnd)
            {
                return ChatBanStatus(player, number);
            }
            byte[] message = ChatMessage(player, sendRequest);
            KeepReplayShare(player, ChatGlobal, sendRequest);
            _chatMessages.Add(message);
            _chatAuthors.Add(player.GameId);

            return ChatMessages(number, new List<byte[]> { message });
        }

        /// <summary>
        /// Adds to a player's answer what others did since they last had it: their clan's events,
        /// a chat ban their messages brought, their started tourney's chat (TourneyChat.cs) and,
        /// once subscribed, the global chat's new messages.
        /// </summary>
        private void AddNewSocialAnswers(Player player, WireWriter answer)
        {
            AddNewClanEvents(player, answer);
            AddNewTourneyChatMessages(player, answer);
            if (_chatBansToTell.Remove(player.GameId))
            {
                answer.Message(1, ChatBanStatus(player, 0));
            }
            int had;
            if (!_chatMessagesHad.TryGetValue(player.GameId, out had) || had >= _chatMessages.Count)
            {
                return;
            }
            List<byte[]> messages = new List<byte[]>();
            for (int i = had; i < _chatMessages.Count; i++)
            {
                if (_chatAuthors[i] != player.GameId)
                {
                    messages.Add(_chatMessages[i]);
                }
            }
            _chatMessagesHad[player.GameId] = _chatMessages.Count;
            if (messages.Count > 0)
            {
                answer.Message(1, ChatMessages(0, messages));
            }
        }

        /// <summary>
        /// ChatMsg: the server's id 1 and time 2, the body the client sent 3, the sender as its author 4.
        /// </summary>
        private byte[] ChatMessage(Player player, WireMessage sendRequest)
        {
            WireWriter author = new WireWriter()
                    .Int(1, ChatAuthorCharacter)
                    .Message(PlayerChatAuthorField, new WireWriter()
                            .Message(1, new WireWriter().Message(1, Character(player, null))));
            return new WireWriter()
                    .Int(1, ++_lastChatMessageId)
                    .Int(2, Now())
                    .Bytes(3, sendRequest.GetBytes(1))
                    .Message(4, author)
                    .ToArray();
        }

        /// <summary>
        /// A clan member's chat message becomes an event of the clan; the sender gets it back at
        /// once, the others with the clan's events.
        /// </summary>
        private WireWriter SendClanMessage(Player player, int number, WireMessage sendRequest)
        {
            Clan clan;
            if (!_clansByMember.TryGetValue(player.GameId, out clan))
            {
                return ClanOperationResult(number, ClanPlayerHasNoClan);
            }
            KeepReplayShare(player, ChatClan, sendRequest);

            byte[] clanEvent = new WireWriter()
                    .Int(1, ++_lastClanEventId)
                    .Int(2, Now())
                    .Int(3, ClanEventMessage)
                    .Message(ClanMessageEventField, new WireWriter()
                            .Message(1, new WireWriter().Int(1, player.GameId).Int(2, clan.Roles[player.GameId]))
                            .Bytes(2, sendRequest.GetBytes(1)))
                    .ToArray();
            AddClanEvent(clan, player, clanEvent);

            return Header(ResponseClanEvents, number).Message(ClanEventsResponseField, new WireWriter()
                    .Message(1, ClanEventsView(clan, new List<byte[]> { clanEvent })));
        }

        /// <summary>
        /// The clan's reward period now running (no resources earned in it yet), and the clan's
        /// last fought war as the earlier period whose rewards are handed out (ClanWars.cs).
        /// </summary>
        private WireWriter ClanRewardState(Clan clan)
        {
            int now = Now();
            // The Unix epoch fell on a Thursday; the first Monday came four days later.
            int start = (now - RewardPeriodOffset) / RewardPeriodSeconds * RewardPeriodSeconds + RewardPeriodOffset;
            WireWriter state = new WireWriter()
                    .Int(1, 0)
                    .Int(2, start)
                    .Int(3, start + RewardPeriodSeconds);
            GetClanWar(clan);
            return clan.WarHistory.Count == 0 ? state : state.Message(6, ClanWarRewardPeriod(clan, clan.WarHistory[clan.WarHistory.Count - 1]));
        }

        private WireWriter ClanEventsView(Clan clan, List<byte[]> events)
        {
            WireWriter view = new WireWriter();
            foreach (byte[] clanEvent in events)
            {
                view.Bytes(1, clanEvent);
            }
            foreach (Player member in clan.Members)
            {
                view.Message(2, Character(member, null));
            }
            return view;
        }

        /// <summary>
        /// A complaint about a chat message: one per message and player, and a few per player; an
        /// author complained about by enough players is banned from the chat.
        /// </summary>
        private WireWriter Complain(Player player, int number, long messageId, int authorId)
        {
            HashSet<long> complaints;
            if (!_complaints.TryGetValue(player.GameId, out complaints))
            {
                complaints = new HashSet<long>();
                _complaints[player.GameId] = complaints;
            }

            int result;
            if (complaints.Contains(messageId))
            {
                result = ComplainDuplicate;
            }
            else if (complaints.Count >= ComplaintsLimit)
            {
                result = ComplainLimitAchieved;
            }
            else
            {
                complaints.Add(messageId);
                result = ComplainOk;
                BanOnComplaints(player, authorId);
            }
            return Header(ResponseComplainResult, number).Message(ComplainResultField, new WireWriter().Int(1, result));
        }

        private void BanOnComplaints(Player complainer, int authorId)
        {
            HashSet<int> complainers;
            if (!_complainersOf.TryGetValue(authorId, out complainers))
            {
                complainers = new HashSet<int>();
                _complainersOf[authorId] = complainers;
            }
            complainers.Add(complainer.GameId);
            if (complainers.Count >= ComplainersForBan)
            {
                complainers.Clear();
                _chatBans[authorId] = Now() + ChatBanSeconds;
                _chatBansToTell.Add(authorId);
            }
        }

        /// <summary>
        /// ChatStatusResponse with the player's ban (ChatStatus: type 1, BannedChatStatus: its end
        /// 1, reason 2 and the reason's kind 3).
        /// </summary>
        private WireWriter ChatBanStatus(Player player, int number)
        {
            return Header(ResponseChatStatus, number).Message(ChatStatusResponseField, new WireWriter()
                    .Message(1, new WireWriter()
                            .Int(1, ChatStatusPlayerBanned)
                            .Message(BannedChatStatusField, new WireWriter()
                                    .Int(1, _chatBans[player.GameId])
                                    .String(2, "LID.Chat.Send.Fail.Reason.Ban")
                                    .Int(3, BanReasonLid))));
        }

        /// <summary>
        /// A battle shared to a chat (a replay body) starts the player's cooldown there.
        /// </summary>
        private void KeepReplayShare(Player player, int chatType, WireMessage sendRequest)
        {
            if (WireMessage.Parse(sendRequest.GetBytes(1)).GetInt(1) == ReplayChatMessage)
            {
                _replayShareEnds[new KeyValuePair<int, int>(player.GameId, chatType)] = Now() + ReplayShareCooldown;
            }
        }

        /// <summary>
        /// ChatStatusResponse with the global and clan chats' replay cooldowns (ChatStatus: type 1,
        /// MsgCooldownStatus: its end 1, the chat 2, the setting's cooldown 3).
        /// </summary>
        private WireWriter ReplayCooldownStatus(Player player, int number)
        {
            WireWriter statuses = new WireWriter();
            foreach (int chatType in new[] { ChatGlobal, ChatClan })
            {
                int end;
                _replayShareEnds.TryGetValue(new KeyValuePair<int, int>(player.GameId, chatType), out end);
                statuses.Message(1, new WireWriter()
                        .Int(1, ChatStatusInitialReplay)
                        .Message(CooldownChatStatusField, new WireWriter().Int(1, end).Int(2, chatType).Int(3, ReplayShareCooldown)));
            }
            return Header(ResponseChatStatus, number).Message(ChatStatusResponseField, statuses);
        }

        private WireWriter ChatMessages(int number, List<byte[]> messages)
        {
            WireWriter response = new WireWriter();
            foreach (byte[] message in messages)
            {
                response.Bytes(1, message);
            }
            return Header(ResponseChatMessages, number).Message(ChatMessagesResponseField, response);
        }

        private static WireWriter Character(Player player, WireWriter clanMember)
        {
            WireWriter character = new WireWriter()
                    .Int(1, player.GameId)
                    .String(2, player.Name)
                    .Int(3, 1)
                    .Int(4, 0)
                    .Int(5, 1);
            return clanMember == null ? character : character.Message(6, clanMember);
        }

        /// <summary>
        /// The clans' top of a region (every clan for the global region 1), highest rating first.
        /// </summary>
        private WireWriter ClansTop(string localeParameter)
        {
            int locale;
            if (!int.TryParse(localeParameter, out locale))
            {
                locale = GlobalLocale;
            }

            List<KeyValuePair<long, byte[]>> entries = new List<KeyValuePair<long, byte[]>>();
            foreach (Clan clan in _clans.Values)
            {
                WireMessage info = WireMessage.Parse(clan.Info());
                if (locale == GlobalLocale || info.GetInt(9) == locale)
                {
                    entries.Add(new KeyValuePair<long, byte[]>(info.GetInt(3), clan.Info()));
                }
            }
            entries.Sort((a, b) => b.Key.CompareTo(a.Key));

            WireWriter top = new WireWriter().Int(1, locale);
            foreach (KeyValuePair<long, byte[]> entry in entries)
            {
                top.Message(2, new WireWriter().Bytes(1, entry.Value).Int(2, 0));
            }
            return Header(ResponseClansTopRating, 0).Message(ClansTopResponseField, top);
        }

        /// <summary>
        /// The clans' settings (GlobalClanSettings): name and description lengths, the price of a
        /// clan, its size, the minimum rating's steps, the donations, and the four ranks from the head (every right, highest priority) down to the soldier (none).
        /// </summary>
        public static WireWriter ClanSettings()
        {
            WireWriter settings = new WireWriter()
                    .Message(1, new WireWriter().Int(1, 3).Int(2, 20))
                    .Message(2, new WireWriter().Int(1, 0).Int(2, 200))
                    .Message(3, new WireWriter().Message(1, new WireWriter().Int(1, ClanPriceResource).Int(2, ClanPriceValue)));
            string[] names = { "Head", "Substitution", "Officer", "Soldier" };
            for (int role = 1; role <= names.Length; role++)
            {
                WireWriter authorities = new WireWriter();
                for (int right = 1; right <= 7; right++)
                {
                    authorities.Bool(right, role == ClanRoleHead);
                }
                settings.Message(7, new WireWriter()
                        .Int(1, role)
                        .String(2, "LID.Clans.Role." + names[role - 1])
                        .Int(3, names.Length + 1 - role)
                        .Message(4, authorities));
            }
            foreach (int step in ClanMinRatingSteps)
            {
                settings.Int(14, step);
            }
            return AddDonateSettings(settings
                    .Int(8, 50)
                    .Int(9, 3)
                    .Message(22, new WireWriter().Int(1, 1).Int(2, 20)));
        }

        /// <summary>
        /// The regions a clan belongs to (Locale: id 1, name 2), the whole world first.
        /// </summary>
        public static void WriteLocaleSettings(WireWriter package)
        {
            string[] names = { "World", "Europe", "Asia", "America" };
            for (int id = GlobalLocale; id < GlobalLocale + names.Length; id++)
            {
                package.Message(LocalesSection, new WireWriter().Int(1, id).String(2, "LID.Locale." + names[id - GlobalLocale]));
            }
        }

        /// <summary>
        /// The clan wars' settings (ClanWarsSettings): who may take part, the battles' lengths (a
        /// round of ten seconds), the map's refresh and the war chat; no rewards or ratings are set.
        /// </summary>
        public static WireWriter ClanWarsSettings()
        {
            return new WireWriter()
                    .Int(1, 3)
                    .Int(2, 24 * 3600)
                    .Int(3, 10)
                    .Int(4, 10)
                    .Message(5, new WireWriter().Int(1, 3600).Int(2, 5))
                    .Message(6, new WireWriter().Int(1, 2 * 3600))
                    .Bytes(8, new byte[0])
                    .Bytes(9, new byte[0]);
        }

        /// <summary>
        /// The parts a clan emblem is made of (ClanEmblemsAndColors): eleven colours, two backs (each
        /// in a colour), three icons, and frames 1, 2 and 102 (the main screen's emblem for a player
        /// without a clan is back 1, icon 3, colour 11, frame 102).
        /// </summary>
        public static WireWriter ClanEmblems()
        {
            WireWriter emblems = new WireWriter();
            for (int id = 1; id <= 2; id++)
            {
                emblems.Message(1, new WireWriter().Int(1, id).String(2, "clanEmblemBack" + id).Int(3, id));
            }
            string[] colors = { "C0392BFF", "2980B9FF", "F1C40FFF", "27AE60FF", "8E44ADFF", "E67E22FF", "16A085FF", "2C3E50FF", "ECF0F1FF", "7F8C8DFF", "D35400FF" };
            for (int id = 1; id <= colors.Length; id++)
            {
                emblems.Message(2, new WireWriter().Int(1, id).String(2, colors[id - 1]));
            }
            foreach (int id in new[] { 1, 2, 102 })
            {
                emblems.Message(3, new WireWriter().Int(1, id));
            }
            for (int id = 1; id <= 3; id++)
            {
                emblems.Message(4, new WireWriter().Int(1, id));
            }
            return emblems;
        }

        private class Clan
        {
            public readonly int Id;
            public readonly List<Player> Members = new List<Player>();
            public readonly Dictionary<int, int> JoinTimes = new Dictionary<int, int>();
            public readonly Dictionary<int, int> Roles = new Dictionary<int, int>();
            public readonly List<byte[]> Events = new List<byte[]>();
            // The clan's fought wars (ClanWars.cs), oldest first.
            public readonly List<ClanWar> WarHistory = new List<ClanWar>();
            // Every event added or sent again, with the member whose action made it (ClanEvents.cs).
            public readonly List<KeyValuePair<int, byte[]>> Changes = new List<KeyValuePair<int, byte[]>>();
            public readonly string Name;
            private byte[] _info;

            public Clan(int id, byte[] info, string name)
            {
                Id = id;
                Name = name ?? string.Empty;
                _info = info ?? new byte[0];
            }

            /// <summary>
            /// The clan's new info from the client.
            /// </summary>
            public void Edit(byte[] info)
            {
                _info = info ?? new byte[0];
            }

            /// <summary>
            /// The client's ClanInfo with the server's id and members count: fields written after
            /// the client's own replace them when the message is read.
            /// </summary>
            public byte[] Info()
            {
                byte[] own = new WireWriter().Int(1, Id).Int(8, Members.Count).ToArray();
                byte[] info = new byte[_info.Length + own.Length];
                _info.CopyTo(info, 0);
                own.CopyTo(info, _info.Length);
                return info;
            }
        }
    }
}
