namespace Sh.UnityUI
{
	/// <summary>
	/// The buy button of a reward list good sold for the game's resources (random equipment): the
	/// purchase runs through the good's strategy like any other.
	/// </summary>
	public class BuyRandomEquipmentComponentWrapper : BuyShopGoodEntityComponent
	{
	}
}
