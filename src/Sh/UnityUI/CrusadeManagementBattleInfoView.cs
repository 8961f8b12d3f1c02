/*
 * Shows one crusade battle at a time and plays the transition after a win. Init builds one point
 * marker per opponent and stores it in _battles, keyed by battle number. UpdateBattleInfo selects
 * a point and re-fills a single reused enemy view, and PrevEnemy, NextEnemy and ReturnToCurrent
 * move between those keys. ShowWinAnimations lays a temporary copy of the enemy view over the real
 * one, flies the copy's reward items to a target one after another, pulses the target on each
 * arrival, then destroys the copy and fades the real view back in. Init must run before
 * ShowWinAnimations.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Sh.Crusade;
using Sh.Rewards;
using Sh.UI;
using Sh.UnityUI.Dialogs.ClanWars.Squads;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Sh.UnityUI
{
	public class CrusadeManagementBattleInfoView : MonoBehaviour
	{
		public void ShowWinAnimations(GameObject rewardFlightTarget)
		{
			_rewardFlightTarget = rewardFlightTarget;
			// The arrow buttons stay non-interactable until WaitAndSwipeEnemy finishes its fade,
			// so the view cannot be changed halfway through the animation.
			_buttonLeft.interactable = false;
			_buttonRight.interactable = false;

			// The copy is made from the prefab rather than from _enemyView, so the real view can
			// be hidden now and faded back in later with the opponent it already shows.
			var copy = Instantiate(_enemyViewPrefab);
			copy.transform.SetParent(_enemyViewPrefab.transform.parent);
			copy.transform.localPosition = Vector3.zero;
			copy.transform.localScale = Vector3.one;
			copy.gameObject.SetActive(true);

			
			// If the current opponent is not beaten, the copy shows the previous battle number
			// instead. For example, current 3 and not beaten shows battle 2. This branch needs key
			// _currentEnemyIndex - 1 to be present in _battles.
			CrusadeOpponentWrapper opponent = _battles[_currentEnemyIndex].Opponent.IsBeaten()
				? _battles[_currentEnemyIndex].Opponent
				: _battles[_currentEnemyIndex - 1].Opponent;
			copy.InitForAnimation(_activeCrusade, opponent);
			_enemyView.gameObject.SetActive(false);

			StartCoroutine(PlayRewardsAnimation(copy.GetRewardItems(), rewardFlightTarget));

			// The "Passed" overlay is placed under the same parent as the copy. It is destroyed
			// together with the copy in WaitAndSwipeEnemy.
			GameObject prefab = Resources.Load<GameObject>("Prefabs/CrusaderBattle/Passed");

			GameObject anim = Instantiate(prefab);
			anim.transform.SetParent(_enemyViewPrefab.transform.parent);
			anim.transform.localScale = Vector3.one;
			anim.transform.localPosition = Vector3.zero;

			StartCoroutine(WaitAndSwipeEnemy(anim, copy));
			
			PlaySwitchPointAnimation();
		}

		private IEnumerator PlayRewardsAnimation(IEnumerable<GameObject> items, GameObject rewardFlightTarget)
		{
			yield return new WaitForEndOfFrame();
			// The flights are staggered: the first item starts after 0.1 s, the second after 0.2
			// s, and so on.
			float delay = 0.1f;
			foreach (GameObject item in items)
			{
				// Moving each item under this view keeps it alive when Destroy(copy.gameObject)
				// runs 1.6 s later in WaitAndSwipeEnemy.
				item.transform.SetParent(transform);
				StartCoroutine(PlaySingleRewardAnimation(item, rewardFlightTarget, delay));
				delay += 0.1f;
			}
		}

		private IEnumerator PlaySingleRewardAnimation(GameObject item, GameObject target, float delay)
		{
			yield return new WaitForSeconds(delay);

			var move = item.AddComponent<CurveMove>();
			move.Init(item.transform.position, target.gameObject.transform.position, 1.2f);
			// Every arrival starts its own pulse on the shared target. Each pulse first resets the
			// target's scale to one, so overlapping pulses restart from that point.
			move.OnMoveComplete += OnRewardMoveEnd;
		}

		private void OnRewardMoveEnd(CurveMove move)
		{
			StartCoroutine(BubbleAnimationChest(_rewardFlightTarget));
		}

		/// <summary>
		/// Traced from a scale of 1: one shrink step gives 0.9, which is below 0.95 and ends the
		/// first loop at once. Growth then runs 0.96, 1.02, 1.08, 1.14 and stops at or above 1.12,
		/// with 0.03 s between steps. Shrinking then runs 1.06, 0.98 and stops at or below 1, so
		/// the pulse ends near 0.98.
		/// </summary>
		private IEnumerator BubbleAnimationChest(GameObject target)
		{
			target.transform.localScale = Vector3.one;
			while (true)
			{
				var scale = target.transform.localScale.x;
				scale -= 0.1f;
				target.transform.localScale = new Vector3(scale, scale, scale);
				if (scale < 0.95f)
				{
					break;
				}

				yield return new WaitForSeconds(0.03f);
			}

			while (true)
			{
				var scale = target.transform.localScale.x;
				scale += 0.06f;
				target.transform.localScale = new Vector3(scale, scale, scale);
				if (scale >= 1.12f)
				{
					break;
				}

				yield return new WaitForSeconds(0.03f);
			}

			while (true)
			{
				var scale = target.transform.localScale.x;
				scale -= 0.08f;
				target.transform.localScale = new Vector3(scale, scale, scale);
				if (scale <= 1f)
				{
					break;
				}

				yield return new WaitForSeconds(0.03f);
			}

			yield return null;
		}

		private IEnumerator WaitAndSwipeEnemy(GameObject anim, CrusadeManagementEnemyView copy)
		{
			// Timeline: after 1 s the copy's checkmark appears and the overlay's "passed" child is
			// hidden, then the copy's Animator plays for 0.6 s before the copy and the overlay are
			// removed.
			yield return new WaitForSeconds(1f);
			copy.EnablePassedCheckmark();

			anim.transform.Find("passed").gameObject.SetActive(false);

			copy.GetComponent<Animator>().enabled = true;
			yield return new WaitForSeconds(0.6f);

			Destroy(anim);
			Destroy(copy.gameObject);

			// A temporary CanvasGroup fades the real view from alpha 0 towards 1 over 0.5 s.
			var cg = _enemyView.gameObject.AddComponent<CanvasGroup>();
			cg.alpha = 0.0f;
			_enemyView.gameObject.SetActive(true);

			float time = Time.time;
			const float duration = 0.5f;
			// The loop can end just before alpha reaches 1. Destroying the CanvasGroup afterwards
			// is what leaves the view fully opaque.
			for (float dt = Time.time - time; dt < duration; dt = Time.time - time)
			{
				cg.alpha = Mathf.Lerp(0.0f, 1.0f, dt / duration);
				yield return null;
			}

			Destroy(cg);
			
			_buttonLeft.interactable = true;
			_buttonRight.interactable = true;
		}

		private void OnDestroy()
		{
			// Stops any pending reward, pulse or swipe coroutine so none runs on after this view
			// is destroyed.
			StopAllCoroutines();
		}

		private void PlaySwitchPointAnimation()
		{
			// On the last wave, once the current opponent is beaten, no point animation plays.
			if (_activeCrusade.IsLastWave() && _battles[_currentEnemyIndex].Opponent.IsBeaten())
			{
				return;
			}

			if (_battles.ContainsKey(_currentEnemyIndex - 1))
			{
				_battles[_currentEnemyIndex - 1].Point.PlayShrinkAnimation(_shrinkPointDelay);
			}
			_battles[_currentEnemyIndex].Point.PlayExpandAnimation(_expandPointDelay);
		}

		/// <summary>
		/// An enemy counts as passed when its battle number is below the crusade's BattleNum, or
		/// equal to it and beaten. For example, with BattleNum 3, battles 1 and 2 are passed, and
		/// battle 3 is passed only if beaten.
		/// </summary>
		public void Init(CrusadeEntityManager activeCrusade, UnitsPool unitsPool, BattleUnitsPool battleUnitsPool)
		{
			_unitsPool = unitsPool;
			_battleUnitsPool = battleUnitsPool;

			_activeCrusade = activeCrusade;
			foreach (CrusadeOpponentWrapper enemy in _activeCrusade.Enemies)
			{
				CrusadeManagementPointView point;
				bool isPassedBattle = _activeCrusade.BattleNum > enemy.BattleNum ||
				                      _activeCrusade.BattleNum == enemy.BattleNum && enemy.IsBeaten();
				if (isPassedBattle)
				{
					// Passed top-reward enemies get their own prefab. For enemies not yet passed,
					// the top-reward check comes before the special-reward check.
					point = enemy.IsTopReward ? Instantiate(_passedTopPointPrefab) : Instantiate(_passedPointPrefab);
				}
				else if (enemy.IsTopReward)
				{
					point = Instantiate(_availableTopPointPrefab);
				}
				else if (enemy.IsSpecialReward)
				{
					point = Instantiate(_extraRewardsPointPrefab);
				}
				else
				{
					point = Instantiate(_availablePointPrefab);
				}
				point.gameObject.SetActive(true);
				point.transform.SetParent(_pointsContainer);
				point.transform.localScale = Vector3.one;
				point.SetSelected(enemy.BattleNum == _activeCrusade.BattleNum);
				// Entries are keyed by battle number. A repeated number overwrites the earlier
				// entry, but that entry's point stays in the container.
				_battles[enemy.BattleNum] = new BattleStateInfo(enemy, point);
			}
			
			UpdateBattleInfo(_activeCrusade.BattleNum);
		}

		public void PrevEnemy()
		{
			var nextIndex = _currentEnemyIndex - 1;
			if (!_battles.ContainsKey(nextIndex))
			{
				return;
			}

			UpdateBattleInfo(nextIndex);
		}

		public void NextEnemy()
		{
			var nextIndex = _currentEnemyIndex + 1;
			if (!_battles.ContainsKey(nextIndex))
			{
				return;
			}
			
			UpdateBattleInfo(nextIndex);
		}

		public void ReturnToCurrent()
		{
			if (_currentEnemyIndex == _activeCrusade.BattleNum)
			{
				return;
			}

			UpdateBattleInfo(_activeCrusade.BattleNum);
		}

		private void UpdateBattleInfo(int index)
		{
			if (!_battles.ContainsKey(index))
			{
				return;
			}

			// A value of 0 means nothing is selected yet, so the first call skips deselection.
			if (_currentEnemyIndex > 0)
			{
				_battles[_currentEnemyIndex].Point.SetSelected(false);
			}
			
			_currentEnemyIndex = index;
			_battles[_currentEnemyIndex].Point.SetSelected(true);
			CrusadeOpponentWrapper enemy = _battles[_currentEnemyIndex].Opponent;

			// A single enemy view is created on first use and then re-initialised for every later
			// selection.
			if (_enemyView == null)
			{
				_enemyView = Instantiate(_enemyViewPrefab, _enemyViewPrefab.transform.parent, true);
				_enemyView.transform.localPosition = Vector3.zero;
				_enemyView.transform.localScale = Vector3.one;
				_enemyView.gameObject.SetActive(true);
			}
			_enemyView.Init(_activeCrusade, _currentEnemyIndex, enemy, _unitsPool, _battleUnitsPool);

			_buttonRight.gameObject.SetActive(true);
			_buttonLeft.gameObject.SetActive(true);
			// Battle numbers need not start at 0 or 1. The arrows hide at the smallest and largest
			// keys present.
			if (_currentEnemyIndex == _battles.Keys.Min())
			{
				_buttonLeft.gameObject.SetActive(false);
			}
			if (_currentEnemyIndex == _battles.Keys.Max())
			{
				_buttonRight.gameObject.SetActive(false);
			}
		}

		[SerializeField] private float _shrinkPointDelay;
		[SerializeField] private float _expandPointDelay;
		private GameObject _rewardFlightTarget;

		[SerializeField] private CrusadeManagementEnemyView _enemyViewPrefab;

		[SerializeField] private RectTransform _pointsContainer;
		[SerializeField] private CrusadeManagementPointView _passedPointPrefab;
		[SerializeField] private CrusadeManagementPointView _availablePointPrefab;
		[SerializeField] private CrusadeManagementPointView _extraRewardsPointPrefab;
		[SerializeField] private CrusadeManagementPointView _passedTopPointPrefab;
		[SerializeField] private CrusadeManagementPointView _availableTopPointPrefab;
		
		[SerializeField] private Button _buttonLeft;
		[SerializeField] private Button _buttonRight;

		private CrusadeManagementEnemyView _enemyView;
		private CrusadeEntityManager _activeCrusade;
		private UnitsPool _unitsPool;
		
		private int _currentEnemyIndex;

		private readonly System.Collections.Generic.Dictionary<int, BattleStateInfo> _battles =
			new System.Collections.Generic.Dictionary<int, BattleStateInfo>();

		private BattleUnitsPool _battleUnitsPool;

		private class BattleStateInfo
		{
			public BattleStateInfo(CrusadeOpponentWrapper enemy, CrusadeManagementPointView point)
			{
				Opponent = enemy;
				Point = point;
			}

			public CrusadeOpponentWrapper Opponent { get; private set; }

			public CrusadeManagementPointView Point { get; private set; }
		}
	}
}
