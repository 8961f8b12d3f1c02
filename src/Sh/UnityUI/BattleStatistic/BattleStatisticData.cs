/*
 * Holds one row of a battle statistic list: either a unit row or a wave header row. A unit row is
 * built from the unit's battle object, its per-unit statistic and its side's shared percent and
 * total values. A header row carries the wave number and the player's name, level and rating. The
 * side view creates the rows, then sets the group and enemy flags through their public setters.
 * Unit-derived properties read fields that only the unit constructor fills.
 */
using System.Linq;
using Sh.ServerInteraction;
using Sh.Settings;

namespace Sh.UnityUI.BattleStatistic
{
    public class BattleStatisticData
    {
        private readonly BattleObject _battleObject;
        private readonly ClientBattleStatistic.Types.BattleStatisticUnit _unit;
        private readonly BattleStatisticStats _stats;
        private readonly UnitViewEntry _unitView;

        public bool ShowAnimation = true;
        private readonly bool _showPower;

        /// <summary>
        /// Builds a unit row and its UnitViewEntry at once: equipped slots go through
        /// CreateEquipment, while default items keep their own tier id without any view lookup.
        /// </summary>
        public BattleStatisticData(BattleObject battleObject, ClientBattleStatistic.Types.BattleStatisticUnit unit, BattleStatisticStats stats, bool showPower)
        {
            IsUnit = true;
            _battleObject = battleObject;
            _unit = unit;
            _stats = stats;
            _showPower = showPower;

            _unitView = new UnitViewEntry(_battleObject.Unit.Name, _battleObject.Unit.Sex,
                _battleObject.Unit.SlotsList.Select(CreateEquipment).ToList(),
                _battleObject.Unit.DefaultItemsList.Select(i => new UnitViewEntry.Types.EquipmentViewEntry(i.EquipmentId, i.TierId)).ToList());
        }

        /// <summary>
        /// Wave header row: the battle object, unit and stats fields stay null, so unit properties
        /// such as Power or UnitName would dereference null here; check IsUnit before reading them.
        /// </summary>
        public BattleStatisticData(int waveNum, string playerName, int playerLevel, int playerRating)
        {
            IsGroupStart = true;
            PlayerRating = playerRating;
            PlayerLevel = playerLevel;
            PlayerName = playerName;
            WaveNum = waveNum;
        }

        public UnitViewEntry UnitView { get { return _unitView; } }
        public BattleObject BattleUnit { get { return _battleObject; } }

        public string UnitName { get { return _battleObject.Unit.Name; } }
        public int Power { get { return _unit.Power; } }
        public bool ShowPower { get { return _showPower; } }
        public int FighterLevel { get { return _unit.FighterLevel; } }
        public int Damage { get { return _unit.Damage; } }
        public int MagicDamage { get { return _unit.MagicDamage; } }
        /// <summary>
        /// Percent and total values come from the shared stats object, whose percents were nudged
        /// toward a side sum of 100; the raw per-unit values come from the unit message.
        /// </summary>
        public int DamagePercent { get { return _stats.DamagePercent; } }
        public int DamageTotal { get { return _stats.DamageTotal; } }
        public int Armor { get { return _unit.Armor; } }
        public int MagicArmor { get { return _unit.MagicArmor; } }
        public int ArmorPercent { get { return _stats.ArmorPercent; } }
        public int ArmorTotal { get { return _stats.ArmorTotal; } }
        public int Healing { get { return _unit.Healing; } }
        public int HealingPercent { get { return _stats.HealingPercent; } }
        public int HealingTotal { get { return _stats.HealingTotal; } }
        public int Dodge { get { return _unit.Dodge; } }
        public int CriticalStrike { get { return _unit.CriticalStrike; } }
        public int Lasthit { get { return _unit.Lasthit; } }

        public int Revives { get { return _unit.Revives; } }

        public bool IsUnit { get; private set; }

        public bool IsGroupStart { get; private set; }
        public bool IsGroupMember { get; set; }
        public bool IsGroupEnd { get; set; }

        public bool IsEnemy { get; set; }

        public int WaveNum { get; private set; }
        public string PlayerName { get; private set; }
        public int PlayerLevel { get; private set; }
        public int PlayerRating { get; private set; }

        /// <summary>
        /// Uses the equipment's own tier unless it has a view id whose EquipmentView is found, in
        /// which case the view's tier wins; a view id with no matching view falls back to the
        /// equipment tier.
        /// </summary>
        private UnitViewEntry.Types.EquipmentViewEntry CreateEquipment(UnitEquipmentSlot slot)
        {
            int tierId = slot.Equipment.TierId;
            if (slot.Equipment.HasViewId)
            {
                EquipmentView view = DataHelper.EquipmentData.GetEquipmentView(slot.Equipment.ViewId);
                if (view != null)
                {
                    tierId = view.TierId;
                }
            }
            return new UnitViewEntry.Types.EquipmentViewEntry(slot.Equipment.EquipmentId, tierId);
        }
    }

    /// <summary>
    /// Per-unit share of one side: the three totals are identical for every unit of a side, while
    /// each percent is that unit's rounded part of the total, corrected in
    /// BattleStatisticPlayerView.
    /// </summary>
    public class BattleStatisticStats
    {
        public int DamageTotal;
        public int ArmorTotal;
        public int HealingTotal;
        public int DamagePercent;
        public int ArmorPercent;
        public int HealingPercent;
    }
}
