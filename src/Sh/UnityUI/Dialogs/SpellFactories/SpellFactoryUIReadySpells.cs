/*
 * Shows finished spells as draggable slots sorted by spell id and drives their "troubled"
 * highlight. Refresh expands each ready entry into slots. A grouped spell takes one slot showing
 * its count, and any other spell takes one slot per unit. The highlight comes from two sources: a
 * one-second pulse from PlayTroubledAnimation, and a persistent flag from SetSlotsTroubled, which
 * cancels any pending pulse.
 */
using System.Collections;
using System.Linq;
using Sh.Rooms.SpellFactory;
using Sh.Settings;
using Sh.UI;
using UnityEngine;

namespace Sh.UnityUI.Dialogs.SpellFactories
{
    public class SpellFactoryUIReadySpells : MonoBehaviour
    {
        [SerializeField] private SpellFactoryUISlot _slotPrefab;
        [SerializeField] private Transform _slotsParent;

        private ISpellFactoryUISlotHandler _slotHandler;
        /// <summary>
        /// Timer of the pending pulse, kept so SetSlotsTroubled can cancel it; null when no pulse
        /// is pending.
        /// </summary>
        private IEnumerator _stopTroubledAnimationAfterTimeCoroutine;
        /// <summary>
        /// While true, pulses are ignored so they cannot switch the externally set highlight off.
        /// </summary>
        private bool _slotsTroubledFromOutside;

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Refresh(SpellFactoryRoom room)
        {
            var readySpells = room.GetReadySpells().ToList();

            var spellIdsInSlots = new System.Collections.Generic.List<int>();
            foreach (var readySpell in readySpells)
            {
                var spell = DataHelper.Spells.GetSpell(readySpell.SpellId);
                // A grouped spell with Count 4 gives one slot; an ungrouped spell with Count 3
                // gives three.
                var epicOrCountSlots = spell.IsGrouped ? 1 : readySpell.Count;
                for (var i = 0; i < epicOrCountSlots; i++)
                {
                    spellIdsInSlots.Add(spell.Id);
                }
            }

            // Ascending by id: ready {id 7 ×3, id 2 ×4 grouped} becomes [2, 7, 7, 7].
            spellIdsInSlots.Sort((a, b) => a - b);

            _slotsParent.EnsureChildrenCount(_slotPrefab, spellIdsInSlots.Count);
            for (var i = 0; i < spellIdsInSlots.Count; i++)
            {
                var spellId = spellIdsInSlots[i];
                var slot = _slotsParent.GetChild(i).GetComponent<SpellFactoryUISlot>();

                var spell = DataHelper.Spells.GetSpell(spellId);
                // A grouped slot shows the ready Count (4 for id 2 above); each ungrouped slot
                // shows 1.
                var size =
                    spell.IsGrouped ? readySpells.First(ss => ss.SpellId == spellId).Count : 1;

                // The click lambda captures the loop-local spell and slot. The drop and drag
                // callbacks are read from the handler here, so Init must already have run.
                slot.InitAsReadySpell(spell,
                    () => { _slotHandler.ClickOnReadySpell(spell, slot); }, size, false,
                    _slotHandler.TryDropSomethingOnSomething);
                slot.EnableDrag(_slotHandler.AsSlotDragCallbacks());
            }
        }

        public void Init(ISpellFactoryUISlotHandler slotHandler)
        {
            _slotHandler = slotHandler;
        }

        public void PlayTroubledAnimation()
        {
            if (_slotsTroubledFromOutside)
            {
                return;
            }

            SetSlotsTroubledInternal(true);

            _stopTroubledAnimationAfterTimeCoroutine = StopTroubledAnimationAfterTime();
            StartCoroutine(_stopTroubledAnimationAfterTimeCoroutine);
        }

        private IEnumerator StopTroubledAnimationAfterTime()
        {
            // WaitForSeconds counts scaled game time.
            yield return new WaitForSeconds(1);

            SetSlotsTroubledInternal(false);

            // Cleared so a later SetSlotsTroubled does not try to stop a finished coroutine.
            _stopTroubledAnimationAfterTimeCoroutine = null;
        }

        public void SetSlotsTroubled(bool value)
        {
            // Cancels any pending pulse first; otherwise it could finish after this call and
            // switch the highlight off.
            StopTroubledAnimation();
            _slotsTroubledFromOutside = value;
            SetSlotsTroubledInternal(value);
        }

        private void SetSlotsTroubledInternal(bool value)
        {
            for (int i = 0; i < _slotsParent.childCount; ++i)
            {
                var slot = _slotsParent.GetChild(i).GetComponent<SpellFactoryUISlot>();
                slot.SetTroubledAnimation(value);
            }
        }

        private void StopTroubledAnimation()
        {
            if (_stopTroubledAnimationAfterTimeCoroutine != null)
            {
                StopCoroutine(_stopTroubledAnimationAfterTimeCoroutine);
                _stopTroubledAnimationAfterTimeCoroutine = null;
            }
        }

        public void PlaySelectAnimation(int spellId)
        {
            // Searches from the last child and stops at the first match, so only the last slot
            // with this id animates.
            for (var i = _slotsParent.childCount - 1; i >= 0; --i)
            {
                var slot = _slotsParent.GetChild(i).GetComponent<SpellFactoryUISlot>();
                if (slot.SpellId == spellId)
                {
                    slot.PlaySelectedAnimation();
                    break;
                }
            }
        }
    }
}
