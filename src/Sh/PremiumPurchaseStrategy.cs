/*
 * Opens premium dialogs rather than buying. An expired premium shows an info dialog with its
 * bottom button disabled, and a locked one shows the info dialog decorated with commander-path
 * content. Otherwise the premium shop dialog is opened for the good.
 */
using Sh.UnityUI;
using Sh.UnityUI.Dialogs.CommanderPath;
using Sh.UnityUI.Dialogs.Premium;
using Sh.UnityUI.GuiSystem;
using Sh.Utils.Log;

namespace Sh
{
	public class PremiumPurchaseStrategy : IPurchaseStrategy
	{
		public static readonly PremiumPurchaseStrategy Instance = new PremiumPurchaseStrategy();

		public PremiumPurchaseStrategy(){}

		public bool TryPerformPurchase( IShopGoodEntity shopGood, IPurchaseAction purchase )
		{
			var premiumShopGood = shopGood as PremiumGoodEntity;
			if( premiumShopGood == null )
			{
				Logger.ErrorFormat( "ShopGood {0} is not PremiumGood", shopGood );
				return false;
			}
			// Expiry is tested before the lock, so a good that is both expired and locked gets the
			// expired dialog.
			if( premiumShopGood.PurchaseExpired() )
			{
				var expiredDialog = Main.Instance.GuiManager.ShowDialog< PremiumInfoDialog >();
				expiredDialog.DisableBottomButton ( "LID.CommanderPath.EventComplete" );
			}
			else if( premiumShopGood.LockedForSale() )
			{
				var lockedDialog = Main.Instance.GuiManager.ShowDialog< PremiumInfoDialog >();
				lockedDialog.Init(premiumShopGood.GetPremiumId());
				CommanderPathShopGoodPurchaseContent.Decorate( lockedDialog );
			}
			else
			{
				var dialog = Main.Instance.GuiManager.ShowDialog< PremiumShopDialog >();
				dialog.Init( premiumShopGood );
			}

			// Returns false in all branches, including those that open a dialog.
			return false;
		}
	}
}
