/*
 * Handles relative resource packs without buying directly. It rejects goods that are not packs and
 * refuses when storage has no room; otherwise it opens RelativeResourceContentInfoDialog for the
 * pack and its relative good.
 */
using Sh.UnityUI;
using Sh.LocationState;
using Sh.Settings;
using Sh.UnityUI.Dialogs;
using Sh.UnityUI.GuiSystem;
using Sh.Utils.Log;

namespace Sh
{
	public class RelativeResourcePurchaseStrategy : IPurchaseStrategy
	{
		public static readonly RelativeResourcePurchaseStrategy Instance = new RelativeResourcePurchaseStrategy();

		public RelativeResourcePurchaseStrategy(){}

		public bool TryPerformPurchase( IShopGoodEntity shopGood, IPurchaseAction purchase )
		{
			var resourcePack = shopGood as RelativeResourceGoodEntity;
			if( resourcePack == null )
			{
				Logger.ErrorFormat( "ShopGood {0} is not RelativeResourceGoodEntity", shopGood );
				return false;
			}

			var relativeResourceGood = resourcePack.GetRelativeResourceGood();

			if( !resourcePack.HasPlaceForResources() )
			{
				var room = DataHelperShop.GetStorageRoomByResource( relativeResourceGood.ResourceType );
				// When no storage room is found for the resource type, the room name in the
				// message is an empty string.
				var roomName = room != null ? Localization.Get( room.Name ) : string.Empty;
				Main.Instance.GuiManager.ShowMessage( Localization.Get( "LID.ResourceChest.StorageIsFull", roomName ) );
				return false;
			}
			var dialog = Main.Instance.GuiManager.ShowDialog< RelativeResourceContentInfoDialog >();
			dialog.Init( resourcePack, relativeResourceGood );

			// Returns false also after opening the dialog.
			return false;
		}
	}
}
