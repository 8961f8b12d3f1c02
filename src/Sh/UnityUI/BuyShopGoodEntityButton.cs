using Sh.Settings;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
	/// <summary>
	/// The buy button of a good's purchase dialog: shows the price, in resources or the store's
	/// real-money price.
	/// </summary>
	public class BuyShopGoodEntityButton : MonoBehaviour
	{
		[SerializeField] private Button _button;
		[SerializeField] private PriceView _priceView;
		[SerializeField] private Text _realPriceText;

		public Button.ButtonClickedEvent onClick
		{
			get { return _button.onClick; }
		}

		/// <summary>
		/// Makes handler the button's only click action.
		/// </summary>
		public void SetHandler(System.Action handler)
		{
			_button.onClick.RemoveAllListeners();
			_button.onClick.AddListener(() => handler());
		}

		public bool IsInteractable()
		{
			return _button.interactable;
		}

		public void SetPrice(RealPurchase realPurchase)
		{
			_priceView.gameObject.SetActive(false);
			_realPriceText.gameObject.SetActive(true);
			_realPriceText.text = ShopManager.DiamondPrices.GetPrice(realPurchase);
		}

		/// <summary>
		/// Shows the first resource of the price; an empty price shows as free.
		/// </summary>
		public void SetPrice(ResourcesCollection price)
		{
			foreach (var pair in price)
			{
				SetPrice(pair.Key, pair.Value);
				return;
			}

			SetPrice(ResourceType.DIAMOND, 0);
		}

		public void SetPrice(ResourceType type, int value)
		{
			_realPriceText.gameObject.SetActive(false);
			_priceView.gameObject.SetActive(true);
			_priceView.Init(type, value, true);
		}
	}
}
