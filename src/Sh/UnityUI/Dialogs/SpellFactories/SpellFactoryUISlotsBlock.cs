/*
 * Creates one slot per configured parent on the first refresh, then re-initialises every slot from
 * a room. Indexes below the room's battle slot count become filled or empty battle slots,
 * depending on whether the room has a SpellSlot with that index, and the rest become locked slots.
 * Init must come before RefreshSlots, because the slots use the stored handler. SetSlotsTroubled,
 * PlaySlotChangedAnimation and GetSlot need an earlier RefreshSlots, since _slots is null until
 * then.
 */
namespace Sh.UnityUI.Dialogs.SpellFactories
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Sh.Rooms.SpellFactory;
    using Sh.Utils.Log;
    using UnityEngine;
    using Logger = Sh.Utils.Log.Logger;

    public class SpellFactoryUISlotsBlock : MonoBehaviour
    {
        [SerializeField] private SpellFactoryUISlot _slotPrefab;
        [SerializeField] private Transform[] _slotParents;
        [SerializeField] private GameObject _buildButton;
        [SerializeField] private Animator _animator;

        private List<SpellFactoryUISlot> _slots;
        private Action _onBuildClick;
        private ISpellFactoryUISlotHandler _slotHandler;

        public void Init(Action onBuildClick, ISpellFactoryUISlotHandler slotHandler)
        {
            _onBuildClick = onBuildClick;
            _slotHandler = slotHandler;
        }

        public void OnBuildClick()
        {
            _onBuildClick();
        }

        /// <summary>
        /// Runs only once. The order of _slotParents sets each slot's index.
        /// </summary>
        private void LazyInitSlots()
        {
            if (_slots != null)
            {
                return;
            }

            _slots = new List<SpellFactoryUISlot>();

            foreach (Transform slotParent in _slotParents)
            {
                SpellFactoryUISlot slot = Instantiate(_slotPrefab);
                slot.AlignToParent(slotParent);
                _slots.Add(slot);
            }
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void RefreshSlots(SpellFactoryRoom room)
        {
            LazyInitSlots();

            // More than 6 is only logged, and the refresh goes on over the existing slots.
            if (room.Article.BattleSlotsCount > 6)
            {
                Logger.Error("SpellFactoryUISlotsBlock.RefreshSlots 6 slots maximum!");
            }

            IEnumerable<SpellSlot> slots = room.GetSlots();
            int currentSlotIndex = 0;

            foreach (SpellFactoryUISlot slot in _slots)
            {
                // A per-iteration copy is made so the click lambdas keep this slot's index rather
                // than the counter, which goes on increasing.
                int index = currentSlotIndex;

                // For example, with 6 parents and BattleSlotsCount 4, indexes 0 to 3 become battle
                // slots and 4 to 5 become locked slots.
                if (room.Article.BattleSlotsCount <= currentSlotIndex)
                {
                    slot.InitAsLockedBattleSlot(_slotHandler);
                }
                else
                {
                    SpellSlot spellSlot = slots.FirstOrDefault(_ => _.Index == currentSlotIndex);

                    if (spellSlot != null)
                    {
                        // Filled slots can be dragged with the handler's callbacks; empty slots
                        // cannot.
                        slot.InitAsBattleSlot(spellSlot, () => _slotHandler.ClickOnBattleSlot(index), index, _slotHandler.TryDropSomethingOnSomething);
                        slot.EnableDrag(_slotHandler.AsSlotDragCallbacks());
                    }
                    else
                    {
                        slot.InitAsEmptyBattleSlot(() => _slotHandler.ClickOnEmptyBattleSlot(index), index, _slotHandler.TryDropSomethingOnSomething);
                        slot.DisableDrag();
                    }
                }

                currentSlotIndex++;
            }
        }

        public void HideBuildButton()
        {
            _buildButton.SetActive(false);
        }

        public void ShowBuildButton()
        {
           _buildButton.SetActive(true);
        }

        public void SetSlotsTroubled(bool value)
        {
            foreach (SpellFactoryUISlot slot in _slots)
            {
                slot.SetTroubledAnimation(value);
            }
        }

        public void PlaySlotChangedAnimation(int slotIndex)
        {
            if (slotIndex < 0 || slotIndex >= _slots.Count)
            {
                Logger.Error("SpellFactoryUISlotsBlock.PlaySlotChangedAnimation wrong slot index " + slotIndex);
                return;
            }

           _slots[slotIndex].PlaySelectedAnimation();
        }

        public void PlayAnimationOnBuildButton()
        {
            _animator.SetTrigger("BuildButtonAnimation");
        }

        /// <summary>
        /// Indexes the list directly, without the range check used in PlaySlotChangedAnimation.
        /// </summary>
        public SpellFactoryUISlot GetSlot(int slotIndex)
        {
            return _slots[slotIndex];
        }
    }
}
