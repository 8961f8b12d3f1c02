/*
 * Unit management carousel that wires each restored item to itself and to the current refresh
 * callback. An item gets a separator only when it sits past the first position in the data list.
 * An item that is not in the list (index -1) gets none.
 */
using System;

namespace Sh.UnityUI.Dialogs.Crusade.CreateSquad
{
	public class CrusadeUnitsManagementCarousel : BaseCarousel<CrusadeUnitManagementItemData, CrusadeUnitManagmentCarouselItem>
	{
		private Action _onRefresh;

		public bool IsShowSeparatorNeeded(CrusadeUnitManagementItemData item)
		{
			int index = GetDataList().IndexOf(item);
			
			return index > 0;
		}

		protected override void PrepareRestoredElement(CarouselItem<CrusadeUnitManagementItemData> element)
		{
			var crusadeUnitManagementItem = element as CrusadeUnitManagmentCarouselItem;
			crusadeUnitManagementItem.SetOwner(this);
			crusadeUnitManagementItem.SetRefreshAction(_onRefresh);
		}

		public void SetRefreshAction(Action onRefresh)
		{
			_onRefresh = onRefresh;
		}
	}
}
