/*
 * Purchase action for crusade goods: it sends the buy through the crusade server command using the
 * good's integer id, and leaves applying changes and notifying to the wrapped normal action.
 */
using Sh.ServerInteraction.Commands;

namespace Sh
{
	public class CrusadePurchaseAction : PurchaseAction
	{
		private readonly IShopGoodEntity _shopGood;
		private readonly IPurchaseAction _normalPurchaseAction;

		public CrusadePurchaseAction( IShopGoodEntity shopGood, IPurchaseAction normalPurchaseAction )
		{
			_shopGood = shopGood;
			_normalPurchaseAction = normalPurchaseAction;
		}

		public override void SendPurchaseToServer()
		{
			CrusadeCommands.SendBuyShopGood( _shopGood.GetId().AsInt() );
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
