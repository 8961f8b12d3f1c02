using System;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Gemstones.Tooltip
{
    /// <summary>
    /// Tooltip over an item of the gemstones room: shows only the buttons added to it; a click
    /// closes the tooltip and runs the button's callback.
    /// </summary>
    public class GemstoneRoomTooltip : BaseTooltip
    {
        public enum ButtonType
        {
            Info,
            Use,
            Remove,
            Extract
        }

        [SerializeField]
        private Button _infoButton;
        [SerializeField]
        private Button _useButton;
        [SerializeField]
        private Button _removeButton;
        [SerializeField]
        private Button _extractButton;
        [SerializeField]
        private PriceView _extractPrice;

        public void AddButton(ButtonType type, Action callback)
        {
            Button button = GetButton(type);
            button.gameObject.SetActive(true);
            button.onClick.AddListener(() =>
            {
                Hide();
                callback.Invoke();
            });
        }

        /// <summary>
        /// Only the first entry of the price is shown.
        /// </summary>
        public void AddButton(ButtonType type, Action callback, Settings.Resources price)
        {
            AddButton(type, callback);
            _extractPrice.Init(price.ValuesList[0].Type, price.ValuesList[0].Value);
        }

        private Button GetButton(ButtonType type)
        {
            switch (type)
            {
                case ButtonType.Use:
                    return _useButton;
                case ButtonType.Remove:
                    return _removeButton;
                case ButtonType.Extract:
                    return _extractButton;
                default:
                    return _infoButton;
            }
        }
    }
}
