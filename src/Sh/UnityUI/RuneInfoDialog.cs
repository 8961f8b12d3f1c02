/*
 * Shows a rune's details. When a unit is given, the player can also preview the rune on that
 * unit's current weapon or go on to insert it. The three Init variants place the shared
 * RuneInfoView in a container and choose which buttons and content are visible. InitWithUnit also
 * precomputes whether the merged weapon and rune restrictions conflict, and creates the hidden
 * weapon preview. The insertion and preview checks both build on CheckCommonRestrictions and
 * return a localized reason. That reason greys out buttons at setup and explains refusals when a
 * button is clicked.
 */
using System.Linq;

using Sh.Data;
using Sh.Settings;
using Sh.ServerInteraction;
using Sh.Storage;
using Sh.Units;
using Sh.UnityUI.Dialogs.ShareToChat;
using Sh.Utils;
using Sh.Utils.Log;

using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{

    public class RuneInfoDialog : BaseDialog, IDialogWithBottomContent
    {
        [Header("Prefabs")] [SerializeField] private RuneInfoView _runeInfoView;
        [SerializeField] private EquipmentInfo _equipmentInfoPrefab;

        [Header("Buttons")] [SerializeField] private Button _shareButton;
        [SerializeField] private Button _useButton;
        [SerializeField] private Button _viewButton;
        [SerializeField] private Button _cancelViewButton;
        [SerializeField] private GameObject _bottomContent;
        [SerializeField] private GameObject _buttonsHolder;
        [SerializeField] private GameObject _gradient;
        
        [Header("Containers")] [SerializeField] private RectTransform _left;
        [SerializeField] private RectTransform _leftWithoutOffset;
        [SerializeField] private RectTransform _center;
        [SerializeField] private RectTransform _centerWithoutOffset;
        [SerializeField] private RectTransform _right;
        [SerializeField] private RectTransform _rightWithoutOffset;
        [SerializeField] private RectTransform _customContentHolder;
        
        /// <summary>
        /// Set only by the StoredRune variants; sharing, using and all checks read it.
        /// </summary>
        private StoredRune _rune;
        /// <summary>
        /// Null unless InitWithUnit was used, in which case CheckCommonRestrictions refuses with
        /// the choose-unit reason.
        /// </summary>
        private Unit _unit;
        private ShareToChatDialogButtons _shareButtonsType;
        /// <summary>
        /// Computed once in InitWithUnit from the current weapon and read by
        /// CheckCommonRestrictions.
        /// </summary>
        private bool _invalidRestrictionMerge;
        private EquipmentInfo _equipmentInfo;
        /// <summary>
        /// The container that actually holds the preview; it is assigned only when preview was
        /// allowed at setup, and ShowWeapon relies on it.
        /// </summary>
        private RectTransform _equipmentContainer;

        /// <summary>
        /// Variant for a plain Rune description. It shows just the view in the centre and hides the
        /// bottom content, share button and custom content holder.
        /// </summary>
        public void Init(Rune rune)
        {
            _runeInfoView.Init(rune);
            _runeInfoView.transform.SetParent(_center);
            EquipmentContainerHelper.TryChangeParent(_runeInfoView.GetComponent<RectTransform>(), _centerWithoutOffset, 0);
            _bottomContent.gameObject.SetActive(false);
            _shareButton.gameObject.SetActive(false);
            _customContentHolder.gameObject.SetActive(false);
        }
    
        /// <summary>
        /// Variant for an owned rune without a unit: the share button stays and only the use button
        /// is hidden.
        /// </summary>
        public void Init(StoredRune rune, ShareToChatDialogButtons shareButtonsType)
        {
            _rune = rune;
            _shareButtonsType = shareButtonsType;
            _runeInfoView.Init(_rune.Description);
            _runeInfoView.transform.SetParent(_center);
            EquipmentContainerHelper.TryChangeParent(_runeInfoView.GetComponent<RectTransform>(), _centerWithoutOffset, 0);
            _useButton.gameObject.SetActive(false);
        }

        /// <summary>
        /// Variant for an owned rune on a unit: the rune view goes to the right and the weapon
        /// preview, if allowed, to the left.
        /// </summary>
        public void InitWithUnit(StoredRune rune, Unit unit, ShareToChatDialogButtons shareButtonsType)
        {
            _rune = rune;
            _unit = unit;
            _shareButtonsType = shareButtonsType;
            _runeInfoView.Init(_rune.Description);
            _runeInfoView.transform.SetParent(_right);
            EquipmentContainerHelper.TryChangeParent(_runeInfoView.GetComponent<RectTransform>(), _rightWithoutOffset, 0);

            // Must run before the checks below, because CheckCommonRestrictions reads this flag.
            _invalidRestrictionMerge = !CheckValidRestrictionMerge(_unit.GetEquipmentContainer().GetCurrentWeapon());

            string forbiddenReason;
            var canPreview = CheckPreviewRestrictions(out forbiddenReason);
            if (canPreview)
            {
                _equipmentInfo = Instantiate(_equipmentInfoPrefab, _left, false);
                _equipmentInfo.Init(new EquipmentInfoRunePreviewController(_unit.GetEquipmentContainer().GetCurrentWeapon(), _rune), this);

                // Records the no-offset container if the helper reports moving the preview there,
                // and otherwise _left.
                _equipmentContainer = EquipmentContainerHelper.TryChangeParent(_equipmentInfo.GetComponent<RectTransform>(), _leftWithoutOffset, 0) ? _leftWithoutOffset : _left;
                _equipmentContainer.gameObject.SetActive(false);
            }

            // Greyed-out buttons still receive clicks; their handlers re-run the check and show
            // the reason.
            if (!CheckInsertionRestrictions(out forbiddenReason))
                    Desaturation.SetDesaturated(_useButton.gameObject, true);

            if (!canPreview)
                    Desaturation.SetDesaturated(_viewButton.gameObject, true);
        }

        /// <summary>
        /// Swaps the view and cancel buttons and shows or hides the preview, animating only on
        /// show. It needs _equipmentContainer, which exists only if preview passed in InitWithUnit.
        /// </summary>
        private void ShowWeapon(bool show)
        {
            _viewButton.gameObject.SetActive(!show);
            _cancelViewButton.gameObject.SetActive(show);
            _equipmentContainer.gameObject.SetActive(show);
            
            if (show)
                _equipmentContainer.GetComponent<GuiAnimation>().AnimateShow();
        }

        /// <summary>
        /// Replaces the button row with caller content under a gradient; the content is reparented
        /// without keeping its world position.
        /// </summary>
        public void SetCustomContent(Transform content)
        {
            _gradient.SetActive(true);
            _buttonsHolder.SetActive(false);
            _bottomContent.gameObject.SetActive(true);
            _customContentHolder.gameObject.SetActive(true);
            content.SetParent(_customContentHolder, false);
        }

        public void OnShareClicked()
        {
            // Shares the stored rune's description, so _rune must come from a StoredRune variant.
            var dlg = Main.Instance.GuiManager.ShowDialog<ShareToChatDialog>();
            dlg.Init(new ShareRuneController(_rune.Description, _shareButtonsType));
        }

        public void OnUseClicked()
        {
            string forbiddenReason;
            if (!CheckInsertionRestrictions(out forbiddenReason))
            {
                Main.Instance.GuiManager.ShowMessage(forbiddenReason);
                return;
            }
            
            // Opens the confirmation and closes this dialog at once; when the confirmation closes,
            // the unit's equipment change event is raised.
            var dlg = Main.Instance.GuiManager.ShowDialog<ConfirmRuneInsertionDialog>();
            dlg.Init(_rune, _unit);
            dlg.AddCloseCallback(OnConfirmationClosed);
            Hide(true);
        }

        public void OnViewClicked()
        {
            string forbiddenReason;
            if (!CheckPreviewRestrictions(out forbiddenReason))
            {
                Main.Instance.GuiManager.ShowMessage(forbiddenReason);
                return;
            }
            
            ShowWeapon(true);
        }

        public void OnCancelViewClicked()
        {
            ShowWeapon(false);
        }

        private bool CheckInsertionRestrictions(out string forbiddenReason)
        {
            if (!CheckCommonRestrictions(out forbiddenReason))
                return false;

            var equipment = _unit.GetEquipmentContainer().GetCurrentWeapon();

            // Refuses to insert the rune the weapon already holds, e.g. rune id 7 into a weapon
            // whose entry has RuneId 7.
            if (equipment.EquipmentEntry.HasRuneId && equipment.EquipmentEntry.RuneId == _rune.GetItemId())
            {
                forbiddenReason = Localization.Get("LID.Runes.Info.SameRuneInserted");
                return false;
            }
                
            // Success yields null here, whereas the common check yields an empty string.
            forbiddenReason = null;
            return true;
        }

        /// <summary>
        /// Returns false only when the merged list has more than one entry and contains both a
        /// UNIT_STAT restriction with Negate false and one with Negate true. The first-found
        /// Negate-false entry's required value must also be at least the Negate-true one's, e.g. 5
        /// against 3. A missing weapon or entry counts as valid.
        /// </summary>
        private bool CheckValidRestrictionMerge(UnitEquipment equipment)
        {
            if (equipment == null || equipment.EquipmentEntry == null)
                return true;

            var resultRestrictions = EquipmentRestrictionsHelper.MergeWithRuneUnitStatRestrictions(equipment.EquipmentEntry.RestrictionsList, _rune.GetItemId());

            if (resultRestrictions.Count > 1)
            {
                var negativeUnitStatRestriction = resultRestrictions.FirstOrDefault(r => r.Type == Restriction.Types.Type.UNIT_STAT && !r.Negate);
                var positiveUnitStatRestriction = resultRestrictions.FirstOrDefault(r => r.Type == Restriction.Types.Type.UNIT_STAT && r.Negate);

                if (negativeUnitStatRestriction != null &&
                    positiveUnitStatRestriction != null &&
                    negativeUnitStatRestriction.GetExtension(UnitStatRestriction.Ext).RequiredValue >=
                    positiveUnitStatRestriction.GetExtension(UnitStatRestriction.Ext).RequiredValue)
                {
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// Preview needs only the common checks; insertion adds the same-rune check on top.
        /// </summary>
        private bool CheckPreviewRestrictions(out string forbiddenReason)
        {
            return CheckCommonRestrictions(out forbiddenReason);
        }

        /// <summary>
        /// Checks in order and stops at the first failure: a unit is set; its current weapon exists
        /// and is of weapon type; it matches the rune group's battle class; a group transformation
        /// starts from one of the weapon's ability ids; and the merged restrictions do not
        /// conflict.
        /// </summary>
        private bool CheckCommonRestrictions(out string forbiddenReason)
        {
            if (_unit == null)
            {
                forbiddenReason = Localization.Get("LID.Runes.Info.ChooseUnit");
                return false;
            }
            var equipment = _unit.GetEquipmentContainer().GetCurrentWeapon();

            if (equipment == null || equipment.GetEquipmentType() != EquipmentType.WEAPON_EQUIPMENT)
            {
                forbiddenReason = Localization.Get("LID.Runes.Info.NoWeapon");
                return false;
            }

            var group = _rune.Description.GetGroup();

            if (!equipment.IsSameBattleClass(group.BattleClass))
            {
                forbiddenReason = Localization.Get("LID.Runes.Info.IncompatibleWeapon");
                return false;
            }

            // Ability ids of the weapon's ability parameters, which the rune group's
            // transformations must start from.
            var abilities = equipment.EquipmentEntry.ParametersList
                       .Where(a => a.Type == ParameterEntry.Types.Type.ABILITY_PARAMETER)
                       .Select(a => a.GetExtension(AbilityParameterEntry.Ext).AbilityEntry.AbilityId)
                       .ToList();

            if (!group.TransformationsList.Any(t => abilities.Contains(t.From)))
            {
                // A missing transformation is logged as an error as well as shown to the player as
                // an incompatible weapon.
                Sh.Utils.Log.Logger.Error($"Rune {_rune.GetItemId()} does not have transformation for weapon {equipment.Equipment.Id}");
                forbiddenReason = Localization.Get("LID.Runes.Info.IncompatibleWeapon");
                return false;
            }

            if (_invalidRestrictionMerge)
            {
                forbiddenReason = Localization.Get("LID.Runes.Info.IncompatibleRestrictions");
                return false;
            }

            forbiddenReason = string.Empty;
            return true;
        }

        /// <summary>
        /// Raises the unit's equipment-changed event after the confirmation dialog closes.
        /// </summary>
        private void OnConfirmationClosed()
        {
            if (_unit != null)
                _unit.GetEquipmentContainer().OnItemsChanged.Call();
        }
    }
}
