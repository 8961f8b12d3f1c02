// Stand-in for the game's server (not the real product): the battles it sets up. A custom battle
// (the battle test cases' START_CUSTOM_BATTLE) is built from the request alone: the units as sent,
// numbered from 1 in request order (attackers first), each with the default weapon's reach and
// attack and the abilities and items named. A travel point's (or a festival point's) battle takes the
// point's price; the result the client reports of it (BATTLE_RESULT) gives its reward.
using System;
using System.Collections.Generic;

namespace Server
{
    public partial class GameServer
    {
        // BaseRequest.Types.Type / BaseResponse.Types.Type
        private const int RequestStartCustomBattle = 121;
        private const int RequestAttackPvePoint = 36;
        private const int RequestAttackSpecificPvePoint = 101;
        private const int RequestBattleResult = 69;
        private const int ResponseAttackResult = 36;
        private const int ResponseBattleResult = 11;
        // Extension fields
        private const int StartCustomBattleRequestField = 405;
        private const int AttackResultResponseField = 403;
        private const int TravelPointRequestField = 150;
        private const int BattleResultRequestField = 401;
        private const int BattleResultResponseField = 401;
        // Enum values
        private const int PveBattleType = 1;
        private const int SideAttacker = 1;
        private const int SideDefender = 2;
        private const int UnitTypeUnit = 1;
        private const int UnitTypeMob = 2;
        private const int SexMale = 1;
        private const int SpeedStat = 6;
        private const int PlainSpeed = 4;
        private const int CustomBattleSeed = 1;
        private const int BattleResultWinType = 1;
        // The player's spells in battle are object abilities numbered from this one by their slot.
        private const int PlayerSpellObjectAbilityId = 1000;

        // The plain travel point each player is fighting for (by game id), until its result comes.
        private readonly Dictionary<int, int> _pointsInBattle = new Dictionary<int, int>();

        private List<WireWriter> AnswerBattles(Player player, int type, int number, WireMessage request)
        {
            if (type == RequestBattleResult)
            {
                return BattleResult(player, number, request.GetMessage(BattleResultRequestField));
            }
            bool point = type == RequestAttackPvePoint || type == RequestAttackSpecificPvePoint;
            if (type != RequestStartCustomBattle && !point)
            {
                return null;
            }

            // A travel point's battle: the player's fighter against the point's guard (no stand-in keeps
            // the map's mobs, so both are plain fighters).
            WireMessage custom = point
                    ? WireMessage.Parse(new WireWriter()
                            .Message(1, PlainFighter("fighter", 100))
                            .Message(2, PlainFighter("guard", 50)).ToArray())
                    : request.GetMessage(StartCustomBattleRequestField) ?? new WireMessage();
            // A travel point's defender is the point: its id and title.
            int pointId = point ? (int) request.GetMessage(TravelPointRequestField).GetInt(1) : 0;
            WireWriter battle = new WireWriter()
                    .Int(1, PveBattleType)
                    .Message(2, new WireWriter().Int(1, player.GameId).String(2, "attacker"))
                    .Message(3, new WireWriter().Int(1, pointId).String(2, pointId != 0 ? "LID.TravelPoint." + pointId : "defender"));

            // The player's spells: always in a travel point's battle, in a custom one when it asks
            // for them (its add-spells flag 3).
            if (point || custom.GetInt(3) != 0)
            {
                battle.Message(5, BattlePlayer(player));
            }
            int id = 0;
            foreach (WireMessage unit in custom.GetMessages(1))
            {
                battle.Message(5, BattleObject(++id, SideAttacker, unit));
            }
            foreach (WireMessage unit in custom.GetMessages(2))
            {
                battle.Message(5, BattleObject(++id, SideDefender, unit));
            }
            battle.Int(7, custom.GetInt(7, CustomBattleSeed));
            // The battleground the client shows it on (a TravelPoint.Types.Background name).
            battle.String(9, "FOREST");
            // A travel point's battle names its point (TravelPointRequest: point id 1); a plain point
            // takes its food price, a festival point the festival zone's.
            if (point)
            {
                battle.Int(4, pointId);
                if (pointId >= 1 && pointId <= TravelPointsCount || type == RequestAttackSpecificPvePoint)
                {
                    GetLocation(player).Add(LocationFood, type == RequestAttackPvePoint ? -TravelPointFoodPrice : -FestivalZonePointPrice);
                    _pointsInBattle[player.GameId] = pointId;
                }
            }

            Console.WriteLine("Server: custom battle of " + id + " units");
            return new List<WireWriter>
            {
                Header(ResponseAttackResult, number).Message(AttackResultResponseField, new WireWriter().Message(1, battle))
            };
        }

        /// <summary>
        /// The client's result of its battle (BattleResultRequest: ClientBattleResult 1, its result 1):
        /// a won point gives the reward its travel info shows (an invaded point's while the invasion runs,
        /// always here) and is passed, and the win counts in the progress; the answer is
        /// BattleResultResponse (attacker changes 1: OpponentChanges, rewards 10).
        /// </summary>
        private List<WireWriter> BattleResult(Player player, int number, WireMessage request)
        {
            WireMessage result = request != null ? request.GetMessage(1) : null;
            bool win = result != null && result.GetInt(1, BattleResultWinType) == BattleResultWinType;
            int pointId;
            bool pointWon = _pointsInBattle.TryGetValue(player.GameId, out pointId) && win;
            _pointsInBattle.Remove(player.GameId);
            WireWriter changes = new WireWriter();
            if (pointWon)
            {
                LotteryPrize prize = pointId >= FestivalZoneFirstPointId ? FestivalPointPrize
                        : pointId <= InvasionPointsCount ? InvasionPointPrize : TravelPointPrize;
                changes.Message(10, prize.Reward());
                GiveLotteryPrize(player, prize);
                if (!PassedPoints(player).Contains(pointId))
                {
                    PassedPoints(player).Add(pointId);
                }
            }
            List<WireWriter> answers = new List<WireWriter>
            {
                Header(ResponseBattleResult, number).Message(BattleResultResponseField, new WireWriter().Message(1, changes))
            };
            if (win)
            {
                answers.AddRange(CountWonBattle(player));
            }
            return answers;
        }

        /// <summary>
        /// The player's entry (object 0 on the attacker's side): each battle slot's spell (ObjectAbility:
        /// id 1, ability 2, use limit 3) at the spell's grade, one use, and its drop settings (id 1,
        /// capacity 2, boss 3 and mob 4 drop chance): a killed enemy gives a used spell back.
        /// </summary>
        private WireWriter BattlePlayer(Player player)
        {
            PlayerLocation state = GetLocation(player);
            WireWriter battlePlayer = new WireWriter().Int(1, 0).Int(2, SideAttacker);
            foreach (KeyValuePair<int, int> slot in state.SpellSlots)
            {
                int objectAbilityId = PlayerSpellObjectAbilityId + slot.Key;
                battlePlayer.Message(3, new WireWriter().Int(1, objectAbilityId).Message(2, AbilityEntry(FireballAbilityId, state.FireballGrade)).Int(3, 1));
                battlePlayer.Message(5, new WireWriter().Int(1, objectAbilityId).Int(2, 1).Float(3, 1f).Float(4, 1f));
            }
            return battlePlayer;
        }

        /// <summary>
        /// A custom battle's unit with the fighter stat and health (UnitStat FIGHTER 1 = 1, HEALTH 5).
        /// </summary>
        private static WireWriter PlainFighter(string name, int health)
        {
            return new WireWriter()
                    .String(3, name)
                    .Message(6, new WireWriter().Int(1, 1).Float(2, 1))
                    .Message(6, new WireWriter().Int(1, 5).Float(2, health));
        }

        /// <summary>
        /// One unit of a custom battle: a mob (by its id and level) or a unit with the stats,
        /// items (in slots, in order) and abilities the request names; every unit carries the
        /// default weapon (a default item) and fights with its reach and attack.
        /// </summary>
        private static WireWriter BattleObject(int id, int side, WireMessage unit)
        {
            WireWriter battleObject = new WireWriter().Int(1, id).Int(2, side);
            List<long> abilityIds = new List<long> { FighterReachAbilityId, FighterAttackAbilityId };
            foreach (WireMessage ability in unit.GetMessages(5))
            {
                if (!abilityIds.Contains(ability.GetInt(1)))
                {
                    abilityIds.Add(ability.GetInt(1));
                }
            }
            foreach (long abilityId in abilityIds)
            {
                battleObject.Message(3, new WireWriter().Int(1, abilityId).Message(2, AbilityEntry(abilityId)));
            }
            battleObject.Int(4, unit.GetInt(7));

            // The stats as named over a plain fighter's walking speed; its current health with what
            // its fighter level adds (the client adds it to the base health itself).
            Dictionary<long, float> stats = new Dictionary<long, float> { { HealthStat, 0 }, { SpeedStat, PlainSpeed } };
            foreach (WireMessage stat in unit.GetMessages(6))
            {
                stats[stat.GetInt(1)] = stat.GetFloat(2);
            }
            WireWriter battleUnit = new WireWriter();
            foreach (KeyValuePair<long, float> stat in stats)
            {
                battleUnit.Message(1, new WireWriter().Int(1, stat.Key).Float(2, stat.Value));
            }
            float fighter;
            stats.TryGetValue(FighterStat, out fighter);
            stats[HealthStat] += FighterHealth(fighter);
            foreach (KeyValuePair<long, float> stat in stats)
            {
                battleUnit.Message(2, new WireWriter().Int(1, stat.Key).Float(2, stat.Value));
            }
            int index = 0;
            foreach (long equipmentId in unit.GetInts(4))
            {
                battleUnit.Message(3, new WireWriter().Message(1, Item(equipmentId)).Int(2, index++).Int(3, 1));
            }
            battleUnit.Message(4, DefaultWeapon());
            battleUnit.Int(5, SexMale).String(6, unit.GetString(3) ?? "unit " + id);

            WireMessage mob = unit.GetMessage(1);
            if (mob != null)
            {
                battleUnit.Int(13, mob.GetInt(1)).Int(15, UnitTypeMob).Int(16, mob.GetInt(2));
            }
            else
            {
                battleUnit.Int(13, unit.GetInt(2)).Int(15, UnitTypeUnit);
            }

            return battleObject.Message(10, battleUnit);
        }
    }
}
