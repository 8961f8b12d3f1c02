/*
 * Shows one spell slot set up as a draggable use slot, with drag handled by the handler's
 * callbacks, and passes cancel presses on to a stored action.
 */
namespace Sh.UnityUI.Dialogs.SpellFactories
{
    using System;
    using Sh.Settings;
    using UnityEngine;

    public class SpellFactoryUIUseBlock : MonoBehaviour
    {
        [SerializeField] private SpellFactoryUISlot _slot;

        private Action _onCancelClick;

        public void Init(Action onCancelClick)
        {
            _onCancelClick = onCancelClick;
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Init runs before drag is enabled, because InitAsUseSlot turns drag off.
        /// </summary>
        public void Show(Spell spell, ISpellFactoryUISlotHandler handler)
        {
            gameObject.SetActive(true);
            // Use-slot init also sets the slot's scale to 1.1.
            _slot.InitAsUseSlot(spell);
            _slot.EnableDrag(handler.AsSlotDragCallbacks());
        }

        public void OnCancelClick()
        {
            // Init must run first, because the action is invoked with no null check.
            _onCancelClick();
        }
    }
}
