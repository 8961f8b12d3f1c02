// Stand-in for the game's server (not the real product): the runes in the settings package, a new
// player's rune in storage, and the rune insertion into a unit's weapon, answered from each
// player's runes.
using System.Collections.Generic;
using System.Linq;

namespace Server
{
    public partial class GameServer
    {
        // Settings section (field number of the package): DataHelperRunes reads tag 898 = field 112.
        private const int RuneSettingsSection = 112;
        // BaseRequest.Types.Type INSERT_RUNE, BaseResponse.Types.Type INSERT_RUNE_RESPONSE and the
        // extension fields
        private const int RequestInsertRune = 342;
        private const int ResponseInsertRune = 165;
        private const int InsertRuneRequestField = 999;
        private const int InsertRuneResponseField = 980;
        // ItemEntry type RUNE_ITEM and its RuneEntry extension
        private const int RuneItem = 4;
        private const int RuneItemField = 105;
        // The stand-in's rune: its group turns the default weapon's attack into the fireball's strike;
        // the group's battle class is the default weapon's (TANK 1, the settings' battle class).
        public const int FireRuneId = 1;
        public const int FireRuneGroupId = 1;
        public const int FireRuneIndex = 3001;
        private const int DefaultWeaponBattleClass = 1;
        // DataHelper reads the battle classes at tag 458 = field 57.
        private const int BattleClassSection = 57;

        // Runes in each player's storage (by game id): a new player has one.
        private readonly Dictionary<int, int> _storedRunes = new Dictionary<int, int>();

        /// <summary>
        /// Sh.Settings.RuneSettings: runes 1 (Rune: id 1, name 2, icon 3, rarity 4, group 5) and groups 2
        /// (RuneTransformationGroup: id 1, battle class 2, transformations 3 (from 1, to 2), name 4, icon 5).
        /// </summary>
        public static void WriteRuneSettings(WireWriter package)
        {
            // Sh.Settings.BattleClass: type 1, description 2, icon 3.
            package.Message(BattleClassSection, new WireWriter()
                    .Int(1, DefaultWeaponBattleClass)
                    .String(2, "LID.BattleClass.Tank")
                    .String(3, "battle_class_tank"));
            package.Message(RuneSettingsSection, new WireWriter()
                    .Message(1, new WireWriter()
                            .Int(1, FireRuneId)
                            .String(2, "LID.Rune.Fire")
                            .String(3, "rune_fire")
                            .Int(4, 1)
                            .Int(5, FireRuneGroupId))
                    .Message(2, new WireWriter()
                            .Int(1, FireRuneGroupId)
                            .Int(2, DefaultWeaponBattleClass)
                            .Message(3, new WireWriter().Int(1, FighterAttackAbilityId).Int(2, FireballAbilityId))
                            .String(4, "LID.RuneGroup.Fire")
                            .String(5, "rune_group_fire")));
        }

        /// <summary>
        /// The player's runes as a stored item of the location (field 4: id 1, index 2, count 3, item 4:
        /// id 1, type 2, RuneEntry 105: rune 1), written right after the other stored items.
        /// </summary>
        private void AddRuneContent(Player player, WireWriter location)
        {
            int count = GetStoredRunes(player);
            if (count > 0)
            {
                location.Message(4, new WireWriter()
                        .Int(1, FireRuneIndex)
                        .Int(2, FireRuneIndex)
                        .Int(3, count)
                        .Message(4, new WireWriter()
                                .Int(1, FireRuneId)
                                .Int(2, RuneItem)
                                .Message(RuneItemField, new WireWriter().Int(1, FireRuneId))));
            }
        }

        /// <summary>
        /// The answer to a rune request, or null when the request is none of them. InsertRuneRequest:
        /// unit 1, rune's storage index 2; the answer's ApplyRuneResult (1). The unit's weapon keeps the rune.
        /// </summary>
        private List<WireWriter> AnswerRunes(Player player, int type, int number, WireMessage request)
        {
            if (type != RequestInsertRune)
            {
                return null;
            }
            WireMessage insert = request.GetMessage(InsertRuneRequestField);
            UnitState unit = insert == null ? null : GetLocation(player).Units.FirstOrDefault(item => item.Id == (int) insert.GetInt(1));
            if (unit == null || insert.GetInt(2, -1) != FireRuneIndex || GetStoredRunes(player) == 0)
            {
                return Fail(number, "no such rune");
            }
            _storedRunes[player.GameId]--;
            unit.WeaponRune = FireRuneId;
            return new List<WireWriter>
            {
                Header(ResponseInsertRune, number).Message(InsertRuneResponseField, new WireWriter().Message(1, FireRuneResult()))
            };
        }

        /// <summary>
        /// The rune's ApplyRuneResult on the weapon: group 1, the abilities it disables 2 and adds 3.
        /// </summary>
        private static WireWriter FireRuneResult()
        {
            return new WireWriter()
                    .Int(1, FireRuneGroupId)
                    .Int(2, FighterAttackAbilityId)
                    .Message(3, AbilityEntry(FireballAbilityId));
        }

        private int GetStoredRunes(Player player)
        {
            if (!_storedRunes.ContainsKey(player.GameId))
            {
                _storedRunes[player.GameId] = 1;
            }
            return _storedRunes[player.GameId];
        }
    }
}
