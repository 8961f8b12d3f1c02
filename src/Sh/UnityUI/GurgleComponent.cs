/*
 * Plays a looping pulse on a GameObject's scale. The static helpers add or enable the component,
 * or disable it and reset the scale to one. OnEnable starts a single coroutine and OnDisable stops
 * it, since disabling a component alone does not stop its coroutines.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Sh.UnityUI
{
	public class GurgleComponent : MonoBehaviour
	{
		private IEnumerator _coroutine;

		public static void SetEnabled(GameObject target, Boolean value)
		{
			if (value)
			{
				Enable(target);
			}
			else
			{
				Disable(target);
			}
		}

		public static void Enable(GameObject target)
		{
			if (target == null)
			{
				return;
			}

			GurgleComponent component = target.GetComponent<GurgleComponent>();
			if (component == null)
			{
				component = target.AddComponent<GurgleComponent>();
			}

			component.enabled = true;
		}

		public static void Disable(GameObject target)
		{
			if (target == null)
			{
				return;
			}

			GurgleComponent component = target.GetComponent<GurgleComponent>();
			if (component != null)
			{
				component.enabled = false;
				target.transform.localScale = Vector3.one;
			}
		}

		protected void OnEnable()
		{
			if (_coroutine != null)
			{
				return;
			}

			_coroutine = PlayGurgleAnimation();
			StartCoroutine(_coroutine);
		}

		private void OnDisable()
		{
			if (_coroutine != null)
			{
				StopCoroutine(_coroutine);
				_coroutine = null;
			}
		}

		/// <summary>
		/// Each cycle waits 0.5 s, grows x and y to 1.1 over 0.25 s with a t*t ease, shrinks back
		/// over 0.25 s through a square-root curve, then waits 0.5 s: about 1.5 s per pulse.
		/// </summary>
		private IEnumerator PlayGurgleAnimation()
		{
			Vector3 original = Vector3.one;
			Vector3 scaled = new Vector3(1.1f, 1.1f, 1.0f);

			Single duration = 0.25f;
			while (true)
			{
				yield return new WaitForSeconds(0.5f);
				Single currentDuration = duration;
				while (currentDuration >= 0.0f)
				{
					Single t = 1 - (currentDuration / duration);
					transform.localScale = Vector3.Lerp(original, scaled, t * t);
					currentDuration -= Time.deltaTime;
					yield return null;
				}

				currentDuration = duration;
				while (currentDuration >= 0.0f)
				{
					Single t = currentDuration / duration;
					transform.localScale = Vector3.Lerp(original, scaled, Mathf.Sqrt(t));
					currentDuration -= Time.deltaTime;
					yield return null;
				}

				yield return new WaitForSeconds(0.5f);
			}
		}
	}
}
