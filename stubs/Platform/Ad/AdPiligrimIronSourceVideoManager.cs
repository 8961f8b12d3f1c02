// Stand-in for the rewarded-video ads SDK's second placement set as the game reaches it (not the
// real product): no ad is ever available, so Show plays nothing.
namespace Sh.Ad
{
	public class AdPiligrimIronSourceVideoManager
	{
		public static readonly AdPiligrimIronSourceVideoManager Instance = new AdPiligrimIronSourceVideoManager();

		public void Show(string placementId)
		{
		}
	}
}
