using System.Collections.Generic;

namespace Sh.UnityUI.Dialogs.Gemstones.Carousel
{
    /// <summary>
    /// One row of the gem carousel: up to five items, or a split line between groups when it
    /// holds none.
    /// </summary>
    public class GemCarouselRowData
    {
        public GemCarouselRowData(List<GemDragItemData> items)
        {
            Items = items;
        }

        public List<GemDragItemData> Items { get; private set; }

        public bool IsSplitLine
        {
            get { return Items == null; }
        }

        public static GemCarouselRowData GetRowSplitLine()
        {
            return new GemCarouselRowData(null);
        }
    }
}
