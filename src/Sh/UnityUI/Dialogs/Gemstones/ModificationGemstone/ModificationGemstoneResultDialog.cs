using System;
using System.Collections.Generic;
using Sh.Settings;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Gemstones.ModificationGemstone
{
    /// <summary>
    /// Waits for the server's answer to a gemstone modification: names the two gems that went in,
    /// hands the returned gems to the panel's callback when the answer comes, and raises OnClose when
    /// it closes.
    /// </summary>
    public class ModificationGemstoneResultDialog : BaseDialog
    {
        [SerializeField] private Text _firstName;
        [SerializeField] private Text _secondName;
        [SerializeField] private GameObject _waitingIndicator;

        private GemstoneData _first;
        private GemstoneData _second;
        private Action<GemstoneData, GemstoneData, IList<GemstoneEntry>> _onResult;

        public event Action OnClose;

        public void Init(GemstoneData first, GemstoneData second, Action<GemstoneData, GemstoneData, IList<GemstoneEntry>> onResult)
        {
            _first = first;
            _second = second;
            _onResult = onResult;
            _firstName.text = first.Gemstone.GetName();
            _secondName.text = second.Gemstone.GetName();
            _waitingIndicator.SetActive(true);
        }

        /// <summary>
        /// The server's answer: the gems that came out of the modification.
        /// </summary>
        public void ShowResult(IList<GemstoneEntry> gemstones)
        {
            _waitingIndicator.SetActive(false);
            if (_onResult != null)
            {
                _onResult(_first, _second, gemstones);
                _onResult = null;
            }
        }

        public override void Hide(bool immediate = false)
        {
            base.Hide(immediate);
            if (OnClose != null)
            {
                OnClose();
                OnClose = null;
            }
        }
    }
}
