/*
 * Lowers the Spine update rate of one object while the camera is zoomed out, polling every
 * real-time second after a random start delay of up to 1 s so many instances spread their work. It
 * removes itself when the object has no SkeletonAnimation or no game location exists, and clears
 * the custom rate when destroyed.
 */
using Spine.Unity;
using UnityEngine;
using System;
using System.Collections;
using Sh.Utils.Log;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.Animations {

	[DisallowMultipleComponent]
	public class SkeletonAnimationFramerateController : MonoBehaviour {

		private SkeletonAnimation _animation;
		private float _lastZoomFactor;

		protected void Start() {
			_animation = GetComponent<SkeletonAnimation>();
			StartCoroutine(RefreshCoroutine());
		}

		private IEnumerator RefreshCoroutine() {
			RefreshFramerate();
			yield return new WaitForSeconds(UnityEngine.Random.Range(0f, 1f));
			while (true) {
				yield return new WaitForSecondsRealtime(1f);
				RefreshFramerate();
			}
		}

		private void OnDestroy() {
			if (_animation != null) {
				_animation.SetCustomFrameRate(null);
			}
		}

		private void RefreshFramerate() {
			if (_animation == null) {
				Logger.Warning("SkeletonAnimationFramerateController.RefreshFramerate no animation");
				Destroy(this);
				return;
			}

			if (!Game.LocationExists()) {
				Logger.Warning("SkeletonAnimationFramerateController.RefreshFramerate no game");
				Destroy(this);
				return;
			}

			// Clamped to 0..1; an unchanged value skips the update.
			var zoomFactor = Mathf.Max(0, Mathf.Min(1, Game.Instance.CameraNavigator.CurrentZoomInFactor()));
			if (Math.Abs(_lastZoomFactor - zoomFactor) < Single.Epsilon) {
				return;
			}
			_lastZoomFactor = zoomFactor;

			var maxFramerate = DeviceUtils.GraphicsQuality != GraphicsQuality.Low ? 30 : 15;
			float? framerateInt = null;
			// Below 0.3 the frame interval is interpolated from 1/maxFramerate to
			// 1/targetFrameRate, e.g. max 30, target 60, zoom 0.15 gives 1/0.025 = 40; from 0.3
			// up, null clears the custom rate.
			if (zoomFactor < 0.3f) {
				var normalizedZoom = zoomFactor / 0.3f;
				//increase framerate(decrease framerateInt) when zoom decreases
				framerateInt = 1 / Mathf.Lerp(1f / maxFramerate, 1f / Application.targetFrameRate, normalizedZoom);
			}
			_animation.SetCustomFrameRate(framerateInt);
		}

	}
}
