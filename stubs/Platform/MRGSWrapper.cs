// Stand-in for the platform SDK's store, device id and support calls as the game reaches them (not
// the real product): the store answers every purchase unpaid, through the game's BillingDelegate as
// the native store does, unless a test has set PurchasesPaid; support opens nothing.
using UnityEngine;

namespace Sh
{
	public static class MRGSWrapper
	{
		/// <summary>Stand-in only: a test sets it to have the store answer paid.</summary>
		public static bool PurchasesPaid { get; set; }

		public static void Buy(IBuyable buyable)
		{
			ShopManager.DiamondPurchaseStarted(buyable);
			var receiver = UnityEngine.Object.FindObjectOfType<BillingDelegate>() ?? new GameObject("BillingDelegate").AddComponent<BillingDelegate>();
			if (PurchasesPaid)
			{
				receiver.PurchaseComplete(string.Empty);
			}
			else
			{
				receiver.PurchaseFail(string.Empty);
			}
		}

		public static void DisplayTransactionInProgressMessage()
		{
			UnityEngine.Debug.Log("Store: a transaction is already in progress");
		}

		public static string GetDeviceId()
		{
			return SystemInfo.deviceUniqueIdentifier;
		}

		public static void OpenSupport()
		{
		}

		public static void OpenSupportOnMakeRequestCategory()
		{
		}
	}
}
