/*
 * Shows one leader of a finished tourney season: character name, clan name and emblem, score, and
 * a medal icon for places 1 to 3. Init clears the emblem container before creating a fresh emblem,
 * so it can run again on the same panel. The medal image stays hidden until RawIconLoader calls
 * OnIconLoaded. GetPlaceIconForProfile uses the same place-to-icon mapping and returns a generic
 * cup icon for places outside the range.
 */
using Scripts.UnityUI.Dialogs.Clans;
using Sh.ResourceLoading.Icons;
using Sh.Settings;
using Sh.Tourney.Seasons;
using Sh.UI;
using Sh.Utils.Log;
using UnityEngine;
using UnityEngine.UI;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.UnityUI.Dialogs.Tourney.Pages
{
    public class TourneyFinishedSeasonLeaderPanel : MonoBehaviour
    {
        [SerializeField]
        private Text _characterName;
        [SerializeField]
        private Text _clanName;
        [SerializeField]
        private RectTransform _clanIconParent;
        [SerializeField]
        private Text _score;
        [SerializeField]
        private ClanEmblemView _clanEmblemPrefab;
        [SerializeField]
        private Image _image;
        
        private const string EmptyClanIconColor = "#C1C1C1";

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void Init(SeasonLeadersRecord.Leader leader)
        {
            _characterName.text = leader.Character.Name;
            // A leader with no clan shows the localized empty-clan label, and the emblem is
            // initialized with null.
            _clanName.text = leader.Clan == null ? Localization.Get("LID.Clans.EmptyClan") : leader.Clan.Name;
            UIUtils.DestroyChildren(_clanIconParent);
            var clanIcon = Instantiate(_clanEmblemPrefab, _clanIconParent, false);
            clanIcon.Init(leader.Clan == null ? null : leader.Clan.Standard);
            _score.text = StringUtils.FormatInt(leader.Score);
            // Hidden until the icon loads; for a place with no icon the image stays hidden.
            _image.gameObject.SetActive(false);
            string iconName = GetPlaceIconName(leader.Place);
            if (!string.IsNullOrEmpty(iconName))
            {
                RawIconLoader.Load(_image, iconName, OnIconLoaded);
            }
        }

        private void OnIconLoaded()
        {
            _image.preserveAspect = true;
            _image.gameObject.SetActive(true);
        }

        /// <summary>
        /// Only places 1, 2 and 3 have icon names; any other place logs an error and returns null.
        /// </summary>
        private static string GetPlaceIconName(int place)
        {
            switch (place)
            {
                case 1:
                    return "seasonGold";
                case 2:
                    return "seasonSilver";
                case 3:
                    return "seasonBronze";
                default:
                    Logger.Error("TourneyFinishedSeasonLeaderPanel.GetPlaceIconName wrong place");
                    return null;
            }
        }

        /// <summary>
        /// Places above 3 or below 0 get "cupPlace". Place 0 passes this check and reaches
        /// GetPlaceIconName, which logs and returns null.
        /// </summary>
        public static string GetPlaceIconForProfile(int place)
        {
            if (place > 3 || place < 0)
            {
                return "cupPlace";
            }
            return GetPlaceIconName(place);
        }
    }
}
