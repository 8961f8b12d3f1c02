/*
 * Holds a stack of gem scrolls for a drag slot and builds its click tooltip and info dialog from
 * State alone. Info is always offered, Remove is added when the state is Selected and Use when it
 * is Active, with no further check. Use and Remove raise the inherited OnSelect and OnRemove
 * events.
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
    public class GemScrollData : GemDragItemDataWithEvents<GemScrollData>
    {
        public enum StateType
        {
            Default,
            Active,
            Selected
        }
        
        public StateType State { get; set; }

        public GemScrollData(StoredGemScroll gemDust)
        {
            GemScroll = gemDust;
        }
        
        public GemScrollData(ResourceType type, int count)
        {
            GemScroll = new StoredGemScroll(type, count);
        }

        public StoredGemScroll GemScroll { get; private set; }
        
        private void OnInfoClick()
        {
            GemItemInfoDialog dialog = Main.Instance.GuiManager.ShowDialog<GemItemInfoDialog>();
            // The dialog gets a new wrapper around the same stored scroll, in default state, while
            // its Use button stays bound to this instance.
            dialog.Init( new GemScrollData(GemScroll), ShareToChatDialogButtons.All);
            if (State == StateType.Active)
            {
                dialog.AddUseButton(OnUseClick);
            }
        }

        internal override int Count()
        {
            return GemScroll.Count;
        }

        internal override void OnClick(GemDragItemView dragItem)
        {
            var tooltip = Main.Instance.GuiManager.ShowTooltip<GemstoneRoomTooltip>(dragItem.GetComponentInParent<GuiBase>(),dragItem.transform.position);
            tooltip.AddButton(GemstoneRoomTooltip.ButtonType.Info, OnInfoClick);
            // In the Default state neither branch matches, so the tooltip shows only Info.
            if (State == StateType.Selected)
            {
                tooltip.AddButton(GemstoneRoomTooltip.ButtonType.Remove, OnRemoveClick);
            }
            else if(State == StateType.Active)
            {
                tooltip.AddButton(GemstoneRoomTooltip.ButtonType.Use, OnUseClick);
            }
        }
    }
}
