using Sh.Settings;
using Sh.UnityUI.GuiSystem;
using UnityEngine;

namespace Sh.UnityUI
{
    /// <summary>
    /// The description of an ability that a rune holds; a click on it opens the rune's tooltip
    /// (with the remove button when the rune can be removed).
    /// </summary>
    public class RuneAbilityDescription : AbilityDescription
    {
        private Rune _rune;
        private AbilityEntry _disabledAbility;
        private EquipmentDataProvider _equipmentData;
        private bool _canRemoveRune;

        public void InitWithRune(Rune rune, AbilityEntry disabledAbility, EquipmentDataProvider equipmentData, bool canRemoveRune)
        {
            _rune = rune;
            _disabledAbility = disabledAbility;
            _equipmentData = equipmentData;
            _canRemoveRune = canRemoveRune;
            InitWithMagicPower(disabledAbility, EquipmentMagicPowerHelper.Calculate(equipmentData));
        }

        public void OnRuneClick()
        {
            var tooltip = Main.Instance.GuiManager.ShowTooltip<RuneTooltip>(GetComponentInParent<GuiBase>(), transform.position);
            tooltip.Init(_rune, _disabledAbility, _equipmentData, _canRemoveRune);
        }
    }
}
