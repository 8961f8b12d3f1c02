/*
 * Buys tourney goods: the tourney shop must be available and resources must pass the check. Then a
 * TourneyPurchaseAction wrapping the caller's action is performed and the good's shop is told of
 * completion.
 */
using Sh.UnityUI;
using Sh.UnityUI.Dialogs.Tourney;
using Sh.UnityUI.GuiSystem;

namespace Sh
{
	public class TourneyPurchaseStrategy : IPurchaseStrategy
	{
		public static readonly TourneyPurchaseStrategy Instance = new TourneyPurchaseStrategy();

		public TourneyPurchaseStrategy(){}
	
		private static bool CanPerformPurchase( IShopGoodEntity shopGood )
		{
			return shopGood.CheckForHasEnoughResourcesAndShowDialogIfDiamonds( shopGood.TryPurchase );
		}

		public bool TryPerformPurchase( IShopGoodEntity shopGood, IPurchaseAction purchase )
		{
			// Availability is checked before resources, so a closed shop shows its unavailable
			// message and no shortage dialog.
			if( !Main.Instance.Session.TourneyManager.IsShopAvailable() )
			{
				Main.Instance.Session.TourneyManager.DisplayUnavailableMessage();
				return false;
			}

			if( !CanPerformPurchase( shopGood ) )
			{
				if( !shopGood.PriceContainsOnlyDiamonds() )
				{
					Main.Instance.GuiManager.ShowDialog<TourneyNotEnoughResourcesDialog>();
				}
				return false;
			}
			var crusadePurchase = new TourneyPurchaseAction( shopGood, purchase );
			crusadePurchase.Perform();

			shopGood.GetShop().PurchaseCompleted( shopGood );
			return true;
		}
	}
}
