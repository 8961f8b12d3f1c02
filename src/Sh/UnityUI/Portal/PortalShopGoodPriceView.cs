using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Portal
{
	/// <summary>
	/// The price of a portal shop good: in resources, or the store's price with an optional old,
	/// crossed-out one.
	/// </summary>
	public class PortalShopGoodPriceView : MonoBehaviour
	{
		[SerializeField] private PriceView _priceView;
		[SerializeField] private Text _realPriceText;
		[SerializeField] private Text _oldRealPriceText;

		public void SetPrice(ResourcesCollection price)
		{
			_realPriceText.gameObject.SetActive(false);
			_oldRealPriceText.gameObject.SetActive(false);
			_priceView.gameObject.SetActive(true);
			foreach (var pair in price)
			{
				_priceView.Init(pair.Key, pair.Value, true);
				break;
			}
		}

		public void SetPrice(RealPurchase realPurchase, RealPurchase oldPrice)
		{
			_priceView.gameObject.SetActive(false);
			_realPriceText.gameObject.SetActive(true);
			_realPriceText.text = ShopManager.DiamondPrices.GetPrice(realPurchase);
			_oldRealPriceText.gameObject.SetActive(oldPrice != null);
			if (oldPrice != null)
			{
				_oldRealPriceText.text = ShopManager.DiamondPrices.GetPrice(oldPrice);
			}
		}
	}
}
