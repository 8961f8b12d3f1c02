namespace Sh
{
	/// <summary>
	/// How a good is paid for: resources, diamonds, real money, portal or festival currency.
	/// </summary>
	public interface IPurchaseStrategy
	{
		bool TryPerformPurchase(IShopGoodEntity shopGood, IPurchaseAction purchase);
	}
}
