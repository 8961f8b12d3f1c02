/*
 * Purchase action for tourney goods: it sends the buy through the tourney server command using the
 * good's integer id, and leaves applying changes and notifying to the wrapped normal action.
 */
using Sh.ServerInteraction.Commands;

namespace Sh
{
	public class TourneyPurchaseAction : PurchaseAction
	{
		private readonly IShopGoodEntity _shopGood;
		private readonly IPurchaseAction _normalPurchaseAction;

		public TourneyPurchaseAction( IShopGoodEntity shopGood, IPurchaseAction normalPurchaseAction )
		{
			_shopGood = shopGood;
			_normalPurchaseAction = normalPurchaseAction;
		}

		public override void SendPurchaseToServer()
		{
			TourneyCommands.SendBuyShopGood( _shopGood.GetId().AsInt() );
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
