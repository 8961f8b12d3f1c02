using System;
using System.Collections.Generic;
using Sh.Trophy;
using Sh.UnityUI.Dialogs.Trophy;

namespace Sh.UnityUI
{
    /// <summary>
    /// A row of a profile's trophies; a click on one goes to the profile's trophies part.
    /// </summary>
    public class ProfileTrophiesChunk
    {
        private readonly Action<TrophyData> _onClick;

        public ProfileTrophiesChunk(List<PlayerTrophy> trophies, Action<TrophyData> onClick)
        {
            Trophies = trophies;
            _onClick = onClick;
        }

        public List<PlayerTrophy> Trophies { get; private set; }

        public void HandleClick(TrophyData data)
        {
            _onClick(data);
        }
    }
}
