/*
 * A shop good that sells one animal, looked up by the animal id in its AnimalGood extension. It
 * always counts as one misc item holding no resources. It may carry a real-money price, and it
 * reports its unmet visibility restrictions as descriptions rather than as a yes or no.
 */
using Sh.Restrictions;
using Sh.Restrictions.Context;
using Sh.Settings;

namespace Sh
{
	public class AnimalGoodEntity : BaseShopGoodEntity<AnimalGood, AnimalGoodEntity>, IAnimalGoodEntity
	{
		protected override AnimalGood GetExtension(ShopGood shopGood)
		{
			return shopGood.GetExtension(AnimalGood.Ext);
		}

		protected override IPurchaseAction CreatePurchaseAction()
		{
			return new PurchaseAction(this);
		}

		public override ShopGoodContentType GetShopGoodType()
		{
			return ShopGoodContentType.Misc;
		}

		public override int GetCount()
		{
			return 1;
		}

		public override bool ContainsResources(ResourceType resourceType)
		{
			return false;
		}

		public Animal GetAnimal()
		{
			return DataHelper.Animals.GetById(ShopGoodExtension.AnimalId);
		}

		public override RealPurchase GetRealPurchase()
		{
			// A RealPurchase is built only when the extension has one; otherwise the result is
			// null, as in the base entity.
			return ShopGoodExtension.HasRealPurchase ? new RealPurchase(ShopGoodExtension.RealPurchase) : null;
		}

		public string PurchaseButtonLid()
		{
			// The buy button always shows this fixed localization key, whatever the good's price.
			return "LID.Shop.Buy";
		}

		/// <summary>
		/// Null (all met) when the good has no visibility restrictions.
		/// </summary>
		public RestrictionsResult<string> CheckRestrictions()
		{
			// Restrictions are checked in the simple context; the result carries the descriptions
			// of those not yet completed.
			return VisibilityRestrictions == null ? null : VisibilityRestrictions.CheckOrGetNotCompletedDescriptions(RestrictionContext.Simple);
		}

		private class PurchaseAction : Sh.PurchaseAction
		{
			private readonly AnimalGoodEntity _shopGood;

			public PurchaseAction(AnimalGoodEntity shopGood)
			{
				_shopGood = shopGood;
			}

			public override void SendPurchaseToServer()
			{
			}

			public override void ApplyChangesAfterPurchase()
			{
			}
		}
	}
}
