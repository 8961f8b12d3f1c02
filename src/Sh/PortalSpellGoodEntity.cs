/*
 * Wraps a shop good that sells a count of one portal spell and is filed under the Misc content
 * type. The extension supplies the spell id and the count. The stored count and the ability grade
 * both come from the spell provider for that same id, which is queried afresh on every call.
 */
using Sh.Settings;

namespace Sh
{
	public class PortalSpellGoodEntity : BaseShopGoodEntity<PortalSpellGood, PortalSpellGoodEntity>
	{
		protected override PortalSpellGood GetExtension(ShopGood shopGood)
		{
			return shopGood.GetExtension(PortalSpellGood.Ext);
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
			// The count comes from the extension, unlike the single-item goods that return 1.
			return ShopGoodExtension.Count;
		}

		public override bool ContainsResources(ResourceType resourceType)
		{
			// Returns false for every resource type.
			return false;
		}

		public PortalSpell GetSpell()
		{
			// The spell's settings are looked up by the extension's spell id.
			return DataHelper.Portal.GetSpell(ShopGoodExtension.SpellId);
		}

		/// <summary>
		/// How many of the spell the portal already holds.
		/// </summary>
		public int GetStoredSpellCount()
		{
			return DataHelper.Spells.GetSpellProvider(ShopGoodExtension.SpellId).GetTotalSpellsCount();
		}

		public int GetSpellAbilityGrade()
		{
			// The grade comes from the same provider as the stored count, keyed by the same spell
			// id.
			return DataHelper.Spells.GetSpellProvider(ShopGoodExtension.SpellId).GetGrade();
		}

		private class PurchaseAction : Sh.PurchaseAction
		{
			private readonly PortalSpellGoodEntity _shopGood;

			public PurchaseAction(PortalSpellGoodEntity shopGood)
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
