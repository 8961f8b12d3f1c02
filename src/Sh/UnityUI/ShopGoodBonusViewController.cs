using System.Collections.Generic;
using Sh.Settings;
using UnityEngine;

namespace Sh.UnityUI
{
	/// <summary>
	/// The bonus strip of a shop slot (timer, price bonus or a note), shown in the slot's bonus
	/// view.
	/// </summary>
	public class ShopGoodBonusViewController
	{
		private readonly RectTransform _slot;
		private readonly GameObject _bestChoiceMover;
		private readonly List<ShopGoodCommon.BonusView> _views;
		private ShopCarouselData _data;

		public ShopGoodBonusViewController(RectTransform slot, GameObject bestChoiceMover, List<ShopGoodCommon.BonusView> views)
		{
			_slot = slot;
			_bestChoiceMover = bestChoiceMover;
			_views = views;
		}

		public void SetData(ShopCarouselData data)
		{
			_data = data;
		}

		private ShopGoodBonusView GetView()
		{
			return _views.Count == 0 ? null : _views[0].view;
		}

		public void ShowDefaultView(string text, Color color)
		{
			var view = GetView();
			if (view != null)
			{
				view.ShowDefaultView(text, color);
			}
		}

		public void ShowTimerView(string timeTitle, int seconds, Color color)
		{
			var view = GetView();
			if (view != null)
			{
				view.ShowTimerView(timeTitle, seconds, color);
			}
		}

		public void ShowPriceView(string title, ResourceType resourceType, int value, string bonusText)
		{
			var view = GetView();
			if (view != null)
			{
				view.ShowPriceView(title, resourceType, value, bonusText);
			}
		}

		public void Hide()
		{
			foreach (var bonusView in _views)
			{
				bonusView.view.Hide();
			}
		}
	}

	/// <summary>
	/// A shop slot's good and whether the slot is turned to show its description.
	/// </summary>
	public class ShopCarouselData
	{
		public ShopCarouselData(IShopGoodEntity shopGood)
		{
			ShopGood = shopGood;
		}

		public IShopGoodEntity ShopGood { get; private set; }

		public bool IsTurned { get; set; }
	}
}
