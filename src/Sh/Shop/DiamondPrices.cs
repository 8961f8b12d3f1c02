using System.Collections.Generic;

namespace Sh.Shop
{
	/// <summary>
	/// The store's product list, by sku, as the billing SDK reported it: real-money goods show these
	/// localized prices.
	/// </summary>
	public class DiamondPrices
	{
		private readonly Dictionary<string, ProductsDidFinishedInfo> _products = new Dictionary<string, ProductsDidFinishedInfo>();

		public bool Empty
		{
			get { return _products.Count == 0; }
		}

		public void SetPrices(IEnumerable<ProductsDidFinishedInfo> products)
		{
			_products.Clear();
			foreach (var product in products)
			{
				_products[product.GetSku()] = product;
			}
		}

		public ProductsDidFinishedInfo GetProductInfo(RealPurchase realPurchase)
		{
			ProductsDidFinishedInfo product;
			return realPurchase != null && realPurchase.GetSku() != null && _products.TryGetValue(realPurchase.GetSku(), out product)
				? product
				: null;
		}

		/// <summary>
		/// Null when the store did not list the good's sku.
		/// </summary>
		public string GetSku(RealPurchase realPurchase)
		{
			var product = GetProductInfo(realPurchase);
			return product == null ? null : product.GetSku();
		}

		/// <summary>
		/// The store's localized price; before the store answered, the settings' price in dollars.
		/// </summary>
		public string GetPrice(RealPurchase realPurchase)
		{
			var product = GetProductInfo(realPurchase);
			if (product != null)
			{
				return product.GetLocalizedPrice();
			}

			return realPurchase == null ? string.Empty : string.Format("${0:0.00}", realPurchase.PriceUsd);
		}
	}
}
