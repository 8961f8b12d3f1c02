/*
 * Turns a profile's trophy data into lists ready for display: the pedestal trophies, and all
 * trophies cut into rows of four, with each row calling back into HandleClick. When data is null
 * both lists stay empty, so HasTrophies is false.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.ServerInteraction;
using Sh.Trophy;
using Sh.UnityUI.Dialogs.Trophy;

namespace Sh.UnityUI
{
    /// <summary>
    /// The trophies part of a profile: those on the pedestal and all of them in rows; a click
    /// opens the trophy's info.
    /// </summary>
    public class ProfileTrophiesData : IProfileTrophiesData
    {
        private const int TrophiesInChunk = 4;

        private readonly bool _ours;

        public ProfileTrophiesData(PlayerProfileData.Types.TrophiesData data, bool ours)
        {
            _ours = ours;
            TrophiesOnPedestal = new List<PlayerTrophy>();
            AllTrophiesChunks = new List<ProfileTrophiesChunk>();
            if (data == null)
            {
                return;
            }

            TrophiesOnPedestal.AddRange(data.DemonstratedTrophiesList.Select(CreateTrophy));
            var all = data.TrophiesList.Select(CreateTrophy).ToList();
            // Example: 10 trophies give rows at i = 0, 4 and 8 holding 4, 4 and 2 trophies, so the
            // last row may be short.
            for (int i = 0; i < all.Count; i += TrophiesInChunk)
            {
                AllTrophiesChunks.Add(new ProfileTrophiesChunk(all.Skip(i).Take(TrophiesInChunk).ToList(), HandleClick));
            }
        }

        public bool HasTrophies
        {
            get { return TrophiesOnPedestal.Count > 0 || AllTrophiesChunks.Count > 0; }
        }

        public List<PlayerTrophy> TrophiesOnPedestal { get; private set; }

        public List<ProfileTrophiesChunk> AllTrophiesChunks { get; private set; }

        public void HandleClick(TrophyData data)
        {
            // The _ours flag given to the constructor is passed on to the info dialog along with
            // the clicked trophy.
            Main.Instance.GuiManager.ShowDialog<TrophyInfoDialog>().Init(data, _ours);
        }

        private static PlayerTrophy CreateTrophy(TrophyEntry entry)
        {
            return new PlayerTrophy(entry.Id, entry.Grade, entry.Progress, entry.ReceiveTime, false);
        }
    }
}
