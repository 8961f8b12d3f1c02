/*
 * Point marker with two settings, selected and inactive, each a size and a colour. SetSelected
 * applies one of them at once. The shrink and expand animations change only the size, never the
 * colour.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
	public class CrusadeManagementPointView : MonoBehaviour
	{
		public void SetSelected(bool selected)
		{
			var setting = selected ? _selected : _inactive;
			_rect.sizeDelta = setting.size;
			_image.color = setting.color;
		}

		public void PlayShrinkAnimation(float delay)
		{
			StartCoroutine(PlayAnimation(_selected.size, _inactive.size, delay, _animationDuration));
		}

		public void PlayExpandAnimation(float delay)
		{
			StartCoroutine(PlayAnimation(_inactive.size, _selected.size, delay, _animationDuration));
		}

		private IEnumerator PlayAnimation(Vector2 sizeFrom, Vector2 sizeTo, float delay, float duration)
		{
			// The start size is applied before the delay, so the point jumps to sizeFrom straight
			// away and only then waits.
			_rect.sizeDelta = sizeFrom;
			if (delay > 0f)
			{
				yield return new WaitForSeconds(delay);
			}

			float t = Time.time;
			// The size is interpolated by elapsed time over the whole duration, then set exactly
			// to sizeTo so the last frame ends on the target.
			while (Time.time < t + duration)
			{
				_rect.sizeDelta = Vector2.Lerp(sizeFrom, sizeTo, (Time.time - t) / duration);
				yield return null;
			}

			_rect.sizeDelta = sizeTo;
		}

		[System.Serializable]
		private struct Settings
		{
			public Color color;
			public Vector2 size;
		}

		[SerializeField] private Settings _selected;
		[SerializeField] private Settings _inactive;
		[SerializeField] private Image _image;
		[SerializeField] private RectTransform _rect;
		[SerializeField] private float _animationDuration = 1f;
	}
}
