using System.Collections.Generic;
using System.Linq;
using Sh.Settings;

namespace Sh
{
    /// <summary>
    /// The wall posts of the quests' fake social network that the player has, and which of them
    /// were read. Posts come with the server's fake social network state; opening the feed reads
    /// them all.
    /// </summary>
    public static class FakeSocialNetworkState
    {
        private static readonly List<FakeWallpost> Wallposts = new List<FakeWallpost>();
        private static readonly HashSet<int> ReadWallpostIds = new HashSet<int>();

        public static IList<FakeWallpost> GetWallposts()
        {
            return Wallposts;
        }

        public static int GetNewWallpostsCount()
        {
            return Wallposts.Count(wallpost => !ReadWallpostIds.Contains(wallpost.Id));
        }

        public static void SetAllWallpostsRead()
        {
            foreach (var wallpost in Wallposts)
            {
                ReadWallpostIds.Add(wallpost.Id);
            }
        }

        public static void Clear()
        {
            Wallposts.Clear();
            ReadWallpostIds.Clear();
        }
    }
}
