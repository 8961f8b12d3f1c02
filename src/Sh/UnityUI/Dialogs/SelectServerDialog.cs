/*
 * Modal dialog in which choosing a server runs the OnSelect callback, reloads the scene with the
 * debug reason and closes.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs
{
    public class SelectServerDialog : BaseDialog
    {
        [SerializeField] private Transform _buttonsTop;
        [SerializeField] private Button _buttonPrefab;

        public Action OnSelect;

        private void Start()
        {
            // Hides the button template inside the dialog so it does not appear as a choice
            // itself.
            _buttonPrefab.gameObject.SetActive(false);
        }

        public void OnSelectServer(string id)
        {
            ChangeServer(id);
        }

        private void ChangeServer(string serverConfigId)
        {
            if (OnSelect != null)
                OnSelect();

            Main.Instance.SceneController.Reload(ReloadReason.Debug);
            Hide();
        }

        public override bool IsModal() => true;
    }
}
