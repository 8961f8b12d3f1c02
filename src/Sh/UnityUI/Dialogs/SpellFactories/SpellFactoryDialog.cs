/*
 * The dialog switches between a main view (ready spells, queue, slots) and a build view. While a
 * ready spell waits for a battle slot, the use block replaces the ready spells and _spellToUse
 * holds that spell. Init subscribes to the room's battle slot, queue and ready spell events and
 * Hide unsubscribes, so every room change redraws the build, ready, queue and slot views. The
 * dialog also acts as the slots' drag callbacks: a drag flags one side, and CanDragToTarget checks
 * each drop before the room is asked to place, swap or remove a spell.
 */
using Sh.Rooms.SpellFactory;
using Sh.Settings;
using UnityEngine;

namespace Sh.UnityUI.Dialogs.SpellFactories
{
    /// <summary>
    /// The spell factory: the spells it can brew (build block), its queue and ready spells, the
    /// battle slots and the choice of a ready spell's slot (use block). Taps open the spells'
    /// info and context tooltips; drags move spells between the ready ones and the slots. Every
    /// change goes through the room, which tells the server.
    /// </summary>
    public class SpellFactoryDialog : BaseDialog, ISpellFactoryUISlotHandler, SpellFactoryUISlot.IDragCallbacks
    {
        [SerializeField] private SpellFactoryUIBuildBlock _buildBlock;
        [SerializeField] private SpellFactoryUIReadyAndQueueBlock _readyAndQueueBlock;
        [SerializeField] private SpellFactoryUISlotsBlock _slotsBlock;
        [SerializeField] private SpellFactoryUIUseBlock _useBlock;
        [SerializeField] private RectTransform _tooltipPanel;

        private SpellFactoryRoom _room;
        /// <summary>
        /// The ready spell chosen for use and waiting for an empty battle slot; it is null in every
        /// other state, and ShowMain and ShowBuild clear it.
        /// </summary>
        private Spell _spellToUse;

        public void Init(SpellFactoryRoom room)
        {
            _room = room;
            _buildBlock.Init(ShowMain, this);
            _readyAndQueueBlock.Init(this);
            _slotsBlock.Init(ShowBuild, this);
            _useBlock.Init(ShowMain);

            _room.BattleSlotChanged += OnBattleSlotChanged;
            _room.QueueChanged += OnQueueChanged;
            _room.ReadySpellsChanged += Refresh;

            // Refresh fills every block before ShowMain decides which of them are visible.
            Refresh();
            ShowMain();
        }

        public override void Hide(bool immediate = false)
        {
            // Guards a Hide that comes before Init, when there is no room to unsubscribe from.
            if (_room != null)
            {
                _room.BattleSlotChanged -= OnBattleSlotChanged;
                _room.QueueChanged -= OnQueueChanged;
                _room.ReadySpellsChanged -= Refresh;
            }
            base.Hide(immediate);
        }

        private void Refresh()
        {
            _buildBlock.Refresh(_room);
            _readyAndQueueBlock.RefreshReady(_room);
            _readyAndQueueBlock.RefreshQueue(_room);
            _slotsBlock.RefreshSlots(_room);
        }

        private void OnBattleSlotChanged(int slotIndex)
        {
            Refresh();
            // The full redraw runs first, so the animation plays on the slot's new content.
            _slotsBlock.PlaySlotChangedAnimation(slotIndex);
        }

        private void OnQueueChanged(bool added, int index)
        {
            Refresh();
            // Only an addition animates; a change with added false just redraws.
            if (added)
                _readyAndQueueBlock.PlayNewItemAnimation(index);
        }

        private void ShowMain()
        {
            _spellToUse = null;
            _buildBlock.Hide();
            _useBlock.Hide();
            _readyAndQueueBlock.Show();
            _slotsBlock.Show();
            _slotsBlock.ShowBuildButton();
        }

        private void ShowBuild()
        {
            _spellToUse = null;
            _useBlock.Hide();
            _readyAndQueueBlock.Hide();
            _slotsBlock.HideBuildButton();
            _buildBlock.Show();
        }

        // ---- taps ----

        public void ClickOnBuildSlot(Spell spell)
        {
            var tooltip = Main.Instance.GuiManager.ShowTooltip<SpellFactoryInfoTooltip>(this, Vector3.zero);
            tooltip.InitForBuild(spell, _room);
            tooltip.ShowInCenter(_tooltipPanel);
        }

        public void ClickOnQueueItem(int queueIndex, Spell spell, Transform slot)
        {
            var tooltip = Main.Instance.GuiManager.ShowTooltip<SpellFactoryContextTooltip>(this, slot.position);
            tooltip.AddInfoHandler(() => ShowInfo(spell));
            // The diamond price is read once, when the tooltip opens, for the index the item had
            // at that moment.
            tooltip.AddForceHandler(() => _room.ForceProduction(queueIndex), _room.GetDiamondsToForceProduction(queueIndex));
            tooltip.AddCancelHandler(() => _room.CancelSpellProduction(queueIndex));
            tooltip.WatchForQueue(_room, queueIndex);
        }

        public void ClickOnReadySpell(Spell spell, SpellFactoryUISlot slot)
        {
            var tooltip = Main.Instance.GuiManager.ShowTooltip<SpellFactoryContextTooltip>(this, slot.transform.position);
            tooltip.AddInfoHandler(() => ShowInfo(spell));
            tooltip.AddUseHandler(() => StartUse(spell));
        }

        public void ClickOnBattleSlot(int index)
        {
            SpellSlot content = _room.GetSlotContent(index);
            var tooltip = Main.Instance.GuiManager.ShowTooltip<SpellFactoryContextTooltip>(this, _slotsBlock.GetSlot(index).transform.position);
            // An empty slot still gets the remove action but no info action, since it has no spell
            // to show.
            if (content != null)
                tooltip.AddInfoHandler(() => ShowInfo(DataHelper.Spells.GetSpell(content.SpellId)));
            tooltip.AddRemoveHandler(() => _room.RemoveSpellFromSlot(index), Localization.Get("LID.SpellFactoryDialog.Remove"));
        }

        public void ClickOnEmptyBattleSlot(int index)
        {
            // A tap on an empty slot does something only in the use state; otherwise it is
            // ignored.
            if (_spellToUse == null)
                return;
            _room.PlaceSpellToSlot(_spellToUse.Id, index);
            // Returning to the main view also clears the chosen spell and hides the use block.
            ShowMain();
        }

        public void ClickOnLockedBattleSlot()
        {
            Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.SpellFactoryDialog.SlotLocked"));
        }

        private void StartUse(Spell spell)
        {
            // Checked before entering the use state, so the use block never opens when no slot is
            // free.
            if (!_room.HasFreeSlots())
            {
                Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.SpellFactoryDialog.NoFreeSlots"));
                return;
            }
            _spellToUse = spell;
            _readyAndQueueBlock.Hide();
            _useBlock.Show(spell, this);
        }

        private void ShowInfo(Spell spell)
        {
            var tooltip = Main.Instance.GuiManager.ShowTooltip<SpellFactoryInfoTooltip>(this, Vector3.zero);
            tooltip.InitAsInfo(spell, _room.GetSpellGrade(spell), false);
            tooltip.ShowInCenter(_tooltipPanel);
        }

        // ---- drags ----

        public SpellFactoryUISlot.IDragCallbacks AsSlotDragCallbacks()
        {
            return this;
        }

        public void OnBeginDrag(SpellFactoryUISlot slot)
        {
            // Dragging from a ready slot flags the battle slots, and dragging from a battle slot
            // flags the ready spells.
            _slotsBlock.SetSlotsTroubled(slot.Type != SpellFactoryUISlot.SlotType.Battle);
            _readyAndQueueBlock.SetReadySpellsTroubled(slot.Type == SpellFactoryUISlot.SlotType.Battle);
        }

        public void OnEndDrag(SpellFactoryUISlot slot)
        {
            _slotsBlock.SetSlotsTroubled(false);
            _readyAndQueueBlock.SetReadySpellsTroubled(false);
        }

        /// <summary>
        /// A ready spell (or the one being used) goes to a battle slot; a battle slot's spell goes
        /// to another battle slot or back to the ready ones.
        /// </summary>
        public bool CanDragToTarget(SpellFactoryUISlot dragged, SpellFactoryUISlot target)
        {
            // Any slot may drop on a battle slot other than itself: battle 2 onto battle 2 is
            // refused, while battle 2 onto battle 0 or a ready spell onto battle 0 is allowed.
            if (target.Type == SpellFactoryUISlot.SlotType.Battle)
                return dragged != target;
            // For a target that is not a battle slot, only battle to ready passes, so ready onto
            // ready is refused.
            return dragged.Type == SpellFactoryUISlot.SlotType.Battle && target.Type == SpellFactoryUISlot.SlotType.Ready;
        }

        /// <summary>
        /// A battle slot's spell dropped outside any slot leaves the slot.
        /// </summary>
        public void DropToNothing(SpellFactoryUISlot slot)
        {
            // A ready spell dropped outside any slot changes nothing.
            if (slot.Type == SpellFactoryUISlot.SlotType.Battle)
                _room.RemoveSpellFromSlot(slot.BattleSlotIndex);
        }

        public bool TryDropSomethingOnSomething(DragItemBase draggedItem, DragItemBase targetItem)
        {
            var dragged = draggedItem as SpellFactoryUISlot;
            var target = targetItem as SpellFactoryUISlot;
            // Anything that isn't a spell factory slot, or a drop the rules forbid, returns false
            // and the room is not touched.
            if (dragged == null || target == null || !CanDragToTarget(dragged, target))
                return false;

            // A ready target can only be reached from a battle slot, so BattleSlotIndex here is
            // the dragged slot's own index.
            if (target.Type == SpellFactoryUISlot.SlotType.Ready)
            {
                _room.RemoveSpellFromSlot(dragged.BattleSlotIndex);
            }
            else if (dragged.Type == SpellFactoryUISlot.SlotType.Battle)
            {
                // Battle to battle asks the room to swap the two slots' contents.
                _room.SwitchSpellSlots(dragged.BattleSlotIndex, target.BattleSlotIndex);
            }
            else
            {
                // A ready spell, or the one being used, is placed by its id, and ShowMain then
                // ends any use state.
                _room.PlaceSpellToSlot(dragged.SpellId, target.BattleSlotIndex);
                ShowMain();
            }
            return true;
        }
    }
}
