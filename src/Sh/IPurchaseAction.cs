namespace Sh
{
	/// <summary>
	/// What buying one good does: tell the server, change local state, tell the player.
	/// </summary>
	public interface IPurchaseAction
	{
		void SendPurchaseToServer();
		void ApplyChangesAfterPurchase();
		void NotifyAboutPurchase();
		void Perform();
	}
}
