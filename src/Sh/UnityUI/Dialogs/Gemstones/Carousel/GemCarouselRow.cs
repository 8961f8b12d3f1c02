/*
 * Row view of the gem carousel that drives a fixed array of GemDragItem slots from a
 * GemCarouselRowData. Init shows and fills the first Items.Count slots and hides and clears the
 * rest. Clear drops the data and clears every slot.
 */
using UnityEngine;

namespace Sh.UnityUI.Dialogs.Gemstones.Carousel
{
    /// <summary>
    /// Carousel row view: fills its slots with the row's items and clears the rest, or shows the
    /// split line.
    /// </summary>
    public class GemCarouselRow : CarouselItem<GemCarouselRowData>
    {
        [SerializeField]
        private GemDragItem[] _slots;

        [SerializeField]
        private GameObject _splitLine;

        public override GemCarouselRowData Data { get; protected set; }

        public override void Init(GemCarouselRowData data)
        {
            Data = data;
            _splitLine.SetActive(data.IsSplitLine);
            for (int i = 0; i < _slots.Length; i++)
            {
                // IsSplitLine is checked first because Items is null for a split line. With five
                // slots and three items, slots 0 to 2 are filled and slots 3 and 4 are hidden.
                bool hasItem = !data.IsSplitLine && i < data.Items.Count;
                _slots[i].gameObject.SetActive(hasItem);
                if (hasItem)
                {
                    _slots[i].Init(data.Items[i]);
                }
                else
                {
                    _slots[i].Clear();
                }
            }
        }

        public override void Clear()
        {
            // Clear leaves slot visibility and the split line as they are; the next Init sets
            // both.
            Data = null;
            for (int i = 0; i < _slots.Length; i++)
            {
                _slots[i].Clear();
            }
        }
    }
}
