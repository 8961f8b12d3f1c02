namespace Sh
{
	/// <summary>
	/// What a shop good is, as its shop slot shows it.
	/// </summary>
	public enum ShopGoodContentType
	{
		Unknown,
		Room,
		Chest,
		Diamond,
		Misc,
		PeriodicChest,
		Premium,
		RandomReward,
		RelativeChest,
		RewardList,
		SoulModifier,
		AdsChest,
		GemstoneChests,
	}
}
