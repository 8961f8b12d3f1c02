/*
 * Represents one cell of the queue grid and creates its spell slot and connector line from prefabs
 * on first use, reusing them afterwards. InitWithSpell and InitEmpty switch the cell between
 * filled and empty. They record the queue index that the block compares when animating a new item.
 * ShowLine and HideLine manage the connector independently of the spell.
 */
using System;
using Sh.Rooms.SpellFactory;
using Sh.Settings;
using Sh.UI;
using Sh.Utils.Log;
using UnityEngine;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.UnityUI.Dialogs.SpellFactories
{
    public class SpellFactoryUIQueueSlot : MonoBehaviour
    {
        [SerializeField] private SpellFactoryUISlot _slotPrefab;
        [SerializeField] private SpellFactoryUIQueueLine _linePrefab;

        private SpellFactoryUISlot _slot;
        private SpellFactoryUIQueueLine _line;
        /// <summary>
        /// -1 means empty; InitEmpty resets it and InitWithSpell overwrites it.
        /// </summary>
        private int _queueIndex = -1;

        public void SetProgressBarValue(float progress, string text)
        {
            // A cell that never held a spell has no slot, so this only logs an error.
            if (_slot == null)
            {
                Logger.Error("SpellFactoryUIQueueSlot.SetProgressBarValue no slot");
                return;
            }

            _slot.SetProgressBarValue(progress, text);
        }

        public void InitEmpty()
        {
            if (_slot != null)
            {
                _slot.gameObject.SetActive(false);
            }

            // Resetting the index makes lookups by queue index skip this cell.
            _queueIndex = -1;
        }

        public void InitWithSpell(Spell spell, SpellFactoryRoom room, bool showProgressbar, Action action, int queueIndex)
        {
            if (_slot == null)
            {
                // Created once per cell and reused by later refreshes, which only re-enable and
                // re-initialise it.
                _slot = Instantiate(_slotPrefab);
                _slot.AlignToParent(transform);
            }

            _slot.gameObject.SetActive(true);
            _slot.InitAsQueueItem(spell, showProgressbar, action);
            _queueIndex = queueIndex;
        }

        public void HideLine()
        {
            if (_line != null)
            {
                _line.gameObject.SetActive(false);
            }
        }

        public void ShowLine(SpellFactoryUIQueueLine.CornerType left,
            SpellFactoryUIQueueLine.CornerType right)
        {
            if (_line == null)
            {
                _line = Instantiate(_linePrefab);
                _line.transform.SetParent(transform, false);
                _line.transform.localPosition = Vector3.zero;
                // In Unity UI, earlier siblings draw first, which keeps the line behind the spell
                // slot.
                _line.transform.SetAsFirstSibling();
            }

            _line.gameObject.SetActive(true);
            _line.Init(left, right);
        }

        public void PlaySelectedAnimation()
        {
            if (_slot != null)
            {
                _slot.PlaySelectedAnimation();
            }
            else
            {
                Logger.Error("SpellFactoryUIQueueSlot.PlaySelectedAnimation no slot");
            }
        }

        public int GetQueueIndex()
        {
            return _queueIndex;
        }
    }
}
