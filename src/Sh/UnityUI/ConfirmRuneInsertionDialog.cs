/*
 * Confirms inserting a stored rune into a unit's current weapon. Init records the rune and unit
 * and fills in the prompt. OnConfirmed first returns any rune already on the weapon to storage. If
 * the weapon has a precomputed result for the rune's group, the insert is applied locally at once;
 * otherwise the dialog waits for the server's result. While waiting, the dialog is modal, cannot
 * be closed by clicking outside, and answers stray clicks with a waiting message. Both paths hide
 * the dialog and play the weapon-slot effect in an active unit info dialog.
 */
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Storage;
using Sh.Units;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    public class ConfirmRuneInsertionDialog : BaseDialog
    {
        [SerializeField]
        private Text _infoText;
        [SerializeField]
        private GameObject _buttonsContainer;
        [SerializeField]
        private GameObject _throbber;
        [SerializeField]
        private Button _yesButton;
        [SerializeField]
        private Button _noButton;
        [SerializeField]
        private GameObject _invalidClickHandler;

        private StoredRune _rune;
        private Unit _unit;
        /// <summary>
        /// Set only while the server's insert response is pending; it flips IsModal and
        /// ShouldBeClosedByClickOutside, so the dialog stays open until OnRuneInsertionComplete
        /// hides it.
        /// </summary>
        private bool _waitingForResponse;

        public override bool ShouldBeClosedByClickOutside()
        {
            return !_waitingForResponse;
        }

        public override bool IsModal()
        {
            return _waitingForResponse;
        }

        public void Init(StoredRune rune, Unit unit)
        {
            _rune = rune;
            _unit = unit;

            // Assumes the unit has a current weapon, since the prompt reads that weapon's name.
            _infoText.text = Localization.Get("LID.Runes.Insert.Title", rune.GetName(), unit.GetEquipmentContainer().GetCurrentWeapon().StoredEquipmentCandidate.GetName());
        }

        public void OnConfirmed()
        {
            UnitEquipment equipment = _unit.GetEquipmentContainer().GetCurrentWeapon();
            int runeGroup = DataHelper.Runes.GetRune(_rune.GetItemId()).GroupId;

            // An existing rune is added back to storage as a single rune candidate, and its
            // extraction is sent before the new insert.
            if (equipment.EquipmentEntry.HasRuneId)
            {
                Rune extractedRune = DataHelper.Runes.GetRune(equipment.EquipmentEntry.RuneId);
                Game.Instance.Location.Storage.Add(global::Sh.Storage.StoredItemFactory.CreateRuneCandidate(extractedRune, 1));
                ItemCommand.SendExtractRuneFromUnit(_unit.Id);
            }

            // The weapon carries results keyed by rune group; a match lets the insert be applied
            // locally without waiting for the server.
            EquipmentEntry.Types.ApplyRuneResult result = equipment.EquipmentEntry.ApplyRuneResultsList.FirstOrDefault(r => r.GroupId == runeGroup);
            if (result != null)
            {
                _yesButton.enabled = false;
                _noButton.enabled = false;
                equipment.InsertRune(_rune.GetItemId(), result);
                Game.Instance.Location.Storage.Remove(_rune.Index, 1);

                // The response callback is empty here because the result was already applied
                // above.
                ItemCommand.SendInsertRune(_unit.Id, (int)_rune.Index, r => { });

                Hide(false);
                HighlightSlot();
            }
            else
            {
                // With no matching result, the buttons give way to a throbber and the click
                // blocker, and the server's ApplyResult is applied in the callback.
                _buttonsContainer.SetActive(false);
                _throbber.SetActive(true);
                _invalidClickHandler.SetActive(true);

                _waitingForResponse = true;
                Game.Instance.Location.Storage.Remove(_rune.Index, 1);
                ItemCommand.SendInsertRune(_unit.Id, (int)_rune.Index, r => OnRuneInsertionComplete(r, equipment));
            }
        }

        public void OnInvalidClick()
        {
            Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Runes.Info.WaitingForResponse"));
        }

        private void OnRuneInsertionComplete(BaseResponse rsp, UnitEquipment equipment)
        {
            InsertRuneResponse res = rsp.GetExtension(InsertRuneResponse.Cmd);
            equipment.InsertRune(_rune.GetItemId(), res.ApplyResult);
            
            Hide(false);
            HighlightSlot();
        }

        private void HighlightSlot()
        {
            Main.Instance.GuiManager.TryPerformActionOnActiveDialog((UnitInfoDialog unitInfoDialog) => unitInfoDialog.PlayWearBestEffectOnEquipmentOfType(EquipmentType.WEAPON_EQUIPMENT));
        }
    }
}
