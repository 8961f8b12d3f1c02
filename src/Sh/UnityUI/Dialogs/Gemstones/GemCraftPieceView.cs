/*
 * Shows one craft piece inside a gem drag slot. GemDragItem calls Init with the data, which sets
 * the transparency, the count badge, the rarity background and the icon. After that the view
 * passes drag and click events back to that data. When a drag starts, the dragged copy made by
 * GemDragItem is initialised with the same data and its count badge is hidden, so the dragged
 * image shows only the icon.
 */
using Sh.Audio;
using Sh.Settings;
using Sh.UnityUI.Dialogs.Components;
using Sh.UnityUI.Dialogs.ShareToChat;
using Sh.UnityUI.GuiSystem;
using Sh.Utils;
using UnityEngine;
using UnityEngine.UI;
using Log = Sh.Utils.Log;

namespace Sh.UnityUI.Dialogs.Gemstones
{
    public class GemCraftPieceView : GemDragItemView
    {
        [SerializeField]
        private Text _countText;
        
        [SerializeField]
        private GameObject _countObject;

        [SerializeField]
        private Image _background;

        [SerializeField]
        private Image _icon;
        
        [SerializeField]
        private CanvasGroup _canvasGroup;

        public GemCraftPieceData GemCraftPieceData { get; private set; }

        private SlotVisualOptions _options;
        
        /// <summary>
        /// Init must run before the other members, because they read GemCraftPieceData without a
        /// null check.
        /// </summary>
        internal override void Init(GemDragItemData data)
        {
            base.Init(data);
            GemCraftPieceData = data as GemCraftPieceData;

            // If the cast fails, the error is logged and the alpha, count, background and icon
            // keep whatever they showed before.
            if (GemCraftPieceData == null)
            {
                Log.Logger.Error("GemDragItemData is not CraftPieceData");
                return;
            }
            _canvasGroup.alpha = GemCraftPieceData.ShouldRenderTransparent() ? InactiveStateAlpha : ActiveStateAlpha;
            
            UpdateCount();
            
            // _options is stored so that SetReceivedBackground can build its framed variant from
            // the same starting options.
            _options = SlotVisualOptions.GemstoneFactory;
            SlotBackgroundDecorator.Decorate(_background, _options, GemCraftPieceData.CraftPiece.Rarity);
            _icon.sprite = Main.Instance.ResourcesManager.Icons.Get(GemCraftPieceData.CraftPiece.Icon);
        }

        internal override GemDragItem.GemDragItemType Type()
        {
            return GemDragItem.GemDragItemType.CraftPiece;
        }

        internal override void OnBeginDrag(GemDragItem dragItem)
        {
            base.OnBeginDrag(dragItem);
            // dragItem is the dragged copy; initialising it with the same data makes it select and
            // show its own craft piece view.
            dragItem.Init(GemCraftPieceData);
            dragItem.GemCraftPieceView.HideCounter();
        }
        
        internal void HideCounter()
        {
            _countObject.SetActive(false);
        }
        
        internal override bool IsDraggable()
        {
            return GemCraftPieceData.IsDraggable();
        }

        public void UpdateCount()
        {
            int count = GemCraftPieceData.Count();
            _countText.text = StringUtils.FormatInt(count);
            // The badge appears only for stacks above one: a count of 1 hides it, while a count of
            // 3 shows the formatted 3.
            _countObject.SetActive(count > 1);
        }

        public void SetReceivedBackground(bool addEmbossBorder)
        {
            // _options is written back, so the Framed resource persists across calls, and the
            // emboss flag always follows the latest argument.
            _options = _options.SetBackResource(SlotBackResource.Framed).SetFlag(SlotFlags.WITH_EMBOSS, addEmbossBorder);
            SlotBackgroundDecorator.Decorate(_background, _options, GemCraftPieceData.CraftPiece.Rarity);
        }
    }
}
