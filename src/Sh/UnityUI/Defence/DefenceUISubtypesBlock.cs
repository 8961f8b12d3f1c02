/*
 * Shows the subtypes of one defence type as a row of slots, along with the selected subtype's
 * name, ability description, 3D model and apply controls. Init rebuilds the slots and then calls
 * Select, which moves the event subscriptions to the chosen subtype and refreshes every detail
 * view. A flag set by SetUpgradeState switches between upgrade mode and normal mode. Upgrade mode
 * has arrows on the slots, an upgrade description and no apply controls. Events from the defence
 * type and the selected subtype re-run Init or the matching refresh, and Clear removes those
 * subscriptions.
 */
using System;
using System.Collections.Generic;
using Sh.Defence;
using Sh.ServerInteraction.OfflineMode.Generators;
using Sh.Settings;
using Sh.UI;
using Sh.Utils.Log;
using UnityEngine;
using UnityEngine.UI;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.UnityUI.Defence
{
    /// <summary>
    /// This is a plain serializable class, so its fields are set in the inspector of the component
    /// that holds it and it has no Unity lifecycle. The owner must call Clear to drop its event
    /// subscriptions.
    /// </summary>
    [Serializable]
    public class DefenceUISubtypesBlock
    {
        [SerializeField]
        private Material _normalButtonMaterial;
        [SerializeField]
        private Material _disabledButtonMaterial;

        [SerializeField]
        private GameObject _unavaliableRoot;
        [SerializeField]
        private GameObject _availableRoot;
        [SerializeField]
        private Text _unavailableText;

        [SerializeField]
        private DefenceSubtypeSlot _prefab;
        [SerializeField]
        private Transform _parent;
        [SerializeField]
        private Text _name;
        [SerializeField]
        private AbilityDescription _description;
        [SerializeField]
        private Button _applyButton;
        [SerializeField]
        private Text _cannotApplyRestrictions;
        [SerializeField]
        private GameObject _appliedText;
        [SerializeField]
        private DefenceUIModelRenderer _modelRenderer;

        private ArsenalRoom _room;
        private IDefenceSubtypeRecord _selectedSubtype;
        private IDefenceTypeRecord _defenceType;
        /// <summary>
        /// False until SetUpgradeState is called; read by the refresh methods and whenever slots
        /// are created.
        /// </summary>
        private bool _upgradeState;

        public IDefenceSubtypeRecord SelectedSubtype
        {
            get { return _selectedSubtype; }
        }

        public void SetAvailable()
        {
            _availableRoot.SetActive(true);
            _unavaliableRoot.SetActive(false);
        }

        /// <summary>
        /// The subtype to show may be null, in which case the model view is hidden instead of
        /// rendered.
        /// </summary>
        public void SetUnavailable(string reason, IDefenceSubtypeRecord subTypeToShow)
        {
            _availableRoot.SetActive(false);
            _unavaliableRoot.SetActive(true);
            _unavailableText.text = reason;
            if (subTypeToShow != null)
                _modelRenderer.Render(subTypeToShow);
            else
                _modelRenderer.Hide();   
        }

        /// <summary>
        /// The subtype must not be null, since it is dereferenced for its events and name. Slots
        /// show the selection by scale, matched by subtype id.
        /// </summary>
        public void Select(IDefenceSubtypeRecord subType)
        {
            ClearSelectedSubtype();
            _selectedSubtype = subType;
            _selectedSubtype.OnAppliedStateChanged += OnSelectedSubtypeAppliedStateChanged;
            _selectedSubtype.OnUpgrade += OnSelectedSubtypeUpgraded;

            _name.text = Localization.Get(subType.Data.Name);

            RefreshDescription();
            RefreshAppliedState();
            for (var i = 0; i < _parent.childCount; i++)
            {
                var slot = _parent.GetChild(i).GetComponent<DefenceSubtypeSlot>();
                slot.SetSelected(slot.SubtypeId == subType.Id);
            }
            _modelRenderer.Render(subType);
        }

        private void RefreshDescription()
        {
            if (_selectedSubtype == null)
                return;

            var ability = DataHelper.AbilityData.GetAbilityById(_selectedSubtype.Data.AbilityId);
            if (ability != null)
            {
                // The description uses an ability entry generated for the subtype's grade with the
                // random strategy. A missing ability only logs an error and leaves the previous
                // description in place.
                var entry = OfflineDataGenerator.GenerateAbilityEntry(ability, _selectedSubtype.Grade,
                    GeneratorStrategy.Random);

                if (_upgradeState)
                    _description.InitForUpgrade(entry, _selectedSubtype.Grade);
                else
                    _description.InitAndUseAbilityInsteadOfEntry(entry, _selectedSubtype.Grade);
            }
            else
            {
                Logger.Error($@"DefenceUISubtypesBlock RefreshDescription no ability {_selectedSubtype.Data.AbilityId}");
            }
        }

        private void OnSelectedSubtypeUpgraded()
        {
            RefreshDescription();
            _modelRenderer.Render(_selectedSubtype);
        }

        public void Init(IDefenceTypeRecord defenceType, ArsenalRoom room, IDefenceSubtypeRecord subtypeToSelect)
        {
            Clear();
            _room = room;
            _defenceType = defenceType;
            _defenceType.UpgradeState.OnUpgradeComplete += OnTypeUpgradeChanged;
            _defenceType.UpgradeState.OnUpgradeStart += OnTypeUpgradeChanged;

            var datas = new List<DefenceSubtypeSlot.Data>();
            foreach (var subtype in defenceType.GetSybTypes())
                datas.Add(new DefenceSubtypeSlot.Data(room, subtype, OnSubtypeClick));

            // Subtypes that pass their apply restrictions come first, and each group is ordered by
            // id. For example, ids 3 (allowed), 1 (blocked) and 2 (allowed) end up as 2, 3, 1.
            datas.Sort((a, b) =>
            {
                string unusedString;
                bool aIsAvailable = a.DefenceSubtype.CheckApplyRestrictions(out unusedString);
                bool bIsAvailable = b.DefenceSubtype.CheckApplyRestrictions(out unusedString);
                if (aIsAvailable == bIsAvailable)
                    return a.DefenceSubtype.Id - b.DefenceSubtype.Id;
                return aIsAvailable ? -1 : 1;
            });

            // Old slots are removed before new ones are added, so the children match the new
            // type's subtypes.
            UIUtils.DestroyChildren(_parent);
            foreach (var subData in datas)
            {
                var obj = UnityEngine.Object.Instantiate(_prefab);
                obj.Init(subData);
                // Each new slot takes the current mode, so a rebuild during upgrade mode keeps the
                // arrows.
                obj.EnableUpgradeArrow(_upgradeState);
                obj.transform.SetParent(_parent, false);
            }
            // subtypeToSelect is passed straight to Select, so it must be non-null.
            Select(subtypeToSelect);
        }

        private void OnSubtypeClick(IDefenceSubtypeRecord subtype)
        {
            Select(subtype);
        }

        private void ClearDefenceType()
        {
            if (_defenceType != null)
            {
                _defenceType.UpgradeState.OnUpgradeComplete -= OnTypeUpgradeChanged;
                _defenceType.UpgradeState.OnUpgradeStart -= OnTypeUpgradeChanged;
                _defenceType = null;
            }
        }

        private void ClearSelectedSubtype()
        {
            if (_selectedSubtype != null)
            {
                _selectedSubtype.OnAppliedStateChanged -= OnSelectedSubtypeAppliedStateChanged;
                _selectedSubtype.OnUpgrade -= OnSelectedSubtypeUpgraded;
                _selectedSubtype = null;
            }
        }

        private void OnSelectedSubtypeAppliedStateChanged()
        {
            RefreshAppliedState();
        }

        private void RefreshAppliedState()
        {
            if (_selectedSubtype == null)
                return;

            _appliedText.SetActive(!_upgradeState && _selectedSubtype.IsApplied);

            string restrictionsText;
            bool restrictionsResult;
            // While the type itself is upgrading, applying counts as blocked with its own message,
            // and the subtype's restrictions are not checked.
            if (_selectedSubtype.Type.UpgradeState.IsUpgrading())
            {
                restrictionsResult = false;
                restrictionsText = Localization.Get("LID.Arsenal.Messages.FinishDefenceUpgradeBeforeSelection");
            }
            else
            {
                restrictionsResult = _selectedSubtype.CheckApplyRestrictions(out restrictionsText);
            }
            // In upgrade mode the apply button, the restriction text and the applied label are all
            // hidden. Otherwise the button shows for any subtype not yet applied, and a failed
            // check only swaps its material to the disabled one.
            _applyButton.gameObject.SetActive(!_upgradeState && !_selectedSubtype.IsApplied);
            var button = _applyButton.GetComponent<Image>();
            button.material = !restrictionsResult ? _disabledButtonMaterial : _normalButtonMaterial;
            
            _cannotApplyRestrictions.gameObject.SetActive(!restrictionsResult && !_selectedSubtype.IsApplied && !_upgradeState);
            _cannotApplyRestrictions.text = restrictionsText;
        }

        private void OnTypeUpgradeChanged()
        {
            // The current selection is read as an argument before Init's Clear resets the field,
            // so the rebuilt list keeps the same selected subtype.
            Init(_defenceType, _room, _selectedSubtype);
        }

        public void Clear()
        {
            ClearDefenceType();
            ClearSelectedSubtype();
        }

        /// <summary>
        /// Switches modes without rebuilding the slots: it updates the apply controls, every slot's
        /// arrow and the description in place.
        /// </summary>
        public void SetUpgradeState(bool value)
        {
            _upgradeState = value;
            RefreshAppliedState();
            for (var i = 0; i < _parent.childCount; i++)
            {
                var item = _parent.GetChild(i).GetComponent<DefenceSubtypeSlot>();
                item.EnableUpgradeArrow(_upgradeState);
            }
            RefreshDescription();
        }
    }
}
