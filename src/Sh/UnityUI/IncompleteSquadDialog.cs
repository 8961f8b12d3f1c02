/*
 * Yes/no dialog about an incomplete squad, in two variants, units or spells, that differ only in
 * the icon. Callers set OnYesNo and call InitUnits or InitSpells. Each button passes its answer to
 * OnYesNo and then hides the dialog. Hide clears the callback, so one assignment fires at most
 * once, and the dialog counts as modal only while a callback is set.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    public class IncompleteSquadDialog: BaseDialog
    {
        [SerializeField] private Text _titleText;
        [SerializeField] private Text _infoText;
        [SerializeField] private Text _yesText;
        [SerializeField] private Text _noText;
        [SerializeField] private Image _icon;
        [SerializeField] private Sprite _unitsSprite;
        [SerializeField] private Sprite _spellsSprite;

        public Action<bool> OnYesNo;
        
        public void InitUnits(string title, string text, string yesText, string noText)
        {
            Init(title, text, yesText, noText);
            _icon.sprite = _unitsSprite;
        }

        public void InitSpells(string title, string text, string yesText, string noText)
        {
            Init(title, text, yesText, noText);
            _icon.sprite = _spellsSprite;
        }
        
        private void Init(string title, string text, string yesText, string noText)
        {
            _titleText.text = title;
            _infoText.text = text;
            _yesText.text = yesText;
            _noText.text = noText;
        }
        
        private void OnYesButton()
        {
            if (IsCallbackAvailable())
                OnYesNo(true);
            Hide();
        }

        private void OnNoButton()
        {
            if (IsCallbackAvailable())
                OnYesNo(false);
            Hide();
        }

        public override bool IsHandleBackForbidden()
        {
            return false;
        }

        /// <summary>
        /// Back acts as No, so the callback receives false.
        /// </summary>
        public override void HandleBack()
        {
            OnNoButton();
        }

        public override void Hide(bool immediate = false)
        {
            // Cleared before hiding so that a second press or a back after closing cannot reach
            // the old callback.
            OnYesNo = null;
            base.Hide(immediate);
        }
        
        public override bool IsModal()
        {
            return IsCallbackAvailable();
        }

        private bool IsCallbackAvailable()
        {
            return OnYesNo != null;
        }
    }
}
