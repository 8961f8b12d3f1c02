/*
 * Fills the loss-recovery view for its caller. The title, description and button text are set
 * directly. Each AddResource or AddSpell call clones the row prefab into the container, writes the
 * formatted count, then gives the row's icon. Rows are only added here, never removed, so every
 * call adds one more row. Close hides the dialog through the base class.
 */
using System;
using Sh.ResourceLoading.Icons;
using Sh.Settings;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs
{
    /// <summary>
    /// Shows what the server gives back after a loss: one row (icon and count) per resource or
    /// spell, and one button that its caller binds.
    /// </summary>
    public class LossRecoveryNotificationDialog : BaseDialog, ILossRecoveryNotificationView
    {
        [SerializeField] private Text _title;
        [SerializeField] private Text _description;
        [SerializeField] private Text _okButtonText;
        [SerializeField] private Button _okButton;
        [SerializeField] private RectTransform _itemsContainer;
        [SerializeField] private GameObject _itemPrefab;

        public void SetTitle(string text)
        {
            _title.text = text;
        }

        public void SetDescription(string text)
        {
            _description.text = text;
        }

        public void SetOkButton(string text, Action handler)
        {
            _okButtonText.text = text;
            // Clearing first keeps a single listener when the button is bound again, so a second
            // call replaces the handler instead of running both.
            _okButton.onClick.RemoveAllListeners();
            _okButton.onClick.AddListener(() => handler());
        }

        public void AddResource(ResourceType resource, int value)
        {
            AddItem(value).sprite = Main.Instance.SpriteStorages.ResourceIcons.GetQuantityResourceSprite(resource);
        }

        public void AddSpell(string icon, int count)
        {
            RawIconLoader.Load(AddItem(count), icon, null);
        }

        public void Close()
        {
            Hide();
        }

        /// <summary>
        /// Returns the first Image among the row's children so the caller can set its sprite:
        /// directly for resources, through the icon loader for spells.
        /// </summary>
        private Image AddItem(int count)
        {
            var item = Instantiate(_itemPrefab, _itemsContainer, false);
            item.SetActive(true);
            item.GetComponentInChildren<Text>().text = StringUtils.FormatInt(count);
            return item.GetComponentInChildren<Image>();
        }
    }
}
