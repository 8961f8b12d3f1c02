// Stand-in for the game's server (not the real product): the PvP point of the plain travel zone —
// its opponent is the newest other player the server keeps — its info, the scouting of the
// opponent's castle and the attack on it (the two barracks squads' battle).
using System.Collections.Generic;
using System.Linq;

namespace Server
{
    public partial class GameServer
    {
        // BaseRequest.Types.Type / BaseResponse.Types.Type
        private const int RequestScoutPlayer = 66;
        private const int RequestAttackPlayer = 67;
        private const int RequestGetPvpPointInfo = 75;
        private const int ResponseScoutPlayer = 35;
        private const int ResponsePvpPointInfo = 42;
        // Extension fields
        private const int ScoutPlayerResponseField = 405;
        private const int PvpPointInfoResponseField = 407;
        // Sh.Settings.TravelPoint.Types.Type PVP
        private const int PointTypePvp = 2;
        // Sh.Settings.BattleType PVP_BATTLE_TYPE
        private const int PvpBattleType = 2;
        // The PvP point follows the plain zone's PvE points.
        public const int PvpPointId = TravelPointsCount + 1;

        /// <summary>
        /// The answers to a PvP point's request, or null when the request is none of them.
        /// </summary>
        private List<WireWriter> AnswerScouting(Player player, int type, int number, WireMessage request)
        {
            switch (type)
            {
                case RequestGetPvpPointInfo:
                case RequestScoutPlayer:
                case RequestAttackPlayer:
                {
                    WireMessage point = request.GetMessage(TravelPointRequestField);
                    Player opponent = PvpOpponent(player);
                    if (point == null || point.GetInt(1) != PvpPointId || opponent == null)
                    {
                        return Fail(number, "no such pvp point");
                    }
                    if (type == RequestGetPvpPointInfo)
                    {
                        return new List<WireWriter> { Header(ResponsePvpPointInfo, number).Message(PvpPointInfoResponseField, new WireWriter().Message(1, PvpPointInfo(opponent))) };
                    }
                    if (type == RequestAttackPlayer)
                    {
                        return new List<WireWriter> { Header(ResponseAttackResult, number).Message(AttackResultResponseField, new WireWriter().Message(1, PvpBattle(player, opponent))) };
                    }
                    // ScoutPlayerResponse: location 1 (as the player's own location is sent), current time 2, the
                    // attacker's barracks units 3, pvp point info 5, the attacker's own info 11 (resources 1,
                    // capacities 2: none; throne level 3: 1; max squad size 4: the barracks' places), the
                    // defender's trophies 12 and customize items 13 (none).
                    WireWriter location = new WireWriter()
                            .Int(6, 0)
                            .Int(7, opponent.Experience)
                            .Int(8, 1)
                            .Int(10, opponent.WorkersCount);
                    AddLocationContent(opponent, location);
                    WireWriter scout = new WireWriter().Message(1, location).Int(2, Now());
                    foreach (UnitState unit in Squad(player))
                    {
                        scout.Message(3, unit.ToEntry());
                    }
                    RoomState barracks = GetLocation(player).Rooms.FirstOrDefault(room => room.RoomId == SettingsFile.BarracksId);
                    return new List<WireWriter> { Header(ResponseScoutPlayer, number).Message(ScoutPlayerResponseField, scout
                            .Message(5, PvpPointInfo(opponent))
                            .Message(11, new WireWriter().Message(1, new WireWriter()).Message(2, new WireWriter()).Int(3, 1)
                                    .Int(4, barracks == null ? 0 : SettingsFile.FindRoom(barracks.RoomId, barracks.Grade).MaxWorkers))
                            .Message(12, new WireWriter())
                            .Message(13, new WireWriter())) };
                }
                default:
                    return null;
            }
        }

        /// <summary>
        /// The PvP point in the plain zone's settings (as WriteTravelZoneSettings writes its PvE points).
        /// </summary>
        private static void AddPvpSettingsPoint(WireWriter zone)
        {
            zone.Message(5, new WireWriter()
                    .Int(1, PvpPointId)
                    .Int(4, TravelPointFoodPrice)
                    .String(6, "LID.TravelPoint." + PvpPointId)
                    .Int(8, PointTypePvp)
                    .Float(9, 10f * PvpPointId)
                    .Float(10, 0f)
                    .Float(11, 5f * PvpPointId)
                    .Int(12, BackgroundForest));
        }

        /// <summary>
        /// The PvP point in the travel map (TravelMapResponse field 4, PvpPoint: point id 1, opponent with
        /// clan info 2), when the server keeps another player.
        /// </summary>
        private void AddPvpPoints(Player player, WireWriter travelMap)
        {
            Player opponent = PvpOpponent(player);
            if (opponent != null)
            {
                travelMap.Message(4, new WireWriter().Int(1, PvpPointId).Message(2, new WireWriter().Message(1, Character(opponent, null))));
            }
        }

        /// <summary>
        /// PvpPointInfo: point id 1, opponent with clan info 2, rating delta 3 (win 1, lose 2), win rewards 4
        /// and attack price 5 (none).
        /// </summary>
        private static WireWriter PvpPointInfo(Player opponent)
        {
            return new WireWriter()
                    .Int(1, PvpPointId)
                    .Message(2, new WireWriter().Message(1, Character(opponent, null)))
                    .Message(3, new WireWriter().Int(1, 10).Int(2, 5))
                    .Message(4, new WireWriter())
                    .Message(5, new WireWriter());
        }

        /// <summary>
        /// A player's squad: the units working in the barracks.
        /// </summary>
        private List<UnitState> Squad(Player player)
        {
            PlayerLocation location = GetLocation(player);
            return location.Units.Where(unit => location.Rooms.Any(room => room.Id == unit.RoomId && room.RoomId == SettingsFile.BarracksId)).ToList();
        }

        /// <summary>
        /// The attack on the PvP point: the player's squad against the opponent's (as the other battles, each
        /// unit by its name and stats), on the point's battleground.
        /// </summary>
        private WireWriter PvpBattle(Player player, Player opponent)
        {
            WireWriter battle = new WireWriter()
                    .Int(1, PvpBattleType)
                    .Message(2, new WireWriter().Int(1, player.GameId).String(2, player.Name))
                    .Message(3, new WireWriter().Int(1, opponent.GameId).String(2, opponent.Name))
                    .Int(4, PvpPointId);
            int id = 0;
            foreach (Player side in new[] { player, opponent })
            {
                foreach (UnitState unit in Squad(side))
                {
                    WireWriter fighter = new WireWriter().String(3, unit.Name);
                    foreach (KeyValuePair<int, int> stat in unit.Stats)
                    {
                        fighter.Message(6, new WireWriter().Int(1, stat.Key).Float(2, stat.Value));
                    }
                    battle.Message(5, BattleObject(++id, side == player ? SideAttacker : SideDefender, WireMessage.Parse(fighter.ToArray())));
                }
            }
            return battle.Int(7, CustomBattleSeed).String(9, "FOREST");
        }

        /// <summary>
        /// The PvP point's opponent: the newest other player, or null when there is none.
        /// </summary>
        private Player PvpOpponent(Player player)
        {
            return _playersByDevice.Values.Where(other => other.GameId != player.GameId).OrderByDescending(other => other.GameId).FirstOrDefault();
        }
    }
}
