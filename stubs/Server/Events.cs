// Stand-in for the game's server (not the real product): the tourney and crusade requests,
// answered from a small state kept per player.
using System.Collections.Generic;

namespace Server
{
    public partial class GameServer
    {
        // BaseRequest.Types.Type
        private const int RequestGetTourneyState = 241;
        private const int RequestStartTourney = 242;
        private const int RequestLeaveTourney = 243;
        private const int RequestAttackTourneyParticipant = 244;
        private const int RequestGetTourneySeasonTop = 245;
        private const int RequestGetTourneyCurrentSeason = 246;
        private const int RequestGetTourneySeasonsHistory = 247;
        private const int RequestGetTourneyShop = 253;
        private const int RequestUpdateTourneyShopReplaceableGoods = 254;
        private const int RequestGetCrusadeShortState = 302;
        private const int RequestGetCrusadePeriodTop = 314;
        // BaseResponse.Types.Type
        private const int ResponseTourneyState = 101;
        private const int ResponseTourneyShop = 108;
        private const int ResponseTourneySeasonTop = 102;
        private const int ResponseTourneySeasonsHistory = 104;
        private const int ResponseTourneySeasonData = 246;
        private const int ResponseNewTourneyInfo = 224;
        private const int ResponseCrusadeShortState = 141;
        private const int ResponseCrusadeTop = 197;
        // Extension fields
        private const int TourneyStateResponseField = 931;
        private const int TourneyShopResponseField = 935;
        private const int TourneySeasonTopResponseField = 932;
        private const int FullTourneyInfoResponseField = 930;
        private const int TourneyCurrentSeasonResponseField = 933;
        private const int TourneySeasonsHistoryResponseField = 934;
        private const int TourneySeasonTopRequestField = 504;
        // A tourney season is a calendar week (numbered from 1970).
        private const int TourneySeasonSeconds = 7 * 24 * 3600;
        private const int CrusadeShortStateResponseField = 920;
        private const int CrusadePeriodTopResponseField = 925;
        private const int CrusadePeriodTopRequestField = 931;
        private const int TourneyStateUnavailableField = 100;
        private const int TourneyStateWaitingForStartField = 102;
        private const int TourneyStateActiveField = 101;
        private const int AttackTourneyParticipantRequestField = 995;
        private const int StartTourneyRequestField = 1007; // StartTourneyRequest.Cmd
        // TourneyStateType / TourneyStateUnavailable.Types.Reason / TourneyParticipationType
        private const int TourneyStateUnavailable = 0;
        private const int TourneyStateNoTourney = 1;
        private const int TourneyStateWaitingForStart = 2;
        private const int TourneyStateActive = 3;
        private const int TourneyBattleType = 6;
        private const int BattleResultWin = 1;
        private const int TourneyFree = 1;
        private const int TourneyTicket = 2;
        private const int TourneyFood = 3;
        private const int TourneyTicketResource = 9;
        private const int TourneyFoodResource = 2;
        private const int TourneyUnavailableRequirements = 1;
        // The stand-in's rules: the tourney shop's
        // replaceable goods are renewed after this many seconds; a crusade top period lasts a week.
        private const int TourneyShopRefreshSeconds = 3600;
        // A tourney costs this many tickets or this much food (every throne grade), waits for this
        // many players, and a free one comes again a day after the last.
        public const int TourneyTicketPrice = 1;
        public const int TourneyFoodPrice = 100;
        private const int TourneyMaxPlayers = 8;
        private const int TourneyFreeIntervalSeconds = 24 * 3600;
        private const int CrusadePeriodSeconds = 7 * 24 * 3600;
        // A started tourney has this many phases (the settings' periods) and rivals besides the
        // player (ids from TourneyRivalFirstId); a win over a rival scores TourneyVictoryScore.
        public const int TourneyPhases = 3;
        public const int TourneyRivals = 3;
        public const int TourneyRivalFirstId = 900001;
        public const int TourneyVictoryScore = 10;
        // Notification.Types.NotificationType.TOURNEY_REWARDS and its extension field
        private const int NotificationTourneyRewards = 23;
        private const int TourneyRewardsNotificationField = 64;

        /// <summary>
        /// How long a joined tourney waits for its players before it starts (nobody else joins
        /// here); a test's own call shortens it.
        /// </summary>
        public static int TourneyWaitSeconds { get; set; } = 600;

        /// <summary>
        /// How long each phase of a started tourney lasts.
        /// </summary>
        public static int TourneyPhaseSeconds { get; set; } = 3600;

        // Per player: the battles of the running tourney (phase, defender, score).
        private readonly Dictionary<int, List<int[]>> _tourneyBattles = new Dictionary<int, List<int[]>>();

        /// <summary>
        /// The player level the tourney opens at (5); players here never gain experience, so only
        /// a test's own call lowers it.
        /// </summary>
        public static int TourneyMinLevel { get; set; } = 5;

        private readonly Dictionary<int, int> _tourneyShopRefreshTimes = new Dictionary<int, int>();
        // Per player: the tourney joined (participation type, join time) and the next free tourney time.
        private readonly Dictionary<int, int[]> _tourneyEntries = new Dictionary<int, int[]>();
        private readonly Dictionary<int, int> _nextFreeTourneyTimes = new Dictionary<int, int>();
        // Per player: the rewards notification of the tourney just finished, sent with the next state.
        private readonly Dictionary<int, WireWriter> _tourneyRewardNotifications = new Dictionary<int, WireWriter>();
        // Per player: the season (number) of the last tourney battle and the season's score (its wins').
        private readonly Dictionary<int, int[]> _tourneySeasonScores = new Dictionary<int, int[]>();

        /// <summary>
        /// The answers to a tourney, crusade or lottery request, or null when the request is none of
        /// them.
        /// </summary>
        private List<WireWriter> AnswerEvents(Player player, int type, int number, WireMessage request)
        {
            switch (type)
            {
                case RequestGetTourneyState:
                {
                    var answers = new List<WireWriter> { TourneyState(player, number) };
                    WireWriter rewards;
                    if (_tourneyRewardNotifications.TryGetValue(player.GameId, out rewards))
                    {
                        _tourneyRewardNotifications.Remove(player.GameId);
                        answers.Add(Header(ResponseNotification, 0).Message(NotificationResponseField, rewards));
                    }
                    return answers;
                }
                case RequestStartTourney:
                    return new List<WireWriter> { StartTourney(player, number, request.GetMessage(StartTourneyRequestField)) };
                case RequestLeaveTourney:
                    return new List<WireWriter> { LeaveTourney(player, number) };
                case RequestAttackTourneyParticipant:
                    return new List<WireWriter> { AttackTourneyParticipant(player, number, request.GetMessage(AttackTourneyParticipantRequestField)) };
                case RequestGetTourneyCurrentSeason:
                    return new List<WireWriter> { Header(ResponseTourneySeasonData, number).Message(TourneyCurrentSeasonResponseField, new WireWriter()
                            .Message(1, TourneyCurrentSeason(player))) };
                case RequestGetTourneySeasonsHistory:
                    // No season (a week) has finished while the stand-in runs: an empty history.
                    return new List<WireWriter> { Header(ResponseTourneySeasonsHistory, number).Message(TourneySeasonsHistoryResponseField, new WireWriter()) };
                case RequestGetTourneySeasonTop:
                {
                    // The asked season's top: the current season's leaders, none for another season.
                    WireMessage topRequest = request.GetMessage(TourneySeasonTopRequestField);
                    int season = topRequest != null ? (int) topRequest.GetInt(1) : 0;
                    return new List<WireWriter> { Header(ResponseTourneySeasonTop, number).Message(TourneySeasonTopResponseField, new WireWriter()
                            .Int(1, season)
                            .Message(2, season == Now() / TourneySeasonSeconds ? TourneySeasonLeaders(player) : new WireWriter())) };
                }
                case RequestGetTourneyShop:
                    return new List<WireWriter> { TourneyShop(player, number, false) };
                case RequestUpdateTourneyShopReplaceableGoods:
                    return new List<WireWriter> { TourneyShop(player, number, true) };
                case RequestGetCrusadeShortState:
                    return new List<WireWriter> { CrusadeShortState(player, number) };
                case RequestGetCrusadePeriodTop:
                    return new List<WireWriter> { CrusadePeriodTop(player, number, request.GetMessage(CrusadePeriodTopRequestField)) };
                default:
                    return AnswerLottery(player, type, number, request);
            }
        }

        /// <summary>
        /// Below the tourney's level the tourney is unavailable for its requirements; above it the
        /// player plays the tourney joined once its wait is over (no other player joins here), waits
        /// for it until then, or may join one.
        /// </summary>
        private WireWriter TourneyStateMessage(Player player)
        {
            FinishTourneyIfOver(player);
            int level = 1 + player.Experience / 100;
            int nextFree;
            _nextFreeTourneyTimes.TryGetValue(player.GameId, out nextFree);
            WireWriter state = new WireWriter();
            int[] entry;
            if (level < TourneyMinLevel)
            {
                state.Int(1, TourneyStateUnavailable).Int(2, nextFree)
                        .Message(TourneyStateUnavailableField, new WireWriter().Int(1, TourneyUnavailableRequirements));
            }
            else if (_tourneyEntries.TryGetValue(player.GameId, out entry) && entry[1] + TourneyWaitSeconds <= Now())
            {
                state.Int(1, TourneyStateActive).Int(2, nextFree)
                        .Message(TourneyStateActiveField, new WireWriter()
                                .Message(1, new WireWriter().Int(1, ThroneGrade(player)).Int(2, entry[0]))
                                .Message(2, TourneyInfo(player, entry[1] + TourneyWaitSeconds))
                                .Int(4, TourneyPhaseSeconds - (Now() - entry[1] - TourneyWaitSeconds) % TourneyPhaseSeconds));
            }
            else if (entry != null)
            {
                state.Int(1, TourneyStateWaitingForStart).Int(2, nextFree)
                        .Message(TourneyStateWaitingForStartField, new WireWriter()
                                .Int(1, entry[1] + TourneyWaitSeconds)
                                .Int(2, 1)
                                .Message(3, new WireWriter().Int(1, ThroneGrade(player)).Int(2, entry[0]))
                                .Int(4, TourneyMaxPlayers));
            }
            else
            {
                state.Int(1, TourneyStateNoTourney).Int(2, nextFree);
            }

            return state;
        }

        /// <summary>
        /// The started tourney: the player and the rivals (the player's score is its wins', the
        /// rivals' none; places by score), and its phases so far with the player's battles.
        /// </summary>
        private WireWriter TourneyInfo(Player player, int startTime)
        {
            List<int[]> battles;
            if (!_tourneyBattles.TryGetValue(player.GameId, out battles))
            {
                battles = new List<int[]>();
                _tourneyBattles[player.GameId] = battles;
            }
            int score = 0;
            foreach (int[] battle in battles)
            {
                score += battle[2];
            }
            WireWriter info = new WireWriter().Int(1, battles.Count + 1)
                    .Message(2, TourneyParticipant(Character(player, null), score, score > 0 ? 1 : TourneyRivals + 1));
            for (int rival = 0; rival < TourneyRivals; rival++)
            {
                info.Message(2, TourneyParticipant(new WireWriter().Int(1, TourneyRivalFirstId + rival).String(2, "Rival " + (rival + 1))
                        .Int(3, 1).Int(4, 0).Int(5, 1), 0, score > 0 ? rival + 2 : rival + 1));
            }
            int phases = System.Math.Min(TourneyPhases, 1 + (Now() - startTime) / TourneyPhaseSeconds);
            for (int phase = 1; phase <= phases; phase++)
            {
                WireWriter phaseInfo = new WireWriter().Int(1, phase);
                foreach (int[] battle in battles)
                {
                    if (battle[0] == phase)
                    {
                        phaseInfo.Message(2, new WireWriter().Int(1, player.GameId).Int(2, battle[1]).Int(3, startTime)
                                .Int(4, BattleResultWin).Int(6, battle[2]).Bool(7, true));
                    }
                }
                info.Message(3, phaseInfo);
            }
            return info;
        }

        /// <summary>
        /// Once the last phase is over the tourney ends: the winner (a player with any win, as the
        /// rivals score none) gets the settings' first-place food, and may join a new one; the
        /// player's place and rewards are notified.
        /// </summary>
        private void FinishTourneyIfOver(Player player)
        {
            int[] entry;
            List<int[]> battles;
            if (!_tourneyEntries.TryGetValue(player.GameId, out entry) || entry[1] + TourneyWaitSeconds + TourneyPhases * TourneyPhaseSeconds > Now())
            {
                return;
            }
            WireWriter rewards = new WireWriter().Int(1, TourneyRivals + 1);
            if (_tourneyBattles.TryGetValue(player.GameId, out battles) && battles.Count > 0)
            {
                GetLocation(player).Add(TourneyFoodResource, TourneyFoodPrice * 5);
                rewards = new WireWriter().Int(1, 1).Message(2, new LotteryPrize(0, 0, TourneyFoodResource, TourneyFoodPrice * 5).Reward());
            }
            _tourneyRewardNotifications[player.GameId] = new WireWriter().Int(1, ++_lastNotificationId).Int(2, NotificationTourneyRewards)
                    .Int(3, Now()).Message(TourneyRewardsNotificationField, rewards);
            _tourneyEntries.Remove(player.GameId);
            _tourneyBattles.Remove(player.GameId);
        }

        private static WireWriter TourneyParticipant(WireWriter character, int score, int place)
        {
            return new WireWriter().Message(1, new WireWriter().Message(1, character)).Int(3, score).Int(4, place)
                    .Message(5, new WireWriter().Int(1, TourneyVictoryScore).Int(2, TourneyVictoryScore));
        }

        /// <summary>
        /// A rival of the running tourney, once a phase: the player's fighter against the rival's
        /// guard (as a travel point's battle), won, which the tourney records with its score.
        /// </summary>
        private WireWriter AttackTourneyParticipant(Player player, int number, WireMessage request)
        {
            int rival = request != null ? (int) request.GetInt(1) : 0;
            int phase = request != null ? (int) request.GetInt(2) : 0;
            int[] entry;
            List<int[]> battles;
            if (!_tourneyEntries.TryGetValue(player.GameId, out entry) || entry[1] + TourneyWaitSeconds > Now()
                || rival < TourneyRivalFirstId || rival >= TourneyRivalFirstId + TourneyRivals
                || !_tourneyBattles.TryGetValue(player.GameId, out battles) || battles.Exists(battle => battle[0] == phase || battle[1] == rival))
            {
                return Error(number, "tourney participant can not be attacked");
            }
            battles.Add(new[] { phase, rival, TourneyVictoryScore });
            _tourneySeasonScores[player.GameId] = new[] { Now() / TourneySeasonSeconds, TourneySeasonScore(player) + TourneyVictoryScore };
            WireWriter battle = new WireWriter()
                    .Int(1, TourneyBattleType)
                    .Message(2, new WireWriter().Int(1, player.GameId).String(2, player.Name))
                    .Message(3, new WireWriter().Int(1, rival).String(2, "Rival"))
                    .Message(5, BattleObject(1, SideAttacker, WireMessage.Parse(PlainFighter("fighter", 100).ToArray())))
                    .Message(5, BattleObject(2, SideDefender, WireMessage.Parse(PlainFighter("guard", 50).ToArray())))
                    .Int(7, CustomBattleSeed)
                    .String(9, "FOREST");
            return Header(ResponseAttackResult, number).Message(AttackResultResponseField, new WireWriter().Message(1, battle));
        }

        private WireWriter TourneyState(Player player, int number)
        {
            return Header(ResponseTourneyState, number).Message(TourneyStateResponseField, new WireWriter().Message(1, TourneyStateMessage(player)));
        }

        /// <summary>
        /// The tourney pushed after the location: the current season, the player's state and shop.
        /// </summary>
        private WireWriter NewTourneyInfo(Player player)
        {
            return Header(ResponseNewTourneyInfo, 0).Message(FullTourneyInfoResponseField, new WireWriter()
                    .Message(1, TourneyCurrentSeason(player))
                    .Message(2, TourneyStateMessage(player))
                    .Message(3, TourneyShopEntry(player, false)));
        }

        /// <summary>
        /// The current season (a calendar week), its end, its leaders and the player's score.
        /// </summary>
        private WireWriter TourneyCurrentSeason(Player player)
        {
            return new WireWriter()
                    .Message(1, new WireWriter().Int(1, Now() / TourneySeasonSeconds).Bool(2, false)
                            .Int(3, TourneySeasonSeconds - Now() % TourneySeasonSeconds))
                    .Message(3, TourneySeasonLeaders(player))
                    .Int(4, TourneySeasonScore(player));
        }

        private int TourneySeasonScore(Player player)
        {
            int[] season;
            return _tourneySeasonScores.TryGetValue(player.GameId, out season) && season[0] == Now() / TourneySeasonSeconds ? season[1] : 0;
        }

        /// <summary>
        /// The current season's leaders: the player, once it has scored (no other player plays here).
        /// </summary>
        private WireWriter TourneySeasonLeaders(Player player)
        {
            WireWriter leaders = new WireWriter();
            int score = TourneySeasonScore(player);
            return score > 0 ? leaders.Message(1, new WireWriter().Message(1, new WireWriter().Message(1, Character(player, null))).Int(2, score)) : leaders;
        }

        /// <summary>
        /// Joins the asked tourney: a free one only when due, else for its price in tickets or
        /// food; then answers with the player's state. Refused when already joined or short.
        /// </summary>
        private WireWriter StartTourney(Player player, int number, WireMessage request)
        {
            int participationType = request != null ? (int) request.GetInt(1) : 0;
            int nextFree;
            _nextFreeTourneyTimes.TryGetValue(player.GameId, out nextFree);
            if (1 + player.Experience / 100 < TourneyMinLevel || _tourneyEntries.ContainsKey(player.GameId))
            {
                return Error(number, "tourney not available");
            }
            int resource;
            int price;
            if (!TourneyPrice(participationType, out resource, out price) || (participationType == TourneyFree && nextFree > Now()))
            {
                return Error(number, "wrong participation type");
            }
            if (price > 0)
            {
                int amount;
                GetLocation(player).Resources.TryGetValue(resource, out amount);
                if (amount < price)
                {
                    return Error(number, "not enough resources");
                }
                GetLocation(player).Add(resource, -price);
            }
            else
            {
                _nextFreeTourneyTimes[player.GameId] = Now() + TourneyFreeIntervalSeconds;
            }
            _tourneyEntries[player.GameId] = new[] { participationType, Now() };
            return TourneyState(player, number);
        }

        /// <summary>
        /// Leaves the tourney joined, giving its price back (a free entry is not given back).
        /// </summary>
        private WireWriter LeaveTourney(Player player, int number)
        {
            int[] entry;
            if (_tourneyEntries.TryGetValue(player.GameId, out entry))
            {
                _tourneyEntries.Remove(player.GameId);
                _tourneyBattles.Remove(player.GameId);
                int resource;
                int price;
                if (TourneyPrice(entry[0], out resource, out price) && price > 0)
                {
                    GetLocation(player).Add(resource, price);
                }
            }
            return TourneyState(player, number);
        }

        private static bool TourneyPrice(int participationType, out int resource, out int price)
        {
            resource = 0;
            price = 0;
            switch (participationType)
            {
                case TourneyFree:
                    return true;
                case TourneyTicket:
                    resource = TourneyTicketResource;
                    price = TourneyTicketPrice;
                    return true;
                case TourneyFood:
                    resource = TourneyFoodResource;
                    price = TourneyFoodPrice;
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The player's tourney shop: no generated equipment, and the time its replaceable goods
        /// are renewed; a refresh request renews them now.
        /// </summary>
        private WireWriter TourneyShop(Player player, int number, bool refresh)
        {
            return Header(ResponseTourneyShop, number).Message(TourneyShopResponseField, new WireWriter().Message(1, TourneyShopEntry(player, refresh)));
        }

        private WireWriter TourneyShopEntry(Player player, bool refresh)
        {
            int refreshTime;
            if (refresh || !_tourneyShopRefreshTimes.TryGetValue(player.GameId, out refreshTime) || refreshTime <= Now())
            {
                refreshTime = Now() + TourneyShopRefreshSeconds;
                _tourneyShopRefreshTimes[player.GameId] = refreshTime;
            }

            return new WireWriter().Int(2, refreshTime);
        }

        /// <summary>
        /// Crusades run here (EventsCrusade.cs): the short state says whether the player has one
        /// running, its food price, the player's throne grade and the current week-long top period.
        /// </summary>
        private WireWriter CrusadeShortState(Player player, int number)
        {
            int periodStart = Now() - Now() % CrusadePeriodSeconds;
            return Header(ResponseCrusadeShortState, number).Message(CrusadeShortStateResponseField, new WireWriter()
                    .Message(1, new WireWriter()
                            .Bool(1, true)
                            .Int(2, 1)
                            .Bool(3, _crusades.ContainsKey(player.GameId))
                            .Message(4, new WireWriter().Int(1, TourneyFoodResource).Int(2, CrusadeFoodPrice))
                            .Int(12, ThroneGrade(player))
                            .Message(10, new WireWriter().Int(1, periodStart).Int(2, periodStart + CrusadePeriodSeconds))
                            .Int(11, periodStart - CrusadePeriodSeconds)));
        }
    }
}
