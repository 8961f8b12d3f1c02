/*
 * Carousel for the squad row. It gives each restored item a reference back to this carousel and
 * the refresh callback held at that moment, so SetRefreshAction has to run before items are
 * restored.
 */
using System;
using Sh.Units;
using UnityEngine;

namespace Sh.UnityUI.Dialogs.Crusade.CreateSquad
{
	public class CrusadeSquadCarousel : BaseCarousel<CrusadeSquadUnitCarouselItemData, CrusadeSquadCarouselItem>
	{
		private Action _onRefresh;

		protected override void PrepareRestoredElement(CarouselItem<CrusadeSquadUnitCarouselItemData> element)
		{
			var crusadeSquadCarouselItem = element as CrusadeSquadCarouselItem;
			crusadeSquadCarouselItem.SetOwner(this);
			crusadeSquadCarouselItem.SetRefreshAction(_onRefresh);
		}

		public void SetRefreshAction(Action onRefresh)
		{
			_onRefresh = onRefresh;
		}
	}
}
