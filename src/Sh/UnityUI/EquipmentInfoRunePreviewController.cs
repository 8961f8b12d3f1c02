using System.Linq;
using Sh.Settings;
using Sh.Storage;
using Sh.UI;
using Sh.Units;
using UnityEngine;

namespace Sh.UnityUI
{
    /// <summary>
    /// The card of a unit's weapon as it would be with a rune put in: the weapon with the needed
    /// stat merged with the rune's, and the abilities the rune turns into others shown as the
    /// rune's. Nothing is bought or changed from it, so it has no buttons; parameters and
    /// gemstones stay as on the weapon's own card and are not shown.
    /// </summary>
    public class EquipmentInfoRunePreviewController : IEquipmentInfoController
    {
        private readonly UnitEquipment _weapon;
        private readonly StoredRune _rune;
        private readonly EquipmentDataProvider _data;

        public EquipmentInfoRunePreviewController(UnitEquipment weapon, StoredRune rune)
        {
            _weapon = weapon;
            _rune = rune;
            _data = new EquipmentDataProvider(weapon.Unit, weapon.StoredEquipmentCandidate, true);
        }

        public EquipmentDataProvider GetData()
        {
            return _data;
        }

        public void InitSlot(InventoryItem slot)
        {
            slot.Unit = _weapon.Unit;
            slot.SetSlot(_weapon, false);
        }

        public string GetLocalizedName()
        {
            return _data.ActualEquipment.GetName();
        }

        public IEquipmentMainStatController GetMainStatController()
        {
            return null;
        }

        public IEquipmentStatsController GetStatsController()
        {
            return null;
        }

        public IEquipmentRestrictionsController GetRestrictionsController()
        {
            return new EquipmentRestrictionsRunePreviewController(_rune.GetItemId(), _weapon.EquipmentEntry.RestrictionsList);
        }

        public IEquipmentAbilityController GetAbilitiesController()
        {
            return new AbilitiesController(_weapon.EquipmentEntry, _rune.GetItemId(), _data);
        }

        public IEquipmentButtonsController GetButtonsController()
        {
            return null;
        }

        public IEquipmentGemstonesStatsController GetGemstonesController()
        {
            return null;
        }

        public void AfterInit(EquipmentInfo equipmentInfo)
        {
        }

        /// <summary>
        /// The weapon's abilities; those the rune replaces are shown as the rune's new ability.
        /// </summary>
        private class AbilitiesController : IEquipmentAbilityController
        {
            private readonly EquipmentEntry _entry;
            private readonly int _runeId;
            private readonly EquipmentDataProvider _data;

            public AbilitiesController(EquipmentEntry entry, int runeId, EquipmentDataProvider data)
            {
                _entry = entry;
                _runeId = runeId;
                _data = data;
            }

            public void InitView(IAbilityDescriptionFactory abilityDescriptionFactory, RectTransform container)
            {
                int magicPower = EquipmentMagicPowerHelper.Calculate(_data);
                var abilities = _entry.ParametersList
                    .Where(parameter => parameter.Type == ParameterEntry.Types.Type.ABILITY_PARAMETER)
                    .Select(parameter => parameter.GetExtension(AbilityParameterEntry.Ext).AbilityEntry);
                foreach (AbilityEntry ability in abilities)
                {
                    int replacement = DataHelper.Runes.GetAbilityReplacement(_runeId, ability.AbilityId);
                    AbilityDescription view;
                    AbilityEntry shown = ability;
                    if (replacement >= 0)
                    {
                        shown = new AbilityEntry(replacement, ability.SubAbilitiesList, ability.HasUseChance ? ability.UseChance : (float?) null);
                        view = abilityDescriptionFactory.CreateRuneAbilityDescription(shown, container, _runeId, false, ability, _data);
                    }
                    else if (AbilityDescription.AbilityHasDescription(ability))
                    {
                        view = abilityDescriptionFactory.CreateAbilityDescription(ability, container);
                    }
                    else
                    {
                        continue;
                    }

                    view.InitWithMagicPower(shown, magicPower);
                }
            }
        }
    }
}
