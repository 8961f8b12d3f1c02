/*
 * Shows one reward range in the season top list as a "min to max" label plus its rewards, drawn at
 * 0.9 scale.
 */
using System.Linq;
using Scripts.UnityUI.Dialogs.AdminMessages;
using Sh.Settings;
using TourneySeasonReward = Sh.Settings.TourneySeason.Types.TourneySeasonReward;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Tourney.Pages
{
	public class TourneySeasonTopRewardsPanel : MonoBehaviour
	{
        [SerializeField] private Text _placesRangeLabel;
        [SerializeField] private NewsItemRewards _rewards;

		public void Hide()
		{
			gameObject.SetActive(false);
		}

		public void Show(TourneySeasonReward data)
		{
            _placesRangeLabel.text = Localization.Get("LID.TourneyDialog.SeasonTopPage.Rewards$1$2", data.Places.Min, data.Places.Max);
            // Copies the rewards into a list for the rewards view.
            _rewards.Init(data.RewardsList.ToList());
			_rewards.SetRewardsScale(0.9f);
            gameObject.SetActive(true);
		}
	}
}
