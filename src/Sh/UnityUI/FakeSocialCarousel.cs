using UnityEngine;

namespace Sh.UnityUI
{
    /// <summary>
    /// The carousel of the quests' fake social network feed.
    /// </summary>
    public class FakeSocialCarousel : MonoBehaviour
    {
        public enum SocialCarouselItemType
        {
            Wallpost
        }
    }
}
