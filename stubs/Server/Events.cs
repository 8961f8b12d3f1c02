// Stand-in for the game's server (not the real product): the tourney and crusade requests,
// answered from a small state kept per player.
using System.Collections.Generic;

namespace Server
{
    public partial class GameServer
    {
        // BaseRequest.Types.Type
        private const int RequestGetTourneyState = 241;
        private const int RequestGetTourneyShop = 253;
        private const int RequestUpdateTourneyShopReplaceableGoods = 254;
        private const int RequestGetCrusadeShortState = 302;
        private const int RequestGetCrusadePeriodTop = 314;
        // BaseResponse.Types.Type
        private const int ResponseTourneyState = 101;
        private const int ResponseTourneyShop = 108;
        private const int ResponseCrusadeShortState = 141;
        private const int ResponseCrusadeTop = 197;
        // Extension fields
        private const int TourneyStateResponseField = 931;
        private const int TourneyShopResponseField = 935;
        private const int CrusadeShortStateResponseField = 920;
        private const int CrusadePeriodTopResponseField = 925;
        private const int CrusadePeriodTopRequestField = 931;
        private const int TourneyStateUnavailableField = 100;
        // TourneyStateType / TourneyStateUnavailable.Types.Reason
        private const int TourneyStateUnavailable = 0;
        private const int TourneyUnavailableRequirements = 1;
        // The stand-in's rules: the tourney opens at this player level; the tourney shop's
        // replaceable goods are renewed after this many seconds; a crusade top period lasts a week.
        private const int TourneyMinLevel = 5;
        private const int TourneyShopRefreshSeconds = 3600;
        private const int CrusadePeriodSeconds = 7 * 24 * 3600;

        private readonly Dictionary<int, int> _tourneyShopRefreshTimes = new Dictionary<int, int>();

        /// <summary>
        /// The answers to a tourney, crusade or lottery request, or null when the request is none of
        /// them.
        /// </summary>
        private List<WireWriter> AnswerEvents(Player player, int type, int number, WireMessage request)
        {
            switch (type)
            {
                case RequestGetTourneyState:
                    return new List<WireWriter> { TourneyState(player, number) };
                case RequestGetTourneyShop:
                    return new List<WireWriter> { TourneyShop(player, number, false) };
                case RequestUpdateTourneyShopReplaceableGoods:
                    return new List<WireWriter> { TourneyShop(player, number, true) };
                case RequestGetCrusadeShortState:
                    return new List<WireWriter> { CrusadeShortState(number) };
                case RequestGetCrusadePeriodTop:
                    return new List<WireWriter> { CrusadePeriodTop(number, request.GetMessage(CrusadePeriodTopRequestField)) };
                default:
                    return AnswerLottery(player, type, number, request);
            }
        }

        /// <summary>
        /// Below the tourney's level the tourney is unavailable for its requirements; this server
        /// runs no tourneys, so above it the tourney is unavailable as switched off.
        /// </summary>
        private static WireWriter TourneyState(Player player, int number)
        {
            int level = 1 + player.Experience / 100;
            WireWriter unavailable = new WireWriter();
            if (level < TourneyMinLevel)
            {
                unavailable.Int(1, TourneyUnavailableRequirements);
            }

            return Header(ResponseTourneyState, number).Message(TourneyStateResponseField, new WireWriter()
                    .Message(1, new WireWriter()
                            .Int(1, TourneyStateUnavailable)
                            .Int(2, 0)
                            .Message(TourneyStateUnavailableField, unavailable)));
        }

        /// <summary>
        /// The player's tourney shop: no generated equipment, and the time its replaceable goods
        /// are renewed; a refresh request renews them now.
        /// </summary>
        private WireWriter TourneyShop(Player player, int number, bool refresh)
        {
            int refreshTime;
            if (refresh || !_tourneyShopRefreshTimes.TryGetValue(player.GameId, out refreshTime) || refreshTime <= Now())
            {
                refreshTime = Now() + TourneyShopRefreshSeconds;
                _tourneyShopRefreshTimes[player.GameId] = refreshTime;
            }

            return Header(ResponseTourneyShop, number).Message(TourneyShopResponseField, new WireWriter()
                    .Message(1, new WireWriter().Int(2, refreshTime)));
        }

        /// <summary>
        /// This server runs no crusades: the short state says so, with the current week-long top
        /// period.
        /// </summary>
        private static WireWriter CrusadeShortState(int number)
        {
            int periodStart = Now() - Now() % CrusadePeriodSeconds;
            return Header(ResponseCrusadeShortState, number).Message(CrusadeShortStateResponseField, new WireWriter()
                    .Message(1, new WireWriter()
                            .Bool(1, false)
                            .Message(10, new WireWriter().Int(1, periodStart).Int(2, periodStart + CrusadePeriodSeconds))
                            .Int(11, periodStart - CrusadePeriodSeconds)));
        }

        /// <summary>
        /// The top of the asked crusade period: with no crusades run here it has no entries and the
        /// player has no score.
        /// </summary>
        private static WireWriter CrusadePeriodTop(int number, WireMessage request)
        {
            int startTime = request != null ? (int) request.GetInt(1) : 0;
            return Header(ResponseCrusadeTop, number).Message(CrusadePeriodTopResponseField, new WireWriter()
                    .Int(1, startTime)
                    .Int(3, 0));
        }
    }
}
