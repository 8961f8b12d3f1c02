// Stand-in for the game's server (not the real product): the clan gifts. A member who buys a gift
// pack (in the store, which this stand-in never lets pay: only a test's own call records it) leaves
// the clan a gift event; each other member may take one share of it until none is left.
using System.Collections.Generic;

namespace Server
{
    public partial class GameServer
    {
        // BaseRequest.Types.Type GET_CLAN_GIFT and GetClanGiftRequest's extension field
        private const int RequestGetClanGift = 333;
        private const int GetClanGiftRequestField = 909;
        // BaseClanEvent.Types.Type CLAN_GIFT and ClanGiftEvent's extension field
        private const int ClanEventClanGift = 9;
        private const int ClanGiftEventField = 107;
        // ClanOperationResult.Types.Type CLAN_GIFT_IS_EMPTY, and ClanGetGiftOperationResult's extension field
        private const int ClanGiftIsEmpty = 29;
        private const int ClanGetGiftResultField = 101;
        // Settings section of the clan gifts (DataHelper reads tag 866 = field 108)
        private const int ClanGiftsSection = 108;
        // The gift pack: its price shown in the chat, its icon, its shares and each share's diamonds
        public const int ClanGiftId = 1;
        private const int ClanGiftPriceDiamonds = 500;
        public const int ClanGiftShares = 10;
        public const int ClanGiftShareDiamonds = 50;

        // The clans' gifts by their event's id.
        private readonly Dictionary<long, ClanGift> _clanGifts = new Dictionary<long, ClanGift>();

        private List<WireWriter> AnswerClanGifts(Player player, int type, int number, WireMessage request)
        {
            return type == RequestGetClanGift ? GetClanGift(player, number, request.GetMessage(GetClanGiftRequestField).GetInt(1))
                    : AnswerTourneyChat(player, type, number, request);
        }

        /// <summary>
        /// ClanGift settings (id 1, price 2: resources 1 of type 1 and value 2, icon 3).
        /// </summary>
        public static void WriteClanGiftSettings(WireWriter package)
        {
            package.Message(ClanGiftsSection, new WireWriter()
                    .Int(1, ClanGiftId)
                    .Message(2, new WireWriter().Message(1, new WireWriter().Int(1, ResourceDiamond).Int(2, ClanGiftPriceDiamonds)))
                    .String(3, "clanGift"));
        }

        /// <summary>
        /// Test-only call standing in for the store: the clan mate bought a gift pack, and the
        /// clan gets its gift event.
        /// </summary>
        public void ClanMateBoughtGift(int giverGameId)
        {
            lock (_lock)
            {
                Clan clan = _clansByMember[giverGameId];
                ClanGift gift = new ClanGift { EventId = ++_lastClanEventId, Time = Now(), ClanId = clan.Id, Giver = giverGameId, Left = ClanGiftShares };
                _clanGifts[gift.EventId] = gift;
                AddClanEvent(clan, clan.Members.Find(member => member.GameId == giverGameId), gift.ToEvent(false));
            }
        }

        /// <summary>
        /// A member takes one share of a clan mate's gift: its diamonds go to the member's castle,
        /// and the member gets the gift again as taken. The giver, a member who took a share and a
        /// gift with none left get nothing.
        /// </summary>
        private List<WireWriter> GetClanGift(Player player, int number, long giftId)
        {
            Clan clan;
            if (!_clansByMember.TryGetValue(player.GameId, out clan))
            {
                return new List<WireWriter> { ClanOperationResult(number, ClanPlayerHasNoClan) };
            }
            ClanGift gift;
            if (!_clanGifts.TryGetValue(giftId, out gift) || gift.ClanId != clan.Id)
            {
                return new List<WireWriter> { ClanOperationResult(number, ClanNotFound) };
            }
            if (gift.Left == 0 || gift.Giver == player.GameId || !gift.Takers.Add(player.GameId))
            {
                return new List<WireWriter> { ClanOperationResult(number, ClanGiftIsEmpty) };
            }

            gift.Left--;
            GetLocation(player).Add(LocationDiamond, ClanGiftShareDiamonds);
            return new List<WireWriter>
            {
                Header(ResponseClanOperationResult, number).Message(ClanOperationResultField, new WireWriter()
                        .Int(1, ClanSuccess)
                        .Message(ClanGetGiftResultField, new WireWriter().Message(1, DiamondsReward(ClanGiftShareDiamonds)))),
                ClanEvents(clan, number, gift.ToEvent(true))
            };
        }

        private class ClanGift
        {
            public long EventId;
            public int Time;
            public int ClanId;
            public int Giver;
            public int Left;
            public readonly HashSet<int> Takers = new HashSet<int>();

            /// <summary>
            /// BaseClanEvent (id 1, time 2, type 3) with its ClanGiftEvent: the gift 1, shares
            /// left 2, giver 3, the gift pack 4, taken by the member it goes to 5.
            /// </summary>
            public byte[] ToEvent(bool taken)
            {
                return new WireWriter()
                        .Int(1, EventId)
                        .Int(2, Time)
                        .Int(3, ClanEventClanGift)
                        .Message(ClanGiftEventField, new WireWriter()
                                .Int(1, EventId)
                                .Int(2, Left)
                                .Int(3, Giver)
                                .Int(4, ClanGiftId)
                                .Bool(5, taken))
                        .ToArray();
            }
        }
    }
}
