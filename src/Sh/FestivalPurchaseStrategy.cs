/*
 * Buys festival shop goods: a currency check may open CurrencyShopDialog, a resource check is
 * given TryPurchase as its callback, and on success a FestivalPurchaseAction is performed. The
 * good under check is kept in _shopGoodToCheck so the parameterless callback can reach it and
 * decorate the dialog it gets back.
 */
using System.Linq;
using Sh.Festivals;
using Sh.Settings;
using Sh.UnityUI;
using Sh.UnityUI.Dialogs.CommanderPath;
using Sh.UnityUI.GuiSystem;
using UnityEngine;

namespace Sh
{
	public class FestivalPurchaseStrategy : IPurchaseStrategy
	{
		private readonly FestivalShop _shop;
		private IShopGoodEntity _shopGoodToCheck;

		public FestivalPurchaseStrategy( FestivalShop shop )
		{
			_shop = shop;
		}

		private bool CanPerformPurchase( IShopGoodEntity shopGood )
		{
			var price = shopGood.GetPrice();
			var currencyShop = _shop.CurrencyShopSettings;
			// Example: with CommanderPathId 3 and a price in the shop currency that the location
			// lacks, the currency shop for path 3 opens and the purchase stops; shortages of other
			// resources fall through to the generic check.
			if( currencyShop != null && currencyShop.CommanderPathId > 0 && price != null && price.Any( r => r.Key == currencyShop.ShopResourceType && !Game.Instance.Location.OurResources.HasEnoughResource( r.Key, r.Value ) ) )
			{
				var dialog = Main.Instance.GuiManager.ShowDialog< CurrencyShopDialog >();
				dialog.Init( currencyShop.CommanderPathId );
				return false;
			}

			// Set before the check below, which is handed TryPurchase, and TryPurchase reads this
			// field.
			_shopGoodToCheck = shopGood;

			return shopGood.CheckForHasEnoughResourcesAndShowDialog( TryPurchase );
		}

		private void TryPurchase()
		{
			var result = _shopGoodToCheck.TryPurchaseWithResult();
			DecorateShopGood( result );
		}

		public bool TryPerformPurchase( IShopGoodEntity shopGood, IPurchaseAction purchase )
		{
			var result = false;

			if( CanPerformPurchase( shopGood ) )
			{
				var purchaseAction = new FestivalPurchaseAction( shopGood, purchase );
				purchaseAction.Perform();
				// When the good has a real purchase, the shop is not told of completion and the
				// method returns false.
				if( shopGood.GetRealPurchase() == null )
				{
					shopGood.GetShop().PurchaseCompleted( shopGood );
				}
				result = shopGood.GetRealPurchase() == null;
			}

			return result;
		}

		private void DecorateShopGood( IPurchaseInfoDialog dialog )
		{
			if(dialog == null)
			{
				return;
			}
			if( _shopGoodToCheck.LockedForSale() )
			{
				dialog.GetPurchaseButton().gameObject.SetActive( false );
				CommanderPathShopGoodPurchaseContent.Decorate( dialog );
			}
		}
	}
}
