using System.Collections.Generic;
using Sh.Settings;

namespace Sh
{
    /// <summary>
    /// The equipment of the settings: the items, their tiers and their custom views, each by id.
    /// Unknown ids give null.
    /// </summary>
    public class DataHelperEquipment : IDataHelperElement
    {
        private readonly IMessagesDictionary<Equipment> _equipments;
        private readonly IMessagesDictionary<EquipmentTier> _tiers;
        private readonly IMessagesDictionary<EquipmentView> _views;
        private readonly IMessagesDictionary<Equipment> _defaultEquipments;

        public DataHelperEquipment()
        {
            _equipments = MessagesReaderFactory.CreateForRepeatedWithId(Equipment.DefaultInstance, 1186u);
            _tiers = MessagesReaderFactory.CreateForRepeatedWithId(EquipmentTier.DefaultInstance, 1194u);
            _views = MessagesReaderFactory.CreateForRepeatedWithId(EquipmentView.DefaultInstance, 1202u);
            _defaultEquipments = MessagesReaderFactory.CreateForRepeatedWithId(Equipment.DefaultInstance, 1226u);
        }

        public void SetDataReader(LazyCodedInputStreamReader reader)
        {
            _equipments.SetDataReader(reader);
            _tiers.SetDataReader(reader);
            _views.SetDataReader(reader);
            _defaultEquipments.SetDataReader(reader);
        }

        public void Clear()
        {
            _equipments.Clear();
            _tiers.Clear();
            _views.Clear();
            _defaultEquipments.Clear();
        }

        public Equipment GetEquipment(int id)
        {
            Equipment result;
            return _equipments.TryGetValue(id, out result) ? result : null;
        }

        /// <summary>
        /// The items units wear when nothing is equipped (their own section of the settings).
        /// </summary>
        public Equipment GetDefaultEquipment(int id)
        {
            Equipment result;
            return _defaultEquipments.TryGetValue(id, out result) ? result : null;
        }

        public bool HasEquipment(int id)
        {
            return _equipments.ContainsKey(id);
        }

        public void PreloadEquipmentsRange(List<int> ids)
        {
            _equipments.PreloadRange(ids);
        }

        public EquipmentTier GetEquipmentTier(int tierId)
        {
            EquipmentTier result;
            return _tiers.TryGetValue(tierId, out result) ? result : null;
        }

        /// <summary>
        /// The tiers carrying the tag an item names as its TierTag.
        /// </summary>
        public List<EquipmentTier> GetTiers(string tag)
        {
            var result = new List<EquipmentTier>();
            foreach (var tier in _tiers.GetValues())
            {
                if (tier.TagsList.Contains(tag))
                {
                    result.Add(tier);
                }
            }
            return result;
        }

        /// <summary>
        /// The item's own parameters followed by the stat each gemstone set in it adds at the
        /// gemstone's level. Gemstones unknown to the settings add nothing.
        /// </summary>
        public static List<ParameterEntry> GetFullEquipmentParameters(EquipmentEntry entry, DataHelperGemstones gemstonesData)
        {
            var result = new List<ParameterEntry>(entry.ParametersList);
            foreach (var slot in entry.GemstonesList)
            {
                if (slot.Gemstone == null)
                {
                    continue;
                }
                var gemstone = gemstonesData.GetGemstone(slot.Gemstone.GemstoneId);
                var level = gemstone == null ? null : gemstone.GetGemstoneLevel(slot.Gemstone.Experience);
                if (level == null || !level.HasParameter)
                {
                    continue;
                }
                var modifier = new StatValueModifier(level.Parameter.Type,
                    new ValueModifier((int) System.Math.Round(level.Parameter.Value), null, null, null, null));
                var parameter = new ParameterEntry(ParameterEntry.Types.Type.STAT_PARAMETER, null);
                parameter.SetExtension(StatParameterEntry.Ext, new StatParameterEntry(modifier));
                result.Add(parameter);
            }
            return result;
        }

        /// <summary>
        /// The damage the parameters add to the attack, one entry per damage parameter.
        /// </summary>
        public static List<VariableDamage> GetAdditionalDamages(IList<ParameterEntry> parameters)
        {
            var result = new List<VariableDamage>();
            foreach (var parameter in parameters)
            {
                if (parameter.Type == ParameterEntry.Types.Type.DAMAGE_PARAMETER)
                {
                    result.Add(parameter.GetExtension(DamageParameterEntry.Ext).DamageModifier);
                }
            }
            return result;
        }

        public EquipmentView GetEquipmentView(int viewId)
        {
            EquipmentView result;
            return _views.TryGetValue(viewId, out result) ? result : null;
        }

        public bool HasEquipmentView(int viewId)
        {
            return _views.ContainsKey(viewId);
        }

        /// <summary>
        /// The custom view the item wears: the entry's own view; null when it has none.
        /// </summary>
        public EquipmentView TryExtractEquipmentView(Equipment equipment, EquipmentEntry entry)
        {
            return entry.HasViewId ? GetEquipmentView(entry.ViewId) : null;
        }

        /// <summary>
        /// The tier of the item's custom view, which replaces the item's own tier in its look;
        /// null when it has no view.
        /// </summary>
        public EquipmentTier TryExtractTierFromView(Equipment equipment, EquipmentEntry entry)
        {
            var view = TryExtractEquipmentView(equipment, entry);
            return view == null ? null : GetEquipmentTier(view.TierId);
        }

        /// <summary>
        /// The battle class an armour suits: heavy armour the tank, light armour the ranger,
        /// magic armour the mage.
        /// </summary>
        public BattleClassType ExtractBattleClass(ArmorType armorType)
        {
            switch (armorType)
            {
                case ArmorType.HEAVY_ARMOR: return BattleClassType.TANK;
                case ArmorType.LIGHT_ARMOR: return BattleClassType.RANGER;
                case ArmorType.MAGIC_ARMOR: return BattleClassType.MAGE;
                default: return BattleClassType.UNKNOWN_BATTLE_CLASS_TYPE;
            }
        }

        /// <summary>
        /// The battle class a weapon suits: melee weapons the tank, bows and guns the ranger,
        /// rods, orbs and sticks the mage.
        /// </summary>
        public BattleClassType ExtractBattleClass(WeaponSubRole weaponSubRole)
        {
            switch (weaponSubRole)
            {
                case WeaponSubRole.DAGGER:
                case WeaponSubRole.SWORD:
                case WeaponSubRole.MACE:
                case WeaponSubRole.AXE:
                    return BattleClassType.TANK;
                case WeaponSubRole.BOW:
                case WeaponSubRole.CROSSBOW:
                case WeaponSubRole.SHOTGUN:
                    return BattleClassType.RANGER;
                case WeaponSubRole.ROD:
                case WeaponSubRole.ORB:
                case WeaponSubRole.STICK:
                    return BattleClassType.MAGE;
                default:
                    return BattleClassType.UNKNOWN_BATTLE_CLASS_TYPE;
            }
        }
    }
}
