// Stand-in for the game's server (not the real product): clan members' requests for resources and
// the clan mates' donations that fill them, answered from the clans' small state (Social.cs), and
// the clan's events a member has not had yet, which come with the member's next answer (Social.cs).
using System.Collections.Generic;

namespace Server
{
    public partial class GameServer
    {
        // BaseRequest.Types.Type
        private const int RequestPlaceClanDonateBid = 218;
        private const int RequestDonateClanBid = 219;
        // SendClanDonateBidRequest's and ClanDonateRequest's extension fields
        private const int PlaceDonateBidRequestField = 905;
        private const int DonateRequestField = 906;
        // BaseClanEvent.Types.Type, and DonateBidEvent's extension field
        private const int ClanEventDonateBid = 10;
        private const int DonateBidEventField = 108;
        // ClanOperationResult.Types.Type
        private const int ClanPlayerHasNotClanHall = 9;
        private const int ClanDonateBidInvalid = 22;
        private const int ClanDonateBidNotFound = 23;
        private const int ClanDonateCountPerDayExceeded = 24;
        private const int ClanDonateMaxPiecesForBidExceeded = 25;
        private const int ClanDonateNotEnoughResources = 27;
        private const int ClanDonateHasActiveBid = 28;
        // The clan hall (Sh.Settings.Room.Types.Type CLAN_HALL) and its grades
        public const int ClanHallId = 10;
        private const int RoomClanHall = 18;
        private const int ClanHallGrades = 2;
        // Donations (ClanDonateSettings): a request asks for pieces of one resource, a member gives
        // one piece a time, a few to one request and some more a day.
        private const int DonatePieceSize = 100;
        private const int DonatePiecesCount = 5;
        private const int MaxDonatePiecesPerBid = 2;
        private const int MaxDonatePiecesPerDay = 10;
        private const int DonateBidCooldown = 3600;
        private const int DonationPeriodSeconds = 24 * 3600;
        // GlobalClanSettings' fields of the donations
        private const int ClanDonateSettingsField = 18;
        private const int ResetDonationPeriodField = 19;
        private static readonly int[] DonatedResources = { 2, 3 };

        // The open request of each member (by game id), and the pieces each member gave today.
        private readonly Dictionary<int, DonateBid> _donateBids = new Dictionary<int, DonateBid>();
        private readonly Dictionary<int, KeyValuePair<int, int>> _donatedToday = new Dictionary<int, KeyValuePair<int, int>>();
        // How many of their clan's changes each member has had.
        private readonly Dictionary<int, int> _clanChangesHad = new Dictionary<int, int>();

        private List<WireWriter> AnswerClanDonations(Player player, int type, int number, WireMessage request)
        {
            switch (type)
            {
                case RequestPlaceClanDonateBid:
                    return PlaceDonateBid(player, number, (int) request.GetMessage(PlaceDonateBidRequestField).GetInt(1));
                case RequestDonateClanBid:
                    WireMessage donate = request.GetMessage(DonateRequestField);
                    return Donate(player, number, (int) donate.GetInt(1), (int) donate.GetInt(2));
                default:
                    return AnswerClanGifts(player, type, number, request);
            }
        }

        /// <summary>
        /// A member with a clan hall asks the clan for a resource: one open request a member, a
        /// new one only after the cooldown. The request is a clan event the clan mates donate to.
        /// </summary>
        private List<WireWriter> PlaceDonateBid(Player player, int number, int resource)
        {
            Clan clan;
            if (!_clansByMember.TryGetValue(player.GameId, out clan))
            {
                return new List<WireWriter> { ClanOperationResult(number, ClanPlayerHasNoClan) };
            }
            RoomState hall = GetLocation(player).Rooms.Find(room => room.RoomId == ClanHallId);
            if (hall == null)
            {
                return new List<WireWriter> { ClanOperationResult(number, ClanPlayerHasNotClanHall) };
            }
            DonateBid open;
            if (_donateBids.TryGetValue(player.GameId, out open) && open.ClanId == clan.Id && Now() < open.CreateTime + DonateBidCooldown)
            {
                return new List<WireWriter> { ClanOperationResult(number, ClanDonateHasActiveBid) };
            }

            DonateBid bid = new DonateBid
            {
                EventId = ++_lastClanEventId,
                ClanId = clan.Id,
                CreateTime = Now(),
                Initiator = player.GameId,
                Role = clan.Roles[player.GameId],
                Resource = resource,
                Grade = hall.Grade,
                LeastPieces = DonatePiecesCount
            };
            _donateBids[player.GameId] = bid;
            bid.Event = bid.ToEvent();
            AddClanEvent(clan, player, bid.Event);
            return new List<WireWriter> { ClanOperationResult(number, ClanSuccess), ClanEvents(clan, number, bid.Event) };
        }

        /// <summary>
        /// A member gives one piece to a clan mate's open request for that resource: it is taken
        /// from the giver's castle and put into the asker's, and the request comes again with one
        /// piece less to go.
        /// </summary>
        private List<WireWriter> Donate(Player player, int number, int askerId, int resource)
        {
            Clan clan;
            if (!_clansByMember.TryGetValue(player.GameId, out clan))
            {
                return new List<WireWriter> { ClanOperationResult(number, ClanPlayerHasNoClan) };
            }
            DonateBid bid;
            if (!_donateBids.TryGetValue(askerId, out bid) || bid.ClanId != clan.Id || bid.Resource != resource || !clan.Roles.ContainsKey(askerId))
            {
                return new List<WireWriter> { ClanOperationResult(number, ClanDonateBidNotFound) };
            }
            if (askerId == player.GameId || bid.LeastPieces <= 0)
            {
                return new List<WireWriter> { ClanOperationResult(number, ClanDonateBidInvalid) };
            }
            int given;
            bid.Donations.TryGetValue(player.GameId, out given);
            if (given >= MaxDonatePiecesPerBid)
            {
                return new List<WireWriter> { ClanOperationResult(number, ClanDonateMaxPiecesForBidExceeded) };
            }
            int day = Now() / DonationPeriodSeconds;
            KeyValuePair<int, int> today;
            if (!_donatedToday.TryGetValue(player.GameId, out today) || today.Key != day)
            {
                today = new KeyValuePair<int, int>(day, 0);
            }
            if (today.Value >= MaxDonatePiecesPerDay)
            {
                return new List<WireWriter> { ClanOperationResult(number, ClanDonateCountPerDayExceeded) };
            }
            int piece = DonatePieceSize * bid.Grade;
            PlayerLocation giver = GetLocation(player);
            int has;
            giver.Resources.TryGetValue(resource, out has);
            if (has < piece)
            {
                return new List<WireWriter> { ClanOperationResult(number, ClanDonateNotEnoughResources) };
            }

            giver.Add(resource, -piece);
            GetLocation(clan.Members.Find(member => member.GameId == askerId)).Add(resource, piece);
            _donatedToday[player.GameId] = new KeyValuePair<int, int>(day, today.Value + 1);
            bid.Donations[player.GameId] = given + 1;
            bid.LeastPieces--;
            byte[] updated = bid.ToEvent();
            clan.Events[clan.Events.IndexOf(bid.Event)] = updated;
            bid.Event = updated;
            clan.Changes.Add(new KeyValuePair<int, byte[]>(player.GameId, updated));
            return new List<WireWriter> { ClanOperationResult(number, ClanSuccess), ClanEvents(clan, number, updated) };
        }

        /// <summary>
        /// ClanDonationInfo: when the player may ask again 1, the pieces they gave today 2, when
        /// the day's count starts again 3.
        /// </summary>
        private WireWriter DonationInfo(Player player)
        {
            DonateBid bid;
            KeyValuePair<int, int> today;
            int day = Now() / DonationPeriodSeconds;
            return new WireWriter()
                    .Int(1, _donateBids.TryGetValue(player.GameId, out bid) ? bid.CreateTime + DonateBidCooldown : 0)
                    .Int(2, _donatedToday.TryGetValue(player.GameId, out today) && today.Key == day ? today.Value : 0)
                    .Int(3, (day + 1) * DonationPeriodSeconds);
        }

        private WireWriter ClanEvents(Clan clan, int number, byte[] clanEvent)
        {
            return Header(ResponseClanEvents, number).Message(ClanEventsResponseField, new WireWriter()
                    .Message(1, ClanEventsView(clan, new List<byte[]> { clanEvent })));
        }

        private static void AddClanEvent(Clan clan, Player initiator, byte[] clanEvent)
        {
            clan.Events.Add(clanEvent);
            clan.Changes.Add(new KeyValuePair<int, byte[]>(initiator.GameId, clanEvent));
        }

        /// <summary>
        /// Adds to a member's answer their clan's events that other members made since the member
        /// last had them.
        /// </summary>
        private void AddNewClanEvents(Player player, WireWriter answer)
        {
            Clan clan;
            int had;
            if (!_clansByMember.TryGetValue(player.GameId, out clan) || !_clanChangesHad.TryGetValue(player.GameId, out had) || had >= clan.Changes.Count)
            {
                return;
            }
            List<byte[]> events = new List<byte[]>();
            for (int i = had; i < clan.Changes.Count; i++)
            {
                if (clan.Changes[i].Key != player.GameId)
                {
                    events.Add(clan.Changes[i].Value);
                }
            }
            _clanChangesHad[player.GameId] = clan.Changes.Count;
            if (events.Count > 0)
            {
                answer.Message(1, Header(ResponseClanEvents, 0).Message(ClanEventsResponseField, new WireWriter()
                        .Message(1, ClanEventsView(clan, events))));
            }
        }

        /// <summary>
        /// The clan hall's grades (Sh.Settings.Room), one stack each, no workers.
        /// </summary>
        public static IEnumerable<SettingsFile.RoomSettings> ClanHallRooms()
        {
            for (int grade = 1; grade <= ClanHallGrades; grade++)
            {
                yield return new SettingsFile.RoomSettings(ClanHallId, RoomClanHall, grade, "ClanHall", 0);
            }
        }

        /// <summary>
        /// The donations' part of the clans' settings (GlobalClanSettings 18 and 19): the limits,
        /// and per clan hall grade the resources one may ask for (resource 1, piece size 2, pieces
        /// 3) and the cooldown between requests.
        /// </summary>
        private static WireWriter AddDonateSettings(WireWriter settings)
        {
            WireWriter donate = new WireWriter().Int(1, MaxDonatePiecesPerDay).Int(2, MaxDonatePiecesPerBid);
            for (int grade = 1; grade <= ClanHallGrades; grade++)
            {
                WireWriter perGrade = new WireWriter().Int(1, grade);
                foreach (int resource in DonatedResources)
                {
                    perGrade.Message(2, new WireWriter().Int(1, resource).Int(2, DonatePieceSize * grade).Int(3, DonatePiecesCount));
                }
                donate.Message(3, perGrade.Int(3, DonateBidCooldown));
            }
            return settings.Message(ClanDonateSettingsField, donate).Int(ResetDonationPeriodField, DonationPeriodSeconds);
        }

        private class DonateBid
        {
            public long EventId;
            public int ClanId;
            public int CreateTime;
            public int Initiator;
            public int Role;
            public int Resource;
            public int Grade;
            public int LeastPieces;
            public readonly Dictionary<int, int> Donations = new Dictionary<int, int>();
            public byte[] Event;

            /// <summary>
            /// BaseClanEvent (id 1, time 2, type 3) with its DonateBidEvent: the asker 1 (member 1,
            /// role 2), resource 2, hall grade 3, pieces still wanted 4, donations 5 (player 1, pieces 2).
            /// </summary>
            public byte[] ToEvent()
            {
                WireWriter data = new WireWriter()
                        .Message(1, new WireWriter().Int(1, Initiator).Int(2, Role))
                        .Int(2, Resource)
                        .Int(3, Grade)
                        .Int(4, LeastPieces);
                foreach (KeyValuePair<int, int> donation in Donations)
                {
                    data.Message(5, new WireWriter().Int(1, donation.Key).Int(2, donation.Value));
                }
                return new WireWriter()
                        .Int(1, EventId)
                        .Int(2, CreateTime)
                        .Int(3, ClanEventDonateBid)
                        .Message(DonateBidEventField, data)
                        .ToArray();
            }
        }
    }
}
