/*
 * Draws a gem scroll in the drag-and-drop gemstone UI. Init fills the count, icon and a
 * rarity-decorated background from GemScrollData, and Type reports GemScroll, which GemScrollSlot
 * checks before accepting a drop. When a drag starts, the drag item is initialized with the same
 * data and its counter is hidden. After Init, SetReceivedBackground redecorates the background in
 * a framed, embossed style.
 */
using Sh.UnityUI.Dialogs.Components;
using Sh.UnityUI.Dialogs.ShareToChat;
using Sh.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Gemstones
{
    public class GemScrollView : GemDragItemView
    {
        [SerializeField]
        private Text _countText;

        [SerializeField]
        private GameObject _countObject;

        [SerializeField]
        private Image _background;

        [SerializeField]
        private Image _gemScrollIcon;

        private SlotVisualOptions _options;
        public GemScrollData ScrollData { get; private set; }

        internal override void Init(GemDragItemData data)
        {
            base.Init(data);
            // The data must be GemScrollData; any other type leaves ScrollData null, and the next
            // line then throws.
            ScrollData = data as GemScrollData;
            _countText.text = StringUtils.FormatInt(ScrollData.GemScroll.Count);
            // The count badge appears only for stacks larger than one; a count of 1 shows just the
            // icon.
            _countObject.SetActive(ScrollData.GemScroll.Count > 1);
            _gemScrollIcon.sprite = ScrollData.GemScroll.GetIcon();
            _gemScrollIcon.preserveAspect = true;
            // Init resets the options to the factory options, replacing any style set by an
            // earlier SetReceivedBackground.
            _options = SlotVisualOptions.GemstoneFactory;
            SlotBackgroundDecorator.Decorate(_background, _options, ScrollData.GemScroll.GetRarity());
        }

        internal override GemDragItem.GemDragItemType Type()
        {
            return GemDragItem.GemDragItemType.GemScroll;
        }

        internal override bool IsDraggable()
        {
            return true;
        }

        internal override void OnBeginDrag(GemDragItem dragItem)
        {
            base.OnBeginDrag(dragItem);
            dragItem.Init(ScrollData);
            // The dragged copy shows no count, while this view keeps its own counter.
            dragItem.GemScrollView.HideCounter();
        }

        internal void HideCounter()
        {
            _countObject.SetActive(false);
        }

        public void SetReceivedBackground(bool addEmbossBorder)
        {
            // These options build on the ones set in Init, so Init must run first; ScrollData from
            // Init is also needed for the rarity.
            _options = _options
                .SetBackResource(SlotBackResource.Framed)
                .SetFlag(SlotFlags.WITH_EMBOSS, true);

            SlotBackgroundDecorator.Decorate(_background, _options, ScrollData.GemScroll.GetRarity());
        }
    }
}
