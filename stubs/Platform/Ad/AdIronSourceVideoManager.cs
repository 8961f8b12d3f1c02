// Stand-in for the rewarded-video ads SDK as the game reaches it (not the real product): no ad is
// ever available, so Show plays nothing and OnRewardVideoOpened never fires.
using System;

namespace Sh.Ad
{
	public class AdIronSourceVideoManager
	{
		public static readonly AdIronSourceVideoManager Instance = new AdIronSourceVideoManager();

		public event Action OnRewardVideoOpened;

		public bool IsAvailable()
		{
			return false;
		}

		public void Show(string placementId)
		{
		}
	}
}
