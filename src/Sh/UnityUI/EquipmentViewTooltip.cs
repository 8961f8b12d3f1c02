/*
 * Shows the tier of an equipment's custom view, worded as unique or common, plus an optional
 * button that reverts the view. A revert first sends a server command and then applies the same
 * change locally, either to the unit's equipment of that type or to the stored item. It then adds
 * a candidate item for the removed view to storage and dispatches an item-replaced event from the
 * old item to the new one before hiding.
 */
using Sh.Settings;
using Sh.Storage;
using Sh.Units;
using Sh.Utils.Log;
using UnityEngine;
using UnityEngine.UI;
using Sh.ServerInteraction;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.UnityUI
{
    public class EquipmentViewTooltip : BaseTooltip
    {
        [SerializeField] private Text _label;
        [SerializeField] private Button _button;
        
        private StoredEquipment _storedEquipment;
        private Unit _unit;
        private bool _canRevert;

        /// <summary>
        /// isUnique is true when CanChangeCustomView returns false. The revert button is shown only
        /// for canRevert, and the click handler checks that flag again.
        /// </summary>
        public void Init(StoredEquipment equipment, Unit unit, bool canRevert)
        {
            _storedEquipment = equipment;
            _unit = unit;
            _canRevert = canRevert;

            bool isUnique = !equipment.CanChangeCustomView();
            EquipmentView equipmentView = DataHelper.EquipmentData.GetEquipmentView(_storedEquipment.GetCustomViewId());
            EquipmentTier tier = DataHelper.EquipmentData.GetEquipmentTier(equipmentView.TierId);
            string tierName = Localization.Get(tier.Name);
            string level = Localization.Get(isUnique ? "LID.EquipmentView.Description.Unique$1" : "LID.EquipmentView.Description.Common$1", tierName);
            _label.text = level;

            _button.gameObject.SetActive(_canRevert);
        }

        public void OnRevertEquipmentViewClicked()
        {
            if (!_canRevert)
            {
                return;
            }
            
            // Read before reverting, so the candidate added to storage later is for the view being
            // removed.
            EquipmentView oldEquipmentView = DataHelper.EquipmentData.GetEquipmentView(_storedEquipment.GetCustomViewId());
            StoredEquipment old;
            StoredEquipment current;

            // A unit takes priority over storage. With no unit and an Invalid storage index, the
            // state is treated as an error and the tooltip hides without changes.
            if (_unit != null)
            {
                // The unit's equipment is looked up by type, so the revert acts on whatever the
                // unit wears in that slot, not on _storedEquipment directly.
                var unitEquipment = _unit.GetEquipmentContainer().GetEquipment(_storedEquipment.GetEquipmentType());
                ItemCommand.SendRevertEquipmentViewFromUnit(unitEquipment.Unit, unitEquipment.GetEquipmentType(), unitEquipment.Index);
                
                old = unitEquipment.StoredEquipmentCandidate;
                unitEquipment.RevertEquipmentView();
                current = unitEquipment.StoredEquipmentCandidate;
                
                _unit.VisualController.SetDirty();
            }
            else if (_storedEquipment.Index != StoredItemIndex.Invalid)
            {
                ItemCommand.SendRevertEquipmentViewFromStorage((int)_storedEquipment.Index);

                old = _storedEquipment;
                // The item is removed before the change and added back afterwards; the stored item
                // returned by Add is taken as the new one for the replacement event.
                Game.Instance.Location.Storage.Remove(_storedEquipment.Index, 1);
                _storedEquipment.RevertEquipmentView();
                current = (StoredEquipment) Game.Instance.Location.Storage.Add(_storedEquipment);
            }
            else
            {
                Logger.Error("Wrong equipmentView state!");
                Hide();
                return;
            }

            var equipmentViewCandidate = StoredItemFactory.CreateEquipmentViewCandidate(oldEquipmentView);
            Game.Instance.Location.Storage.Add(equipmentViewCandidate);
            Game.Instance.Location.Storage.DispatchItemReplaced(old, current);
            Hide();
        }
    }
}
