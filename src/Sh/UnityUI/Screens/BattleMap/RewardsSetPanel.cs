/*
 * Lists a PvE activity's unique rewards and, on demand, its common rewards. Init fills both
 * containers from the manager and starts collapsed, and OnButtonClick then toggles between the two
 * states.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Sh.UnityUI.Dialogs;
using Sh.UnityUI.Dialogs.PveActionProgress;
using Sh.Settings;
using Sh.UI;

namespace Sh.UnityUI.Screens.BattleMap
{
	public class RewardsSetPanel : MonoBehaviour
	{
#pragma warning disable 0649
		[SerializeField]
		private Text _uniqueRewardsHint;

		[SerializeField]
		private RectTransform _uniqueRewardsContainer;

		[SerializeField]
		private RectTransform _expandButton;

		[SerializeField]
		private RectTransform _commonRewardsPart;

		[SerializeField]
		private RectTransform _commonRewardsContainer;

		[SerializeField]
		private VisualRewardView _rewardPrefab;
#pragma warning restore 0649

		private IList<VisualReward> _unqueRewards;
		private IList<VisualReward> _commonRewards;
		private bool _expanded;
		
		public void Init(IPveActivityProgressManager manager)
		{
			_unqueRewards = manager.ExtractRewards(true);
			_commonRewards = manager.ExtractRewards(false);

			// Clearing first lets Init run again without stacking views.
			CleanContainers();

			foreach (var reward in _unqueRewards)
			{
				VisualRewardView rewardView = Instantiate(_rewardPrefab, _uniqueRewardsContainer, false);
				rewardView.Init(reward);
			}

			foreach (var reward in _commonRewards)
			{
				VisualRewardView rewardView = Instantiate(_rewardPrefab, _commonRewardsContainer, false);
				rewardView.Init(reward);
			}
			ShowOnlyUnique();
		}
		
		private void CleanContainers()
		{
			UIUtils.DestroyChildren(_uniqueRewardsContainer);
			UIUtils.DestroyChildren(_commonRewardsContainer);
		}

		private void ShowOnlyUnique()
		{
			// The hint is shown only in the expanded state.
			_uniqueRewardsHint.gameObject.SetActive(false);
			// A quaternion with z and w at 0.7 is about a 90 degree turn around z. The expanded
			// state uses -0.7, so the arrow turns 180 degrees between states.
			_expandButton.transform.rotation = new Quaternion(0, 0, 0.7f, 0.7f);
			_commonRewardsPart.gameObject.SetActive(false);
			_expanded = false;
		}

		private void ShowAllRewards()
		{
			_uniqueRewardsHint.gameObject.SetActive(true);
			_expandButton.transform.rotation = new Quaternion(0, 0, -0.7f, 0.7f);
			_commonRewardsPart.gameObject.SetActive(true);
			_expanded = true;
		}

		public void OnButtonClick()
		{
			if (_expanded)
			{
				ShowOnlyUnique();
			}
			else
			{
				ShowAllRewards();
			}
		}
	}
}
