/*
 * Shows a dialog in either OK mode or Yes/No mode. Each Init method sets the texts and shows only
 * its own buttons. SetInfoText picks a plain or a scrolled text area and a width from the text
 * length. Button handlers invoke the callbacks the caller assigned. Hide clears both callbacks, so
 * they fire at most once per showing and must be assigned again before the next one. While either
 * callback is set, the dialog reports itself as modal.
 */
namespace Sh.UnityUI
{
    using System;
    using UnityEngine;
    using UnityEngine.UI;

    public class SimpleDialog : BaseDialog
    {
        [SerializeField]
        private Text _labelText;

        [SerializeField]
        private Text _infoText;
        [SerializeField]
        private GameObject _info;

        [SerializeField]
        private Text _scrolledInfoText;
        [SerializeField]
        private GameObject _scroll;

        [SerializeField]
        private Text _okText;

        [SerializeField]
        private Text _yesText;
        [SerializeField]
        private Text _noText;

        [SerializeField]
        private Button _okButton;
        [SerializeField]
        private Button _yesButton;
        [SerializeField]
        private Button _noButton;
        [SerializeField]
        private Button _resetButton;

        /// <summary>
        /// Width used when the info text is at most _maxCharactersLimit characters long; longer
        /// text uses _maxWidth.
        /// </summary>
        [SerializeField]
        private int _minWidth = 900;

        [SerializeField]
        private int _maxWidth = 1200;

        [SerializeField]
        private int _maxCharactersLimit = 275;

        /// <summary>
        /// Info text longer than this switches to the scrolled text area.
        /// </summary>
        [SerializeField]
        private int _totalChatactersLimit = 480;

        /// <summary>
        /// Once DoNotCloseOnOk sets this to false, it stays false for the life of this instance, so
        /// OK never hides the dialog again.
        /// </summary>
        private bool _closeOnOk = true;

        public Action OnOk;
        public Action<bool> OnYesNo;

        public override bool AllowedInTutor
        {
            get { return true; }
        }

        public void InitOkDialog(string label, string info, string okText)
        {
            _labelText.text = label;
            _okText.text = okText;
            SetInfoText(info);

            _okButton.gameObject.SetActive(true);
            _yesButton.gameObject.SetActive(false);
            _noButton.gameObject.SetActive(false);
            _resetButton.gameObject.SetActive(false);
        }

        public void InitYesNoDialog(string label, string info, string yesText, string noText)
        {
            _labelText.text = label;
            SetInfoText(info);
            _yesText.text = yesText;
            _noText.text = noText;

            _okButton.gameObject.SetActive(false);
            _yesButton.gameObject.SetActive(true);
            _noButton.gameObject.SetActive(true);
            _resetButton.gameObject.SetActive(false);
        }

        private void SetInfoText(string info)
        {
            // info must not be null because its Length is read. With the defaults, 200 characters
            // gives the plain area at width 900, 300 gives the plain area at 1200, and 500 gives
            // the scrolled area at 1200.
            bool shouldScroll = info.Length > _totalChatactersLimit;

            _info.SetActive(!shouldScroll);
            _scroll.SetActive(shouldScroll);
            if (shouldScroll)
            {
                _scrolledInfoText.text = info;
            }
            else
            {
                _infoText.text = info;
            }

            var rect = gameObject.GetComponent<RectTransform>();
            rect.sizeDelta = new Vector2(info.Length <= _maxCharactersLimit ? _minWidth : _maxWidth, rect.sizeDelta.y);
        }

        public void OnOkButton()
        {
            OnOk?.Invoke();

            if (_closeOnOk)
            {
                Hide();
            }
        }

        public void DoNotCloseOnOk()
        {
            _closeOnOk = false;
        }

        public void OnYesButton()
        {
            OnYesNo?.Invoke(true);
            Hide();
        }

        public void OnNoButton()
        {
            OnYesNo?.Invoke(false);
            Hide();
        }

        public void OnCloseButton()
        {
            Hide();
        }

        /// <summary>
        /// Back acts as OK when OnOk is set and otherwise as No. With neither callback set, it only
        /// hides the dialog.
        /// </summary>
        public override void HandleBack()
        {
            if (OnOk != null)
            {
                OnOk.Invoke();
            }
            else if (OnYesNo != null)
            {
                OnYesNo.Invoke(false);
            }

            Hide();
        }

        public override void Hide(bool immediate = false)
        {
            // Both callbacks are cleared before the base hide, so a later button press or back
            // press cannot invoke them and IsModal turns false.
            OnOk = null;
            OnYesNo = null;

            base.Hide(immediate);
        }

        public void OnResetGameClick()
        {

        }

        public void ShowResetGame()
        {
            _resetButton.gameObject.SetActive(true);
        }

        public override bool IsModal()
        {
            return OnOk != null || OnYesNo != null;
        }
    }
}
