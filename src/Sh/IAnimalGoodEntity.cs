using Sh.Restrictions;

namespace Sh
{
	/// <summary>
	/// A good that sells an animal, as its purchase dialog shows it.
	/// </summary>
	public interface IAnimalGoodEntity
	{
		Settings.Animal GetAnimal();
		bool CanBuy();
		RealPurchase GetRealPurchase();
		string PurchaseButtonLid();
		RestrictionsResult<string> CheckRestrictions();
		string GetLocalizedDiscount();
		bool LockedForSale();
	}
}
