/*
 * Item data for a craft piece in the diffusion panel: the piece, a count the panel adjusts by
 * delta, and which of the two panels it sits in. Whether the room has active diffuse elements
 * decides dragging, removal, clicks and transparent drawing; with a null room the piece is never
 * busy. A click opens a GemstoneRoomTooltip with a single Remove or Use button, chosen by State.
 */
using Sh.Rooms.Gemstomes;
using Sh.Settings;
using Sh.UnityUI.Dialogs.Gemstones.Tooltip;
using Sh.UnityUI.GuiSystem;

namespace Sh.UnityUI.Dialogs.Gemstones
{
    /// <summary>
    /// Craft piece data for the diffuse panel: a piece in the store panel can be used, one in the
    /// active panel removed, and nothing moves while the room is diffusing.
    /// </summary>
    public class GemCraftPieceData : GemDragItemDataWithEvents<GemCraftPieceData>
    {
        public enum StateType
        {
            InStorePanel,
            InActivePanel
        }

        private readonly GemstonesRoom _room;
        /// <summary>
        /// Changed only through ChangeCount. For example, a count of 4 after ChangeCount(-1)
        /// becomes 3.
        /// </summary>
        private int _count;

        public GemCraftPieceData(CraftPiece craftPiece, int count, StateType state, GemstonesRoom room)
        {
            CraftPiece = craftPiece;
            _count = count;
            State = state;
            _room = room;
        }

        public CraftPiece CraftPiece { get; private set; }

        public StateType State { get; private set; }

        internal override int Count()
        {
            return _count;
        }

        public void ChangeCount(int delta)
        {
            _count += delta;
        }

        private bool IsRoomBusy()
        {
            // A null room counts as not busy, so such a piece can always be dragged and clicked.
            return _room != null && _room.HasActiveDiffuseElements();
        }

        public bool ShouldRenderTransparent()
        {
            return IsRoomBusy();
        }

        public bool IsDraggable()
        {
            return !IsRoomBusy();
        }

        public bool CanRemove()
        {
            return State == StateType.InActivePanel && !IsRoomBusy();
        }

        internal override void OnClick(GemDragItemView dragItem)
        {
            // While the room is busy, a click opens no tooltip at all.
            if (IsRoomBusy())
                return;
            // The tooltip is shown for the view's enclosing GuiBase, at the view's position.
            var tooltip = Main.Instance.GuiManager.ShowTooltip<GemstoneRoomTooltip>(dragItem.GetComponentInParent<GuiBase>(), dragItem.transform.position);
            if (State == StateType.InActivePanel)
            {
                tooltip.AddButton(GemstoneRoomTooltip.ButtonType.Remove, OnRemoveClick);
            }
            else
            {
                tooltip.AddButton(GemstoneRoomTooltip.ButtonType.Use, OnUseClick);
            }
        }
    }
}
