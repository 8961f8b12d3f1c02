/*
 * Subscribes to one crusade's spell manager and redraws both slot lists from it. Active slots are
 * indexed 0 to prepared plus purchased minus one; reserve slots use the reserve dictionary's keys.
 * Clicks pass those indices to the manager's move methods and redraw on success.
 */
using Sh.Crusade;
using Sh.UI;
using Sh.UnityUI.Dialogs.SpellFactories;
using UnityEngine;
using UnityEngine.UI;
using CrusadeSpell = Sh.ServerInteraction.CrusadeSpell;

namespace Sh.UnityUI
{
    /// <summary>
    /// The crusade's spells between battles: a slot per active place (prepared ones first, then
    /// purchased ones) and the reserve below. A click on an active spell sends it to the reserve;
    /// a click on a reserve spell puts it into the first free active place, or onto the first
    /// place when all are taken. Redrawn when the crusade's spells change.
    /// </summary>
    public class CrusadeManagementSpellsContent : MonoBehaviour
    {
        [SerializeField] private RectTransform _activeContainer;
        [SerializeField] private RectTransform _reserveContainer;
        [SerializeField] private SpellFactoryUISlot _slotPrefab;

        private CrusadeEntityManager _crusade;
        private bool _enabled = true;

        public void Init(CrusadeEntityManager crusade)
        {
            // Unhooking the previous crusade first matters because UpdateView reads the current
            // _crusade. Without it, the old manager's events would still trigger redraws, and
            // re-initialising with the same crusade would subscribe it twice.
            if (_crusade != null)
            {
                _crusade.Spells.Updated -= UpdateView;
            }
            _crusade = crusade;
            _crusade.Spells.Updated += UpdateView;
            UpdateView();
        }

        /// <summary>
        /// Unhooks the event so the manager stops calling into this destroyed component.
        /// </summary>
        protected void OnDestroy()
        {
            if (_crusade != null)
            {
                _crusade.Spells.Updated -= UpdateView;
            }
        }

        /// <summary>
        /// Only sets the flag that each click listener reads, so slots already drawn follow it
        /// without a redraw.
        /// </summary>
        public void EnableUi(bool enable)
        {
            _enabled = enable;
        }

        private void UpdateView()
        {
            _activeContainer.DestroyChildren();
            _reserveContainer.DestroyChildren();
            CrusadeSpellsManager spells = _crusade.Spells;
            // For example, 2 prepared and 1 purchased give slots 0, 1 and 2, even where the active
            // dictionary has no entry.
            int activeCount = spells.PreparedSpellSlotCount + spells.PurchasedSpellSlotCount;
            for (int index = 0; index < activeCount; index++)
            {
                CrusadeSpell spell;
                // A missing index leaves spell null, which draws an empty slot whose clicks are
                // ignored.
                spells.GetActiveCrusadeSpells().TryGetValue(index, out spell);
                // The for-loop variable is shared across iterations, so the copy gives each lambda
                // its own index.
                int activeIndex = index;
                AddSlot(_activeContainer, spell, () => OnActiveClicked(activeIndex));
            }
            foreach (var pair in spells.GetReserveCrusadeSpells())
            {
                int reserveIndex = pair.Key;
                AddSlot(_reserveContainer, pair.Value, () => OnReserveClicked(reserveIndex));
            }
        }

        private void AddSlot(RectTransform container, CrusadeSpell spell, System.Action onClick)
        {
            SpellFactoryUISlot slot = Instantiate(_slotPrefab, container, false);
            if (spell != null)
            {
                slot.InitAsPortalSpell(spell.Icon, spell.Count);
            }
            Button button = slot.GetComponent<Button>();
            if (button == null) button = slot.gameObject.AddComponent<Button>();
            // The null-spell check means empty active slots never call a move method.
            button.onClick.AddListener(() =>
            {
                if (_enabled && spell != null)
                {
                    onClick();
                }
            });
        }

        private void OnActiveClicked(int activeIndex)
        {
            int reserveIndex;
            // The reserve index the spell lands in is not used; success only triggers the redraw.
            if (_crusade.Spells.TryRemoveActiveSpell(activeIndex, out reserveIndex))
            {
                UpdateView();
            }
        }

        private void OnReserveClicked(int reserveIndex)
        {
            CrusadeSpellsManager spells = _crusade.Spells;
            int activeCount = spells.PreparedSpellSlotCount + spells.PurchasedSpellSlotCount;
            // The target stays 0 when every active place is taken, so the reserve spell swaps with
            // the one on place 0. With places 0 and 2 filled, the target is 1.
            int target = 0;
            for (int index = 0; index < activeCount; index++)
            {
                if (!spells.GetActiveCrusadeSpells().ContainsKey(index))
                {
                    target = index;
                    break;
                }
            }
            if (spells.TrySwapActiveAndReserveSpells(target, reserveIndex))
            {
                UpdateView();
            }
        }
    }
}
