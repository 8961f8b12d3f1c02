using UnityEngine;

namespace Sh.UnityUI
{
    /// <summary>
    /// The quest dialog's news feed page: the wall posts the player has, or the empty note when
    /// there are none.
    /// </summary>
    public class FakeSocialNetworkView : MonoBehaviour
    {
        [SerializeField] private GameObject _emptyFeed;
        [SerializeField] private GameObject _feed;

        public void Refresh()
        {
            bool hasWallposts = FakeSocialNetworkState.GetWallposts().Count > 0;
            _emptyFeed.SetActive(!hasWallposts);
            _feed.SetActive(hasWallposts);
        }
    }
}
