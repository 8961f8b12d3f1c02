/*
 * Fills one trophies chunk with carousel items, skipping trophies whose Id doesn't exist, and
 * passes each click back to the chunk's HandleClick.
 */
using System.Linq;
using Sh.Trophy;
using Sh.UnityUI.Dialogs.Trophy;
using UnityEngine;

namespace Sh.UnityUI
{
    public class ProfileTrophiesChunkView : MonoBehaviour
    {
        [SerializeField]
        private RectTransform _trophiesTransform;

        [SerializeField]
        private TrophiesCarouselItem _trophyPrefab;

        private ProfileTrophiesChunk _data;

        public void Init(ProfileTrophiesChunk data)
        {
            _data = data;
            var validatedChunk = data.Trophies.Where(t => DataHelper.Trophy.TrophyExists(t.Id));
            foreach (var trophy in validatedChunk)
            {
                var item = Instantiate(_trophyPrefab, _trophiesTransform);
                item.InitForProfile(new TrophyData(trophy), OnClickTrophy);
            }
        }

        private void OnClickTrophy(TrophyData data)
        {
            _data.HandleClick(data);
        }
    }
}
