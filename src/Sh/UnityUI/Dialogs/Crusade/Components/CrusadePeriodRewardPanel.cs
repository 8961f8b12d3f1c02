/*
 * Shows one reward tier of the crusade top list: a localized label with the tier's first and last
 * place, and its reward list drawn at 0.9 scale. Show also activates the panel, and Hide only
 * deactivates it.
 */
using System.Linq;
using Scripts.UnityUI.Dialogs.AdminMessages;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Crusade.Components
{
    public class CrusadePeriodRewardPanel : MonoBehaviour
    {
        [SerializeField] private Text _placesRangeLabel;
        [SerializeField] private NewsItemRewards _rewards;

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void Show(CrusadePeriodTopCarouselItem.CrusadeTopPlaceReward data)
        {
            _placesRangeLabel.text = Localization.Get("LID.TourneyDialog.SeasonTopPage.Rewards$1$2", data.Places.Min, data.Places.Max);
            _rewards.Init(data.RewardsList.ToList());
            _rewards.SetRewardsScale(0.9f);
            gameObject.SetActive(true);
        }
    }
}
