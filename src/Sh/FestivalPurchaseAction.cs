/*
 * Purchase action for festival goods: when the good has no real purchase, it sends the buy with
 * the festival shop id and good id, otherwise it uses the normal send. Applying changes and
 * notifying always go to the wrapped normal action.
 */
using Sh.ServerInteraction.Commands;

namespace Sh
{
	public class FestivalPurchaseAction : PurchaseAction
	{
		private readonly IShopGoodEntity _shopGood;
		private readonly IPurchaseAction _normalPurchaseAction;
		private readonly int _shopId;

		public FestivalPurchaseAction( IShopGoodEntity shopGood, IPurchaseAction normalPurchaseAction )
		{
			_shopGood = shopGood;
			_normalPurchaseAction = normalPurchaseAction;

			var festivalShop = _shopGood.GetShop() as IFestivalShop;
			if( festivalShop != null )
			{
				// If the good's shop is not an IFestivalShop, _shopId keeps its default of 0.
				_shopId = festivalShop.Id;
			}
		}

		public override void SendPurchaseToServer()
		{
			if( _shopGood.GetRealPurchase() != null )
			{
				_normalPurchaseAction.SendPurchaseToServer();
			}
			else
			{
				FestivalsCommands.SendBuyFestivalShopGood( _shopId, _shopGood.GetId().AsInt() );
			}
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
