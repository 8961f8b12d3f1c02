/*
 * Carousel of units for the management page. Init stores the page control, reloads the data and
 * can scroll back to the unit that was first visible. Each restored item receives that page
 * control as its owner.
 */
namespace Sh.UnityUI
{
	using System.Linq;
	using System.Collections.Generic;
	using GuiSystem;
	using Units;
	using Settings;
	using Units.Photo;
	


	public class UnitManagementCarousel : BaseCarousel<Unit, UnitManagementCarouselItem>
	{
		private PageControlUnits _owner;

		public void Init(IList<Unit> data, PageControlUnits pageControlUnits, bool preservePosition)
		{
			_owner = pageControlUnits;

			// The first visible item is read before Init replaces the data, so its unit can be
			// scrolled back to afterwards.
			var firstItem = GetVisibleItems().FirstOrDefault();

			Init(data);

			if (preservePosition && firstItem != null)
			{
				ScrollTo(firstItem.Data, false);
			}
		}

		protected override void PrepareRestoredElement(CarouselItem<Unit> element)
		{
			var carouselItem = (UnitManagementCarouselItem) element;
			carouselItem.SetOwners(_owner, this);
		}

		public bool IsShowSeparatorNeeded(Unit unit)
		{
			// Every unit except the first gets a separator. A unit that is not in the list has
			// index -1 and gets none.
			var index = GetDataList().IndexOf(unit);
			return index > 0;
		}
	}
}
