// Stand-in for the rewarded-video ads SDK's third placement set as the game reaches it (not the
// real product): no ad is ever available, so Show plays nothing and neither event fires.
using System;

namespace Sh.Ad
{
	public class AdBrirolorIronSourceVideoManager
	{
		public static readonly AdBrirolorIronSourceVideoManager Instance = new AdBrirolorIronSourceVideoManager();

		public event Action<bool> OnAvailabilityChangedEvent;

		public event Action OnRewardVideoCanceled;

		public bool IsAvailable(string placementId)
		{
			return false;
		}

		public void Show(string placementId)
		{
		}
	}
}
