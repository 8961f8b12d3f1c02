using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs
{
    /// <summary>
    /// The shade behind the top dialog, in the dialog's colour. A click on it closes that dialog
    /// when the dialog allows closing by a click outside.
    /// </summary>
    public class DialogBackground : MonoBehaviour, IDialogBackground
    {
        private Image _image;
        private Button _button;
        private BaseDialog _dialog;
        private bool _enabled = true;

        protected void Awake()
        {
            _image = GetComponent<Image>();
            if (_image == null) _image = gameObject.AddComponent<Image>();
            _button = GetComponent<Button>();
            if (_button == null) _button = gameObject.AddComponent<Button>();
            _button.onClick.AddListener(OnClick);
        }

        /// <summary>
        /// Puts the shade under the given dialog, or hides it when there is none or the dialog has
        /// no background.
        /// </summary>
        public void Place(BaseDialog dialog)
        {
            _dialog = dialog != null && dialog.HasBackground() ? dialog : null;
            if (_dialog == null)
            {
                gameObject.SetActive(false);
                return;
            }

            transform.SetParent(_dialog.transform.parent, false);
            transform.SetAsFirstSibling();
            _image.color = _dialog.BackgroundColor;
            gameObject.SetActive(_enabled);
        }

        public void SwitchEnabled(bool value)
        {
            _enabled = value;
            gameObject.SetActive(_enabled && _dialog != null);
        }

        private void OnClick()
        {
            if (_dialog != null && _dialog.ShouldBeClosedByClickOutside() && !_dialog.IsHandleBackForbidden())
            {
                _dialog.HandleBack();
            }
        }
    }
}
