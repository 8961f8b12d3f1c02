/*
 * Profile trophies: a presence flag, the trophies on the pedestal, all trophies in chunks, and
 * click handling.
 */
using System.Collections.Generic;
using Sh.Trophy;
using Sh.UnityUI.Dialogs.Trophy;

namespace Sh.UnityUI
{
    public interface IProfileTrophiesData
    {
        bool HasTrophies { get; }

        List<PlayerTrophy> TrophiesOnPedestal { get; }
        List<ProfileTrophiesChunk> AllTrophiesChunks { get; }

        void HandleClick(TrophyData data);
    }
}
