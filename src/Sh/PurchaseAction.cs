/*
 * Template for purchase actions: Perform sends to the server, applies local changes, then
 * notifies, and notifying does nothing unless overridden.
 */
namespace Sh
{
	public abstract class PurchaseAction : IPurchaseAction
	{
		public abstract void SendPurchaseToServer();
		public abstract void ApplyChangesAfterPurchase();

		public virtual void NotifyAboutPurchase()
		{
		}

		public virtual void Perform()
		{
			SendPurchaseToServer();
			ApplyChangesAfterPurchase();
			NotifyAboutPurchase();
		}
	}
}
