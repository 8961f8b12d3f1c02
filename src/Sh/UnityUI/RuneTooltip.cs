/*
 * Describes the ability that a rune disables, scaled by the equipment's magic power, and can
 * extract the rune. Extraction sends a server command, then changes the local equipment on the
 * unit's current weapon or in storage. It adds a rune candidate to storage, dispatches an
 * item-replaced event, asks the GUI manager to update an ItemsInfoDialog view and hides.
 */
using Sh.Settings;
using Sh.Storage;
using Sh.UnityUI.GuiSystem;
using UnityEngine;
using UnityEngine.UI;
using Sh.ServerInteraction;
using Sh.Utils.Log;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.UnityUI
{
    public class RuneTooltip : BaseTooltip
    {
        [SerializeField] private GameObject _buttonContainer;
        [SerializeField] private AbilityDescription _abilityDescription;

        private Rune _rune;
        private EquipmentDataProvider _equipmentData;

        public void Init(Rune rune, AbilityEntry disabledAbility, EquipmentDataProvider equipmentData, bool canRemoveRune)
        {
            _rune = rune;
            _equipmentData = equipmentData;

            _abilityDescription.InitWithMagicPower(disabledAbility, EquipmentMagicPowerHelper.Calculate(equipmentData));

            // Controls only the button's visibility; OnExtractRune does not check canRemoveRune
            // itself.
            _buttonContainer.SetActive(canRemoveRune);
        }

        public void OnExtractRune()
        {
            StoredEquipment equipment;
            StoredEquipment newEquipment;

            // On a unit, the current weapon is used rather than an item taken from the equipment
            // data.
            if (_equipmentData.IsActualOnUnit)
            {
                ItemCommand.SendExtractRuneFromUnit(_equipmentData.Unit.Id);
                var unitEquipment = _equipmentData.Unit.GetEquipmentContainer().GetCurrentWeapon();
                equipment = unitEquipment.StoredEquipmentCandidate;
                unitEquipment.ExtractRune();
                newEquipment = unitEquipment.StoredEquipmentCandidate;
            }
            else if (_equipmentData.ActualEquipment != null)
            {
                ItemCommand.SendExtractRuneFromStorage((int)_equipmentData.ActualEquipment.Index);
                equipment = _equipmentData.ActualEquipment;
                // Removed before extraction and added back afterwards; the item returned by Add
                // becomes the new equipment for the replacement event.
                Game.Instance.Location.Storage.Remove(equipment.Index, 1);
                equipment.ExtractRune();
                newEquipment = (StoredEquipment) Game.Instance.Location.Storage.Add(equipment);
            }
            else
            {
                // With neither a unit nor a stored item, nothing is sent or changed; the tooltip
                // just hides.
                Logger.Error("Item must be either on unit or in storage and must be an equipment");
                Hide();
                return;
            }

            var runeCandidate = StoredItemFactory.CreateRuneCandidate(_rune);
            Game.Instance.Location.Storage.Add(runeCandidate);
            Game.Instance.Location.Storage.DispatchItemReplaced(equipment, newEquipment);
            Main.Instance.GuiManager.TryPerformActionOnActiveDialog<ItemsInfoDialog>(d => d.UpdateView());
            Hide();
        }
    }
}
