/*
 * Purchase action for portal goods: it sends the buy through the portal server command using the
 * good's integer id, and leaves applying changes and notifying to the wrapped normal action.
 */
using Sh.ServerInteraction;

namespace Sh
{
	public class PortalPurchaseAction : PurchaseAction
	{
		private readonly IShopGoodEntity _shopGood;
		private readonly IPurchaseAction _normalPurchaseAction;

		public PortalPurchaseAction( IShopGoodEntity shopGood, IPurchaseAction normalPurchaseAction )
		{
			_shopGood = shopGood;
			_normalPurchaseAction = normalPurchaseAction;
		}

		public override void SendPurchaseToServer()
		{
			PortalCommands.SendBuyShopGood( _shopGood.GetId().AsInt() );
		}

		public override void ApplyChangesAfterPurchase()
		{
			_normalPurchaseAction.ApplyChangesAfterPurchase();
		}

		public override void NotifyAboutPurchase()
		{
			_normalPurchaseAction.NotifyAboutPurchase();
		}
	}
}
