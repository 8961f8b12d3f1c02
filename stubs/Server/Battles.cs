// Stand-in for the game's server (not the real product): the battles it sets up. A custom battle
// (the battle test cases' START_CUSTOM_BATTLE) is built from the request alone: the units as sent,
// numbered from 1 in request order (attackers first), each with the abilities and items named.
using System;
using System.Collections.Generic;

namespace Server
{
    public partial class GameServer
    {
        // BaseRequest.Types.Type / BaseResponse.Types.Type
        private const int RequestStartCustomBattle = 121;
        private const int RequestAttackPvePoint = 36;
        private const int ResponseAttackResult = 36;
        // Extension fields
        private const int StartCustomBattleRequestField = 405;
        private const int AttackResultResponseField = 403;
        // Enum values
        private const int PveBattleType = 1;
        private const int SideAttacker = 1;
        private const int SideDefender = 2;
        private const int UnitTypeUnit = 1;
        private const int UnitTypeMob = 2;
        private const int SexMale = 1;
        private const int CustomBattleSeed = 1;

        private List<WireWriter> AnswerBattles(Player player, int type, int number, WireMessage request)
        {
            if (type != RequestStartCustomBattle && type != RequestAttackPvePoint)
            {
                return null;
            }

            // A travel point's battle: the player's fighter against the point's guard (no stand-in keeps
            // the map's mobs, so both are plain fighters).
            WireMessage custom = type == RequestAttackPvePoint
                    ? WireMessage.Parse(new WireWriter()
                            .Message(1, PlainFighter("fighter", 100))
                            .Message(2, PlainFighter("guard", 50)).ToArray())
                    : request.GetMessage(StartCustomBattleRequestField) ?? new WireMessage();
            WireWriter battle = new WireWriter()
                    .Int(1, PveBattleType)
                    .Message(2, new WireWriter().Int(1, player.GameId).String(2, "attacker"))
                    .Message(3, new WireWriter().Int(1, 0).String(2, "defender"));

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

            Console.WriteLine("Server: custom battle of " + id + " units");
            return new List<WireWriter>
            {
                Header(ResponseAttackResult, number).Message(AttackResultResponseField, new WireWriter().Message(1, battle))
            };
        }

        /// <summary>
        /// A custom battle's unit with the fighters' reach and attack 5, the fighter stat, health and speed (UnitStat FIGHTER 1 = 100, HEALTH 5, SPEED 6 = 4).
        /// </summary>
        private static WireWriter PlainFighter(string name, int health)
        {
            return new WireWriter()
                    .String(3, name)
                    .Message(5, new WireWriter().Int(1, FighterReachAbilityId))
                    .Message(5, new WireWriter().Int(1, FighterAttackAbilityId))
                    .Message(6, new WireWriter().Int(1, 1).Float(2, 100))
                    .Message(6, new WireWriter().Int(1, 5).Float(2, health))
                    .Message(6, new WireWriter().Int(1, 6).Float(2, 4));
        }

        /// <summary>
        /// One unit of a custom battle: a mob (by its id and level) or a unit with the stats,
        /// items (in slots, in order) and abilities the request names.
        /// </summary>
        private static WireWriter BattleObject(int id, int side, WireMessage unit)
        {
            WireWriter battleObject = new WireWriter().Int(1, id).Int(2, side);
            foreach (WireMessage ability in unit.GetMessages(5))
            {
                battleObject.Message(3, new WireWriter().Int(1, ability.GetInt(1)).Message(2, AbilityEntry(ability.GetInt(1))));
            }
            battleObject.Int(4, unit.GetInt(7));

            WireWriter battleUnit = new WireWriter();
            foreach (WireMessage stat in unit.GetMessages(6))
            {
                battleUnit.Message(1, new WireWriter().Int(1, stat.GetInt(1)).Float(2, stat.GetFloat(2)));
            }
            foreach (WireMessage stat in unit.GetMessages(6))
            {
                battleUnit.Message(2, new WireWriter().Int(1, stat.GetInt(1)).Float(2, stat.GetFloat(2)));
            }
            int index = 0;
            foreach (long equipmentId in unit.GetInts(4))
            {
                battleUnit.Message(3, new WireWriter().Message(1, new WireWriter().Int(1, equipmentId)).Int(2, index++).Int(3, 1));
            }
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
