/*
 * Animates switching between reward cards using three fixed slots: previous, current and next.
 * Init puts one centered copy of the prefab into each slot, so it must run before any Show call.
 * ShowNext and ShowPrevious reset the animator, fill the current slot and the incoming slot, hide
 * the unused slot, and play a named animator state. OnAnimationEnds hides and clears all three
 * slots and then invokes the callback passed to Init.
 */
using System;
using Sh.Clans.ClanResource;
using UnityEngine;

namespace Sh.UnityUI.Dialogs.ClanWars.ClanRewards
{
	public class DistributeRewardAnimatedPaginator : MonoBehaviour
	{
		[SerializeField]
		private Animator _animator;

		[SerializeField]
		private RectTransform _previousContainer;
		[SerializeField]
		private RectTransform _currentContainer;
		[SerializeField]
		private RectTransform _nextContainer;
		

		private ClanRewardDialogCarouselItem _previousReward;
		private ClanRewardDialogCarouselItem _currentReward;
		private ClanRewardDialogCarouselItem _nextReward;
		private ClanRewardDialogCarouselItem _rewardPrefab;
		private Action _onAnimationEndsCallback;

		
		public void Init(ClanRewardDialogCarouselItem rewardPrefab, Action onAnimationEndsCallback)
		{
			_onAnimationEndsCallback = onAnimationEndsCallback;
			
			_rewardPrefab = rewardPrefab;
			_previousReward = Instantiate(_rewardPrefab, _previousContainer, false);
			AnchorReward(_previousReward);
			_currentReward = Instantiate(_rewardPrefab, _currentContainer, false);
			AnchorReward(_currentReward);
			_nextReward = Instantiate(_rewardPrefab, _nextContainer, false);
			AnchorReward(_nextReward);
		}


		public void ShowNext(ClanResourceRewardElement current, ClanResourceRewardElement next)
		{
			// Rebind resets the animated properties to their defaults, so each clip starts from
			// the same layout however the last one ended.
			_animator.Rebind();
			
			_previousContainer.gameObject.SetActive(false);
			
			_currentReward.InitForDistributeRewardDialog(new ClanRewardDialogCarouselItemInfo(current));
			_currentContainer.gameObject.SetActive(true);
			
			_nextReward.InitForDistributeRewardDialog(new ClanRewardDialogCarouselItemInfo(next));
			_nextContainer.gameObject.SetActive(true);
			
			// The string must match a state name in the animator controller; "previousReward"
			// below works the same way.
			_animator.Play("nextReward");
		}
		
		public void ShowPrevious(ClanResourceRewardElement current, ClanResourceRewardElement previous)
		{
			_animator.Rebind();
			
			_nextContainer.gameObject.SetActive(false);
			
			_currentContainer.gameObject.SetActive(true);
			_currentReward.InitForDistributeRewardDialog(new ClanRewardDialogCarouselItemInfo(current));
			
			_previousContainer.gameObject.SetActive(true);
			_previousReward.InitForDistributeRewardDialog(new ClanRewardDialogCarouselItemInfo(previous));
			
			_animator.Play("previousReward");
		}
		
		
		public void OnAnimationEnds()
		{
			_animator.Rebind();
			
			_previousContainer.gameObject.SetActive(false);
			_currentContainer.gameObject.SetActive(false);
			_nextContainer.gameObject.SetActive(false);
			
			_previousReward.Clear();
			_currentReward.Clear();
			_nextReward.Clear();
			
			// The callback may be null, so it is invoked conditionally.
			_onAnimationEndsCallback?.Invoke();
		}

		
		/// <summary>
		/// Setting both anchors to (0.5, 0.5) with a zero anchored position places the card's pivot
		/// at the center of its slot.
		/// </summary>
		private void AnchorReward(ClanRewardDialogCarouselItem reward)
		{
			RectTransform rect = (RectTransform) reward.transform;
			Vector2 centerPosition = Vector2.one * 0.5f;
			rect.anchorMax = centerPosition;
			rect.anchorMin = centerPosition;
			rect.anchoredPosition = Vector2.zero;
		}
	}
}
