/*
 * Holds a stack of gem dust for a drag slot and builds its click tooltip and info dialog. The
 * available actions depend on State and on an optional state checker. The tooltip always offers
 * Info, adds Remove when the state is Selected and Use when it is Active, and both extra buttons
 * also need the checker to allow use. Choosing Use or Remove raises the OnSelect or OnRemove event
 * inherited from the generic base.
 */
using Sh.Settings;
using Sh.Storage;
using Sh.UnityUI.Dialogs.Gemstones.ItemInfo;
using Sh.UnityUI.Dialogs.Gemstones.Tooltip;
using Sh.UnityUI.Dialogs.ShareToChat;
using Sh.UnityUI.GuiSystem;
using UnityEngine;

namespace Sh.UnityUI.Dialogs.Gemstones
{
    public class GemDustData : GemDragItemDataWithEvents<GemDustData>
    {
        public interface IStateChecker
        {
            bool ShouldRenderTransparent();

            bool CanUseAndDrag();
        }

        public enum StateType
        {
            Default,
            Active,
            Selected
        }

        /// <summary>
        /// Optional; when it is null, the dust renders opaque and is always usable and draggable.
        /// </summary>
        private IStateChecker _stateChecker;
        
        public StateType State { get; set; }

        public GemDustData(StoredGemDust gemDust)
        {
            GemDust = gemDust;
        }
        
        public GemDustData(ResourceType type, int count)
        {
            GemDust = new StoredGemDust(type, count);
        }

        public StoredGemDust GemDust { get; private set; }
        
        private void OnInfoClick()
        {
            GemItemInfoDialog dialog = Main.Instance.GuiManager.ShowDialog<GemItemInfoDialog>();
            // The dialog receives a fresh wrapper around the same stored dust, with default state
            // and no checker. Its Use button stays bound to this instance, so OnSelect fires here.
            dialog.Init(new GemDustData(GemDust), ShareToChatDialogButtons.All);
            if (State == StateType.Active && CanUseAndDragByStateChecker())
            {
                dialog.AddUseButton(OnUseClick);
            }
        }

        internal override int Count()
        {
            return GemDust.Count;
        }

        internal override void OnClick(GemDragItemView dragItem)
        {
            var tooltip = Main.Instance.GuiManager.ShowTooltip<GemstoneRoomTooltip>(dragItem.GetComponentInParent<GuiBase>(), dragItem.transform.position);
            tooltip.AddButton(GemstoneRoomTooltip.ButtonType.Info, OnInfoClick);
            // Example: with State set to Selected and a checker that refuses use, neither branch
            // matches and only the Info button remains.
            if (State == StateType.Selected && CanUseAndDragByStateChecker())
            {
                tooltip.AddButton(GemstoneRoomTooltip.ButtonType.Remove, OnRemoveClick);
            }
            else if (State == StateType.Active && CanUseAndDragByStateChecker())
            {
                tooltip.AddButton(GemstoneRoomTooltip.ButtonType.Use, OnUseClick);
            }
        }

        public bool ShouldRenderTransparent()
        {
            // Without a checker this returns false, so the view shows ActiveStateAlpha.
            return _stateChecker != null && _stateChecker.ShouldRenderTransparent();
        }

        public bool IsDraggable()
        {
            return CanUseAndDragByStateChecker();
        }

        private bool CanUseAndDragByStateChecker()
        {
            return _stateChecker == null || _stateChecker.CanUseAndDrag();
        }

        public void SetStateChecker(IStateChecker value)
        {
            _stateChecker = value;
        }
    }
}
