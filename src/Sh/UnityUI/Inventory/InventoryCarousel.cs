/*
 * Carousel of inventory cells. It can be refilled from scratch or while keeping its scroll place,
 * and it can point every entry at a new unit without rebuilding.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.Storage;
using Sh.Units;
using Sh.Utils.Log;

namespace Sh.UnityUI.Inventory
{
    public class InventoryCarousel : BaseCarousel<InventoryCarouselData, InventoryCarouselItem>
    {
        public void Init(IList<InventoryCarouselData> data, bool preservePosition)
        {
            // A full init runs on first use or when the position need not be kept; otherwise the
            // new data is swapped in with RememberRectIndex.
            if (!IsInitializeComplete() || !preservePosition)
                base.Init(data);
            else
                RefreshWithNewData(data, CarouselRefreshStrategy.RememberRectIndex);
        }

        public void ScrollToTop()
        {
            ScrollTo(GetDataList().FirstOrDefault(), false);
        }
        
        public void UpdateUnit(Unit unit)
        {
            foreach (var data in GetDataList())
            {
                data.CurrentUnit = unit;
            }
            
            // Only visible items refresh now; the others pick up CurrentUnit the next time they
            // are initialized from their data.
            foreach (var item in GetVisibleItems())
            {
                if (item != null)
                    item.RefreshUnit();
            }
        }
    }
}
