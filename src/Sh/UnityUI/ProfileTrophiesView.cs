/*
 * Fills the pedestal with one carousel item per pedestal trophy, each wired to the data's
 * HandleClick. The empty marker shows only when the data has no trophies at all.
 */
using Sh.UnityUI.Dialogs.Trophy;
using UnityEngine;

namespace Sh.UnityUI
{
    /// <summary>
    /// Trophies section: the trophies the player shows on the pedestal; a click opens the trophy.
    /// </summary>
    public class ProfileTrophiesView : ProfileView<IProfileTrophiesData>
    {
        [SerializeField] private RectTransform _pedestal;
        [SerializeField] private TrophiesCarouselItem _trophyPrefab;
        [SerializeField] private GameObject _empty;

        protected override IProfileTrophiesData GetData(ProfileData data)
        {
            return data.Trophies;
        }

        protected override void Init()
        {
            // HasTrophies also counts the rows, so the marker can stay hidden while the pedestal
            // has no items.
            _empty.SetActive(!Data.HasTrophies);
            foreach (var trophy in Data.TrophiesOnPedestal)
            {
                // Ids that DataHelper.Trophy does not know are skipped, and no item is made for
                // them.
                if (!DataHelper.Trophy.TrophyExists(trophy.Id))
                {
                    continue;
                }

                var item = Instantiate(_trophyPrefab, _pedestal);
                item.InitForProfile(new TrophyData(trophy), Data.HandleClick);
            }
        }
    }
}
