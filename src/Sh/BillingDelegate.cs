/*
 * Handles native billing callbacks. A successful purchase triggers a fast ping and a billing
 * metric. A failure triggers a standard ping, reports the failed diamond purchase to the shop and
 * sends a different metric. A loaded product list arrives as JSON; each entry is wrapped in
 * ProductsDidFinishedInfo and the whole list is passed to ShopManager.SetDiamondPrices.
 */
using System;
using System.Linq;
using SimpleJSON;
using UnityEngine;
using Sh;
using Sh.ServerInteraction;
using Sh.Utils.Log;
using Logger = Sh.Utils.Log.Logger;

namespace Sh
{
	public class BillingDelegate : MonoBehaviour
	{
		public void PurchaseComplete(string sku)
		{
			ServerConnector.Instance.FastPing();
			Statistics.SendMetric(Statistics.Metric.Billing, 20);
		}

		public void PurchaseFail(string sku)
		{
			ServerConnector.Instance.StandardPing();
			
			ShopManager.DiamondPurchaseCompleted(false);
			Statistics.SendMetric(Statistics.Metric.Billing, 30);
		}

		public void LoadProductsDidFinished(string serializedMessage)
		{
			Logger.Log("BillingDelegate.LoadProductsDidFinished " + serializedMessage);
			JSONNode rootNode;
			try
			{
				rootNode = JSONNode.Parse(serializedMessage);
			}
			catch(Exception)
			{
				Logger.Error("wrong BillingDelegate.LoadProductsDidFinished format: " + serializedMessage);
				return;
			}

			JSONNode productsNode;
			// A null root, missing "products" node or non-array node is logged as a format error,
			// and prices are left unchanged.
			if (rootNode == null || (productsNode = rootNode["products"]) == null || productsNode.AsArray == null)
			{
				Logger.Error("wrong BillingDelegate.LoadProductsDidFinished format: " + serializedMessage);
				return;
			}

			try
			{
				// An exception on any single product aborts the whole list, so SetDiamondPrices
				// isn't called.
				var products = productsNode.AsArray.Children.Select( c => new ProductsDidFinishedInfo( c ) ).ToList();
				ShopManager.SetDiamondPrices(products);
			}
			catch (Exception e)
			{
				Logger.Error( "Exception while process deserialize LoadProductsDidFinished " + e );
			}
		}
	}

	public class ProductsDidFinishedInfo
	{
		private readonly string _sku;
		private readonly string _localizedPrice;
		/// <summary>
		/// Nullable so that an absent "amount" can be told apart from zero.
		/// </summary>
		private readonly long? _priceAmountMicros;
		private readonly string _priceCurrencyCode;

		public ProductsDidFinishedInfo(JSONNode data)
		{
			_sku = data["sku"].AsString;
			_localizedPrice = data["price"].AsString;
			JSONNode amount = data["amount"];
			if (amount != null)
			{
				_priceAmountMicros = amount.AsLong;
			}

			JSONNode currency = data["currency"];
			if (currency != null)
			{
				_priceCurrencyCode = currency.AsString;
			}
		}

		public string GetSku() { return _sku; }
		public string GetLocalizedPrice() { return _localizedPrice; }

		// optional values
		public bool HasPriceAmountMicros() { return _priceAmountMicros != null; }
		/// <summary>
		/// Returns 0 when the amount is absent; check HasPriceAmountMicros to tell this apart from
		/// a real zero.
		/// </summary>
		public long GetPriceAmountMicros() { return _priceAmountMicros ?? 0; }		

		public bool HasCurrencyCode() { return _priceCurrencyCode != null; }
		public string GetCurrencyCode() { return _priceCurrencyCode ?? string.Empty; }
	}
}
