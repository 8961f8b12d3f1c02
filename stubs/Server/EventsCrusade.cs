// Stand-in for the game's server (not the real product): the crusade a player starts with a squad
// of the location's units, against three rivals, each guarded by one fighter; its settings.
using System.Collections.Generic;
using System.Linq;

namespace Server
{
    public partial class GameServer
    {
        // BaseRequest.Types.Type / BaseResponse.Types.Type
        private const int RequestGetCrusadeFullState = 301;
        private const int RequestStartCrusade = 303;
        private const int RequestStartCrusadeBattle = 304;
        private const int RequestCollectCrusadeReward = 307;
        private const int RequestBuyCrusadeMercenary = 305;
        private const int ResponseBuyCrusadeMercenary = 177;
        private const int ResponseCrusadeState = 142;
        private const int ResponseCrusadeBattleResult = 143;
        // Extension fields
        private const int CrusadeFullStateResponseField = 921;
        private const int CrusadeBattleResultResponseField = 922;
        private const int StartCrusadeRequestField = 930;
        private const int CrusadeBuyMercenaryResponseField = 923;
        // Settings section (field number of the package): DataHelperCrusade reads tag 722.
        private const int CrusadeSection = 90;
        private const int CrusadeBattleShopSection = 91;
        // Settings section of the mobs (BattleDataProvider reads tag 162).
        private const int MobsSection = 20;
        private const int CrusadeBattleType = 8;
        // The stand-in's crusade: from throne grade 1, for food, with one to five units, three
        // rivals, each win worth its scores and food at the end.
        public const int CrusadeFoodPrice = 100;
        public const int CrusadeMaxUnits = 5;
        public const int CrusadeRivals = 3;
        public const int CrusadeWinFood = 50;
        // Each rival's win scores this many times its number in the period's top, whose first
        // place gets the food below.
        public const int CrusadeRivalScores = 10;
        private const int CrusadeTopSize = 100;
        private const int CrusadeTopFirstFood = 500;
        private const int CrusadeRivalUnitFirstId = 800001;
        // The battle shop's one mercenary: its slot, its unit and its price in diamonds.
        public const int CrusadeMercenarySlotId = 1;
        public const int CrusadeMercenaryUnitId = 700001;
        public const int CrusadeMercenaryDiamonds = 5;
        // The mercenary is a mob (its power comes from the mob's settings by level).
        private const int CrusadeMercenaryMobId = 701;
        private const int CrusadeMercenaryPower = 100;
        private const int CrusadeDiamond = 4;

        // Per player: the crusade running (its squad's unit ids; the next battle's number).
        private readonly Dictionary<int, CrusadeRun> _crusades = new Dictionary<int, CrusadeRun>();
        // Per player: the crusade top period (its start) of the last win and the period's scores.
        private readonly Dictionary<int, int[]> _crusadeScores = new Dictionary<int, int[]>();

        /// <summary>
        /// The answers to a crusade request, or null when the request is none of them.
        /// </summary>
        private List<WireWriter> AnswerCrusade(Player player, int type, int number, WireMessage request)
        {
            CrusadeRun run;
            _crusades.TryGetValue(player.GameId, out run);
            switch (type)
            {
                case RequestStartCrusade:
                    return new List<WireWriter> { StartCrusade(player, number, request.GetMessage(StartCrusadeRequestField)) };
                case RequestBuyCrusadeMercenary:
                    return new List<WireWriter> { BuyCrusadeMercenary(player, number, run, request.GetMessage(ShopGoodIdRequestField)) };
                case RequestGetCrusadeFullState:
                    return new List<WireWriter> { run == null ? Error(number, "no crusade") : CrusadeState(player, number, run) };
                case RequestStartCrusadeBattle:
                    if (run == null || run.Wins == CrusadeRivals)
                    {
                        return new List<WireWriter> { Error(number, "no crusade battle") };
                    }
                    return CrusadeBattle(player, number, run);
                case RequestCollectCrusadeReward:
                    if (run != null)
                    {
                        // The wins' food; the crusade is over.
                        GetLocation(player).Add(TourneyFoodResource, CrusadeWinFood * run.Wins);
                        _crusades.Remove(player.GameId);
                    }
                    return new List<WireWriter> { Header(ResponseStatus, number) };
                default:
                    return null;
            }
        }

        /// <summary>
        /// Starts a crusade with the squad asked (one to five of the location's units) for its food
        /// price; answers with its full state.
        /// </summary>
        private WireWriter StartCrusade(Player player, int number, WireMessage request)
        {
            List<long> units = request != null ? request.GetInts(1) : new List<long>();
            int food;
            GetLocation(player).Resources.TryGetValue(TourneyFoodResource, out food);
            if (_crusades.ContainsKey(player.GameId) || units.Count < 1 || units.Count > CrusadeMaxUnits || food < CrusadeFoodPrice)
            {
                return Error(number, "crusade can not be started");
            }
            GetLocation(player).Add(TourneyFoodResource, -CrusadeFoodPrice);
            CrusadeRun run = new CrusadeRun { BattleNum = 1 };
            run.UnitIds.AddRange(units.ConvertAll(id => (int) id));
            _crusades[player.GameId] = run;
            return CrusadeState(player, number, run);
        }

        /// <summary>
        /// CrusadeState: next battle 1, units 2, active units 3 (unit id 1, slot 2, health 3), rivals
        /// 7 (number 1, name 2, level 3, units 5), throne 8, the average fighter stat 9, an empty
        /// shop 10, active unit slots 13.
        /// </summary>
        private WireWriter CrusadeState(Player player, int number, CrusadeRun run)
        {
            WireWriter state = new WireWriter().Int(1, run.BattleNum);
            foreach (int unitId in run.UnitIds)
            {
                state.Message(2, CrusadeUnit(unitId, "unit " + unitId, 100));
            }
            AddActiveCrusadeUnits(state, 3, run);
            for (int rival = 1; rival <= CrusadeRivals; rival++)
            {
                state.Message(7, new WireWriter().Int(1, rival).String(2, "Rival " + rival).Int(3, 1)
                        .Message(5, CrusadeUnit(CrusadeRivalUnitFirstId + rival, "guard", 50)));
            }
            // The battle shop (mercenaries 1: slot 1, unit 2, bought 3).
            state.Int(8, ThroneGrade(player)).Int(9, 100)
                    .Message(10, new WireWriter().Message(1, new WireWriter().Int(1, CrusadeMercenarySlotId)
                            .Message(2, CrusadeUnit(CrusadeMercenaryUnitId, "mercenary", 100))
                            .Bool(3, run.UnitIds.Contains(CrusadeMercenaryUnitId))))
                    .Int(13, CrusadeMaxUnits);
            return Header(ResponseCrusadeState, number).Message(CrusadeFullStateResponseField, new WireWriter().Message(1, state));
        }

        /// <summary>
        /// The mercenary, once a crusade, for its diamonds: it joins the squad in the next slot
        /// (active while a slot is free).
        /// </summary>
        private WireWriter BuyCrusadeMercenary(Player player, int number, CrusadeRun run, WireMessage request)
        {
            int diamonds;
            GetLocation(player).Resources.TryGetValue(CrusadeDiamond, out diamonds);
            if (run == null || request == null || request.GetInt(1) != CrusadeMercenarySlotId || run.UnitIds.Contains(CrusadeMercenaryUnitId)
                || diamonds < CrusadeMercenaryDiamonds)
            {
                return Error(number, "mercenary can not be bought");
            }
            GetLocation(player).Add(CrusadeDiamond, -CrusadeMercenaryDiamonds);
            run.UnitIds.Add(CrusadeMercenaryUnitId);
            return Header(ResponseBuyCrusadeMercenary, number).Message(CrusadeBuyMercenaryResponseField, new WireWriter()
                    .Int(1, run.UnitIds.Count - 1)
                    .Message(2, CrusadeUnit(CrusadeMercenaryUnitId, "mercenary", 100))
                    .Bool(3, run.UnitIds.Count <= CrusadeMaxUnits));
        }

        private static void AddActiveCrusadeUnits(WireWriter message, int field, CrusadeRun run)
        {
            for (int slot = 0; slot < run.UnitIds.Count; slot++)
            {
                message.Message(field, new WireWriter().Int(1, run.UnitIds[slot]).Int(2, slot).Float(3, 100));
            }
        }

        /// <summary>
        /// CrusadeUnit: id 1, the battle unit 2 (a plain fighter: stats 1 and 2, sex 5, name 6, id 13,
        /// unit type 15, a mob's level 16), mercenary 3, abilities 4.
        /// </summary>
        private static WireWriter CrusadeUnit(int id, string name, int health)
        {
            WireMessage fighter = WireMessage.Parse(PlainFighter(name, health).ToArray());
            WireWriter unit = new WireWriter();
            foreach (WireMessage stat in fighter.GetMessages(6))
            {
                unit.Message(1, new WireWriter().Int(1, stat.GetInt(1)).Float(2, stat.GetFloat(2)));
            }
            foreach (WireMessage stat in fighter.GetMessages(6))
            {
                unit.Message(2, new WireWriter().Int(1, stat.GetInt(1)).Float(2, stat.GetFloat(2)));
            }
            unit.Int(5, SexMale).String(6, name);
            if (id == CrusadeMercenaryUnitId)
            {
                // The mercenary: a mob of level 1.
                unit.Int(13, CrusadeMercenaryMobId).Int(15, UnitTypeMob).Int(16, 1);
            }
            else
            {
                unit.Int(13, id).Int(15, UnitTypeUnit);
            }
            WireWriter crusadeUnit = new WireWriter().Int(1, id).Message(2, unit).Bool(3, id == CrusadeMercenaryUnitId);
            // The mercenary fights with the fighters' attack.
            return id == CrusadeMercenaryUnitId ? crusadeUnit.Message(4, AbilityEntry(FighterAttackAbilityId)) : crusadeUnit;
        }

        /// <summary>
        /// The next rival's battle: the squad's fighters against the rival's guard, which the squad
        /// wins (its result comes first: the next battle, the squad as it was).
        /// </summary>
        private List<WireWriter> CrusadeBattle(Player player, int number, CrusadeRun run)
        {
            WireWriter battle = new WireWriter()
                    .Int(1, CrusadeBattleType)
                    .Message(2, new WireWriter().Int(1, player.GameId).String(2, player.Name))
                    .Message(3, new WireWriter().Int(1, 0).String(2, "Rival " + run.BattleNum));
            int id = 0;
            foreach (int unitId in run.UnitIds)
            {
                battle.Message(5, BattleObject(++id, SideAttacker, WireMessage.Parse(PlainFighter("unit " + unitId, 100).ToArray())));
            }
            battle.Message(5, BattleObject(++id, SideDefender, WireMessage.Parse(PlainFighter("guard", 50).ToArray())))
                    .Int(7, CustomBattleSeed)
                    .String(9, "CRUSADE");
            // After the last rival the crusade stays at its battle, the rival's guard dead (current
            // opponent's units 6: unit id 1, health 3).
            _crusadeScores[player.GameId] = new[] { CrusadePeriodStart(), CrusadeScores(player, CrusadePeriodStart()) + CrusadeRivalScores * run.BattleNum };
            run.Wins++;
            run.BattleNum = System.Math.Min(run.Wins + 1, CrusadeRivals);
            WireWriter changes = new WireWriter().Int(1, run.BattleNum);
            AddActiveCrusadeUnits(changes, 2, run);
            if (run.Wins == CrusadeRivals)
            {
                changes.Message(6, new WireWriter().Int(1, CrusadeRivalUnitFirstId + CrusadeRivals).Float(3, 0));
            }
            return new List<WireWriter>
            {
                Header(ResponseCrusadeBattleResult, 0).Message(CrusadeBattleResultResponseField, new WireWriter().Message(1, changes)),
                Header(ResponseAttackResult, number).Message(AttackResultResponseField, new WireWriter().Message(1, battle))
            };
        }

        /// <summary>
        /// The crusade's settings and its battle shop's. CrusadeSettings: most spells 1, most and least units 2 and 3, the least throne grade 4,
        /// by throne grade 5 (grade 1, price 2: attempt 1 for food, each rival's battle 3: number 1,
        /// reward pack 2 (the wooden chest's), scores 5).
        /// </summary>
        private static void WriteCrusadeSettings(WireWriter package)
        {
            WireWriter crusade = new WireWriter().Int(1, 0).Int(2, CrusadeMaxUnits).Int(3, 1).Int(4, 1);
            for (int grade = 1; grade <= 10; grade++)
            {
                WireWriter byThrone = new WireWriter().Int(1, grade)
                        .Message(2, new WireWriter().Message(1, new WireWriter().Int(1, 1)
                                .Message(2, new WireWriter().Int(1, TourneyFoodResource).Int(2, CrusadeFoodPrice))));
                for (int rival = 1; rival <= CrusadeRivals; rival++)
                {
                    byThrone.Message(3, new WireWriter().Int(1, rival).Int(2, WoodenChestRewardPackId).Int(5, CrusadeRivalScores * rival));
                }
                crusade.Message(5, byThrone);
            }
            // The period top (6): its size 1 and the first place's reward 2 (place 1, rewards 2).
            crusade.Message(6, new WireWriter().Int(1, CrusadeTopSize)
                    .Message(2, new WireWriter().Int(1, 1).Message(2, new LotteryPrize(0, 0, TourneyFoodResource, CrusadeTopFirstFood).Reward())));
            package.Message(CrusadeSection, crusade);
            // CrusadeBattleShopSettings: the mercenaries for any average fighter stat 1 (stats 1:
            // from, to; a category 2 of one slot: id 1, diamonds 2, free in a promo 4), the spells by
            // throne grade 2 (grade 1; none).
            WireWriter battleShop = new WireWriter().Message(1, new WireWriter().Int(1, 0).Int(1, 100000)
                    .Message(2, new WireWriter().String(1, "LID.Crusade.Shop.Mercenaries")
                            .Message(2, new WireWriter().Int(1, CrusadeMercenarySlotId).Int(2, CrusadeMercenaryDiamonds).Bool(4, false))));
            for (int grade = 1; grade <= 10; grade++)
            {
                battleShop.Message(2, new WireWriter().Int(1, grade));
            }
            package.Message(CrusadeBattleShopSection, battleShop);
            // MobSettings of the mercenary: id 1, power by level 15.
            package.Message(MobsSection, new WireWriter().Int(1, CrusadeMercenaryMobId).Int(15, CrusadeMercenaryPower));
        }

        /// <summary>
        /// The top of the asked crusade period: the players who scored in it, highest first (top
        /// entries 2: player 1, scores 2), and the asking player's scores 3.
        /// </summary>
        private WireWriter CrusadePeriodTop(Player player, int number, WireMessage request)
        {
            int startTime = request != null ? (int) request.GetInt(1) : 0;
            WireWriter top = new WireWriter().Int(1, startTime);
            foreach (Player scorer in _playersByDevice.Values.Where(other => CrusadeScores(other, startTime) > 0)
                         .OrderByDescending(other => CrusadeScores(other, startTime)))
            {
                top.Message(2, new WireWriter().Message(1, new WireWriter().Message(1, Character(scorer, null))).Int(2, CrusadeScores(scorer, startTime)));
            }
            return Header(ResponseCrusadeTop, number).Message(CrusadePeriodTopResponseField, top.Int(3, CrusadeScores(player, startTime)));
        }

        private int CrusadeScores(Player player, int periodStart)
        {
            int[] scores;
            return _crusadeScores.TryGetValue(player.GameId, out scores) && scores[0] == periodStart ? scores[1] : 0;
        }

        private static int CrusadePeriodStart()
        {
            return Now() - Now() % CrusadePeriodSeconds;
        }

        private class CrusadeRun
        {
            public readonly List<int> UnitIds = new List<int>();
            public int BattleNum;
            public int Wins;
        }
    }
}
