/*
 * Keeps the purchase callback from Init and runs it only from the confirm button, after hiding the
 * dialog.
 */
using System;
using Sh.Offers;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Offer
{
    /// <summary>
    /// Warns that a one-shot offer can be bought once only; the purchase runs only on confirm.
    /// </summary>
    public class OneShotOfferConfirmDialog : BaseDialog
    {
        [SerializeField] private Image _icon;
        [SerializeField] private Button _confirmButton;

        private Action _onSubmit;

        public void Init(Action onSubmit, IOffer offer)
        {
            _onSubmit = onSubmit;
            // With no offer or no confirm icon, the image keeps whatever sprite it already has.
            if (offer != null && !string.IsNullOrEmpty(offer.GetCloseConfirmIcon()))
            {
                _icon.sprite = Main.Instance.ResourcesManager.Icons.Get(offer.GetCloseConfirmIcon());
            }

            // Clearing the listeners keeps a reopened dialog from running the submit action more
            // than once per click.
            _confirmButton.onClick.RemoveAllListeners();
            _confirmButton.onClick.AddListener(OnConfirmClick);
        }

        private void OnConfirmClick()
        {
            Hide();
            if (_onSubmit != null)
            {
                _onSubmit();
            }
        }
    }
}
