/*
 * A dropped ability icon that flies to the battle screen's ability slot when tapped or after three
 * seconds, whichever comes first. Init prepares the timeout coroutine, Start launches it unless
 * already collected, and Collect stops the timer, adds a CurveMove toward the target position and,
 * when the move completes, has the battle screen add the ability button.
 */
using System;
using System.Collections;
using BattleEmulation;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Screens
{
	public class DropAbilityButton : MonoBehaviour
	{
		[SerializeField] private Image _iconImage;
		[SerializeField] private Animator _animator;
		private BattleAbilityData _abilityData;
		private BattleScreen _battleScreen;

		public Action<BattleAbilityData> OnAbility;

		private const float _collectTimeout = 3;

		private IEnumerator _collectTimeoutProcess;
		private bool _collected;

		public void Init(BattleAbilityData abilityData, string iconId, BattleScreen battleScreen)
		{
			_abilityData = abilityData;
			_battleScreen = battleScreen;
			_iconImage.sprite = Main.Instance.ResourcesManager.Icons.Get(iconId);
			// Created here but started in Start, so Init has to run first; the stored enumerator
			// is what StopCoroutine later cancels.
			_collectTimeoutProcess = ProcessCollectTimeout();
		}

		private void Start()
		{
			if (!_collected)
				StartCoroutine(_collectTimeoutProcess);
		}

		public void OnButton()
		{
			Collect();
		}

		public void Collect()
		{
			// The flag lets Collect run once, so a tap and the timeout cannot both start a move.
			if (_collected)
				return;
			_collected = true;
			_animator.enabled = false;
			StopCollectTimeout();
			var curveMove = gameObject.AddComponent<CurveMove>();
			curveMove.Init(transform.position, _battleScreen.GetTargetAbilityPos(_abilityData.ObjectAbilityId), 1.5f);
			curveMove.OnMoveComplete += OnMoveComplete;
		}

		private void OnMoveComplete(CurveMove curveMove)
		{
			_battleScreen.AddAbilityButton(_abilityData, true, true);
		}

		private IEnumerator ProcessCollectTimeout()
		{
			yield return new WaitForSeconds(_collectTimeout);
			Collect();
		}

		private void StopCollectTimeout()
		{
			if (_collectTimeoutProcess != null)
				StopCoroutine(_collectTimeoutProcess);
			_collectTimeoutProcess = null;
		}
	}
}
