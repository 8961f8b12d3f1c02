/*
 * A view of one received present that a presenter drives through setters. Texts and the icon are
 * set directly, and each button's action comes in as a delegate that replaces the button's former
 * listeners. The presenter learns that the dialog is gone through OnDestroyed, which Unity's
 * OnDestroy raises. The sender button opens a character tooltip that the presenter's handler
 * fills.
 */
using System;
using Sh.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    /// <summary>
    /// Describes a received present; its presenter fills it and hands it the buttons' actions
    /// (sender info, previous/next present, remove).
    /// </summary>
    public class PresentDescriptionDialog : BaseDialog, IPresentDescriptionView
    {
        [SerializeField] private Text _name;
        [SerializeField] private Text _description;
        [SerializeField] private Image _icon;
        [SerializeField] private Button _senderButton;
        [SerializeField] private Text _senderName;
        [SerializeField] private Text _lifeTime;
        [SerializeField] private Button _previousButton;
        [SerializeField] private Button _nextButton;
        [SerializeField] private GameObject _newPanel;
        [SerializeField] private Button _removeButton;

        private Action<CharacterTooltip> _prepareSenderTooltip;

        public event Action OnDestroyed;

        private void OnDestroy()
        {
            if (OnDestroyed != null)
            {
                OnDestroyed();
            }
        }

        public void SetName(string name)
        {
            _name.text = name;
        }

        public void SetDescription(string description)
        {
            _description.text = description;
        }

        public void SetIcon(string iconName)
        {
            _icon.sprite = Main.Instance.ResourcesManager.Icons.Get(iconName);
        }

        public void SetSenderName(string senderName, bool visible)
        {
            _senderName.text = senderName;
            // The name is set either way; visible only shows or hides the sender button.
            _senderButton.gameObject.SetActive(visible);
        }

        /// <summary>
        /// A present without a life time never runs out, and shows no time.
        /// </summary>
        public void SetLifeTime(int? lifeTimeSeconds, int sendTime)
        {
            _lifeTime.gameObject.SetActive(lifeTimeSeconds.HasValue);
            if (lifeTimeSeconds.HasValue)
            {
                // Time left is send time plus life time minus server time, floored at zero. For
                // example, sent at 1000 with 3600 of life time, at server time 4000 it shows 600;
                // at 5000 it would be -400 and shows 0.
                _lifeTime.text = DateUtils.FormatTimer(Math.Max(0, sendTime + lifeTimeSeconds.Value - GameTime.ServerTime));
            }
        }

        public void SetPrepareSenderTooltipHandler(Action<CharacterTooltip> handler)
        {
            _prepareSenderTooltip = handler;
            // A null handler leaves the button with no listener, so OnSenderClick cannot run with
            // a null _prepareSenderTooltip. The cast gives the conditional a delegate type.
            SetHandler(_senderButton, handler == null ? (Action) null : OnSenderClick);
        }

        private void OnSenderClick()
        {
            // The tooltip opens at the sender button's position and is then handed to the
            // presenter to fill.
            var tooltip = Main.Instance.GuiManager.ShowTooltip<CharacterTooltip>(this, _senderButton.transform.position);
            _prepareSenderTooltip(tooltip);
        }

        public void SetPreviousPresentVisible(bool visible)
        {
            _previousButton.gameObject.SetActive(visible);
        }

        public void SetPreviousPresentHandler(Action handler)
        {
            SetHandler(_previousButton, handler);
        }

        public void SetNextPresentVisible(bool visible)
        {
            _nextButton.gameObject.SetActive(visible);
        }

        public void SetNextPresentHandler(Action handler)
        {
            SetHandler(_nextButton, handler);
        }

        public void SetNewPanelVisible(bool visible)
        {
            _newPanel.SetActive(visible);
        }

        public void SetCanRemove(bool canRemove)
        {
            _removeButton.gameObject.SetActive(canRemove);
        }

        public void SetRemoveClickHandler(Action handler)
        {
            SetHandler(_removeButton, handler);
        }

        private static void SetHandler(Button button, Action handler)
        {
            // Listeners are removed first, so calling a setter again replaces the action instead
            // of adding a second one. A null handler leaves the button doing nothing.
            button.onClick.RemoveAllListeners();
            if (handler != null)
            {
                button.onClick.AddListener(() => handler());
            }
        }
    }
}
