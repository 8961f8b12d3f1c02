using System;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    /// <summary>
    /// Actions on a crusade squad slot: use (a reserve unit), remove (an active one) and info;
    /// only the buttons given a handler are shown, and a press closes the tooltip first.
    /// </summary>
    public class CrusadeManagementSlotTooltip : BaseTooltip
    {
        [SerializeField] private Button _useButton;
        [SerializeField] private Button _removeButton;
        [SerializeField] private Text _removeLabel;
        [SerializeField] private Button _infoButton;

        protected override void Awake()
        {
            base.Awake();
            _useButton.gameObject.SetActive(false);
            _removeButton.gameObject.SetActive(false);
            _infoButton.gameObject.SetActive(false);
        }

        public void AddUseHandler(Action handler)
        {
            SetHandler(_useButton, handler);
        }

        public void AddRemoveHandler(Action handler, string label)
        {
            _removeLabel.text = label;
            SetHandler(_removeButton, handler);
        }

        public void AddInfoHandler(Action handler)
        {
            SetHandler(_infoButton, handler);
        }

        private void SetHandler(Button button, Action handler)
        {
            button.gameObject.SetActive(true);
            button.onClick.AddListener(() =>
            {
                Hide();
                handler();
            });
        }
    }
}
