/*
 * A dialog for a stored present that its presenter fills through IStoredPresentDescriptionView,
 * calling the four setters for the icon, the name and the two descriptions. Each setter writes
 * only its own widget.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    /// <summary>
    /// Describes a present kept in storage; its presenter fills it.
    /// </summary>
    public class StoredPresentDescriptionDialog : BaseDialog, IStoredPresentDescriptionView
    {
        [SerializeField] private Image _icon;
        [SerializeField] private Text _name;
        [SerializeField] private Text _shortDescription;
        [SerializeField] private Text _longDescription;

        public void SetIcon(string iconName)
        {
            // The icon name is turned into a sprite through the global resource manager's icon
            // store.
            _icon.sprite = Main.Instance.ResourcesManager.Icons.Get(iconName);
        }

        public void SetName(string name)
        {
            _name.text = name;
        }

        public void SetShortDescription(string text)
        {
            _shortDescription.text = text;
        }

        public void SetLongDescription(string text)
        {
            _longDescription.text = text;
        }
    }
}
