/*
 * Attaches a pooled health bar to a battle unit: Init takes a bar from BattleUiEffectsPool,
 * anchors it at a skeleton-specific offset, colors it by side and tilts it to the camera;
 * SetProgress fills it and Release returns it to the pool.
 */
using System;
using System.Collections.Generic;
using Sh.Animations;
using Sh.Battle.DisplayController;
using Sh.Battle.View;
using Sh.UnityUI;
using Sh.UnityUI.ProgressBars;
using UnityEngine;

namespace Sh.UnityUI.LocationObjectsElements
{
	public class BattleUnitHealthBar : MonoBehaviour
	{
		/// <summary>
		/// Static and never cleared, keyed by skeleton name plus local scale, so each pair reads
		/// its offset once.
		/// </summary>
		private static readonly Dictionary<String, Vector3> SkeletonsToAdjust = new Dictionary<String, Vector3>();

		private BaseProgressBar _progress;
		private BattleUiEffectsPool _battleUiEffectsPool;

		private Vector3 GetAdjustPosition()
		{
			var skeletonAnimComponent = gameObject.GetComponent<SkeletonAnimationComponent>();
			string key = skeletonAnimComponent.GetSkeletonName() + "_" + skeletonAnimComponent.transform.localScale;
			if (!SkeletonsToAdjust.ContainsKey(key))
			{
				SkeletonsToAdjust.Add(key, skeletonAnimComponent.GetHealthBarAdjustPosition());
			}

			return SkeletonsToAdjust[key];
		}

		public void Init(BattleUiEffectsPool uiEffectPool, Boolean enemy)
		{
			_battleUiEffectsPool = uiEffectPool;
			if (_battleUiEffectsPool == null)
			{
				return;
			}

			var progressBarFactory = _battleUiEffectsPool.GetHealthBar();
			AnchoredUiObject anchoredUiObject = progressBarFactory.GetAnchoredUiObject();
			anchoredUiObject.Init(transform, GetAdjustPosition());
			// Init without a size placed it dynamically once; from here LateUpdate uses the plain
			// anchor-plus-offset position and canvas scale.
			anchoredUiObject.IsDynamicSize = false;
			_progress = progressBarFactory.GetComponent();

			SetColor(enemy);
			
			// Pitches the bar by the main camera's x rotation so it faces the view.
			_progress.transform.rotation = Quaternion.Euler(Camera.main.transform.rotation.eulerAngles.x, 0f, 0f);
		}

		public void SetColor(Boolean enemy)
		{
			_progress.SetColor(enemy ? Palette.BattleColor.EnemyHealth : Palette.BattleColor.AllianceHealth);
		}

		public void SetProgress(Int32 max, Int32 current)
		{
			if (_progress != null)
			{
				_progress.SetProgress(max, current);
			}
		}

		public void Release()
		{
			if (_progress != null && _battleUiEffectsPool != null)
			{
				_battleUiEffectsPool.ReleaseHealthBar(_progress.gameObject);
			}

			_progress = null;
		}
	}
}
