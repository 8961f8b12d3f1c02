/*
 * Shows the name, level and description of the selected defence type, greyed and labelled
 * unavailable while the type is locked, and redraws itself through Init whenever the type's
 * upgrade completes.
 */
using System;
using Sh.Defence;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Defence
{
    [Serializable]
    public class DefenceUITypeInfoBlock
    {
        [SerializeField]
        private Text _defenceName;
        [SerializeField]
        private Text _level;
        [SerializeField]
        private Text _unavailableLable;
        [SerializeField]
        private Text _typeDescription;

        private IDefenceTypeRecord _defenceType;

        public void Init(IDefenceTypeRecord selectedDefenceType)
        {
            Clear();
            _defenceType = selectedDefenceType;
            _defenceType.UpgradeState.OnUpgradeComplete += OnUpgradeComplete;

            _defenceName.text = Localization.Get(selectedDefenceType.Data.Name);

            var available = selectedDefenceType.IsUnlocked().Available;
            // The level is shown only for available types, though its text is set either way.
            _level.gameObject.SetActive(available);
            _level.text = Localization.Get("LID.ArsenalDialog.Level", selectedDefenceType.Grade);
            _typeDescription.text = Localization.Get(selectedDefenceType.Data.Description);
            _typeDescription.color = !available ? Palette.GetColor(Palette.Text.Disabled) : Palette.GetColor(Palette.Text.Common);
            _unavailableLable.gameObject.SetActive(!available);
        }

        /// <summary>
        /// As a plain serializable class it has no OnDestroy, so the owner must call Clear to drop
        /// the upgrade subscription.
        /// </summary>
        public void Clear()
        {
            if (_defenceType != null)
            {
                _defenceType.UpgradeState.OnUpgradeComplete -= OnUpgradeComplete;
                _defenceType = null;
            }
        }

        private void OnUpgradeComplete()
        {
            Init(_defenceType);
        }
    }
}
