/*
 * Shows the tourney super chest, a column of reward panels with one per ranked award, and an
 * animated chains overlay whose open or closed state follows the participation type.
 * LoadChestImage shows a throbber until the chest sprite has loaded. RefreshRewards destroys and
 * rebuilds the panels on each call.
 */
using System.Linq;
using Sh.Data;
using Sh.ResourceLoading.Icons;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Tourney.Pages
{
	public class TourneyPageNoTourneyVariant : MonoBehaviour
	{
		[SerializeField]
		private ScrollRect _rewardsScrollRect;
		[SerializeField]
		private Animator _chainsAnimator;
		[SerializeField]
		private RectTransform _rewardsHolder;
		[SerializeField]
		private Image _superChestImage;
		[SerializeField]
		private GameObject _superChestThrobber;
		[SerializeField]
		private Text _allBonusesText;
		private const string ChainsAnimatorOpenParameter = "Opened";
		private const string ChainsAnimatorOpenedAnimation = "Opened";
		private const string ChainsAnimatorClosedAnimation = "Closed";

		public void LoadChestImage()
		{
			_superChestThrobber.SetActive(true);

			_superChestImage.gameObject.SetActive(false);
			RawIconLoader.Load(_superChestImage, "chestGradeTournament", () =>
			{
				_superChestImage.preserveAspect = true;
				_superChestImage.gameObject.SetActive(true);

				_superChestThrobber.SetActive(false);
			});
		}
		
		public void RefreshRewards(bool immediate, TourneyRewardsByParticipate settings, TourneyRewardsPreviewPanel rewardsPreviewPanelPrefab)
		{
			UIUtils.DestroyChildren(_rewardsHolder);

			var participationType = settings.ParticipationType;

			// Every panel is given the largest reward count among all ranked awards. Max throws if
			// RankedAwards is empty.
			int maxRewardsPerPanel = settings.RankedAwards.Max(item => item.Rewards.Count);
			int panelsCount = 0;
			for (int i = 0; i < settings.RankedAwards.Count; i++)
			{
				var rewardsPerPlace = settings.RankedAwards[i];
				var rewardsPanel = Instantiate(rewardsPreviewPanelPrefab, _rewardsHolder);
				rewardsPanel.Init(rewardsPerPlace.PlacesRange, rewardsPerPlace.Rewards, maxRewardsPerPanel);
				panelsCount++;
			}

			// Scrolling is enabled only with more than five panels, for example six ranked awards.
			_rewardsScrollRect.enabled = panelsCount > 5;

			bool chainsOpened = participationType == TourneyParticipationType.TOURNEY_TICKET || participationType == TourneyParticipationType.FREE;
			RefreshChainsAnimation(immediate, chainsOpened);

			_allBonusesText.text = StringUtils.FormatInt(settings.GetGuaranteedTourneyBadgesForAllBattles());
		}

		private void RefreshChainsAnimation(bool immediate, bool shouldBeOpened)
		{
			// The bool lets the animator transition normally. When immediate is set, Play jumps
			// straight to the end (normalized time 1) of the target state on layer 0, so no
			// transition is visible.
			_chainsAnimator.SetBool(ChainsAnimatorOpenParameter, shouldBeOpened);
			if (immediate)
			{
				_chainsAnimator.Play(shouldBeOpened ? ChainsAnimatorOpenedAnimation : ChainsAnimatorClosedAnimation, 0, 1f);
			}
		}
	}
}
