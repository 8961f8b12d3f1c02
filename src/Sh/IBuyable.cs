namespace Sh
{
	/// <summary>
	/// Something bought for real money through the store; completed once the purchase is confirmed.
	/// </summary>
	public interface IBuyable
	{
		void CompletePurchase();
	}
}
