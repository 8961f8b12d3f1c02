namespace Sh
{
	/// <summary>
	/// A shop good paid with real money; once the store's payment is confirmed the shop completes it.
	/// </summary>
	public class BuyableShopGoodWrapper : IBuyable
	{
		private readonly IShopGoodEntity _shopGood;
		private readonly RealPurchase _realPurchase;

		public BuyableShopGoodWrapper(IShopGoodEntity shopGood, RealPurchase realPurchase)
		{
			_shopGood = shopGood;
			_realPurchase = realPurchase;
		}

		public void CompletePurchase()
		{
			_shopGood.GetShop().PurchaseCompleted(_shopGood);
		}

		public override string ToString()
		{
			return string.Format("BuyableShopGoodWrapper({0}, {1})", _shopGood, _realPurchase.GetSku());
		}
	}

	/// <summary>
	/// A festival good sold like an offer: on confirmed payment its own callback shows the rewards.
	/// </summary>
	public class BuyableClanGiftWrapper : IBuyable
	{
		private readonly IShopGoodEntity _shopGood;
		private readonly RealPurchase _realPurchase;
		private readonly System.Action<IShopGoodEntity> _onCompleted;

		public BuyableClanGiftWrapper(IShopGoodEntity shopGood, RealPurchase realPurchase, System.Action<IShopGoodEntity> onCompleted)
		{
			_shopGood = shopGood;
			_realPurchase = realPurchase;
			_onCompleted = onCompleted;
		}

		public void CompletePurchase()
		{
			_onCompleted(_shopGood);
		}

		public override string ToString()
		{
			return string.Format("BuyableClanGiftWrapper({0}, {1})", _shopGood, _realPurchase.GetSku());
		}
	}

	/// <summary>
	/// An offer paid with real money: the offer's rewards come with the server's purchase
	/// notification, so nothing more is done here.
	/// </summary>
	public class BuyableOfferWrapper : IBuyable
	{
		private readonly RealPurchase _price;

		public BuyableOfferWrapper(RealPurchase price)
		{
			_price = price;
		}

		public void CompletePurchase()
		{
		}

		public override string ToString()
		{
			return string.Format("BuyableOfferWrapper({0})", _price.GetSku());
		}
	}

	public class BuyablePresentWrapper : IBuyable
	{
		private readonly RealPurchase _price;
		private readonly System.Action _onCompleted;

		public BuyablePresentWrapper(RealPurchase price, System.Action onCompleted)
		{
			_price = price;
			_onCompleted = onCompleted;
		}

		public void CompletePurchase()
		{
			_onCompleted();
		}

		public override string ToString()
		{
			return string.Format("BuyablePresentWrapper({0})", _price.GetSku());
		}
	}
}
