/*
 * Flies a copy of one UI image onto another image's place over one second, blending position, size
 * and scale while the target image stays hidden. Begin replaces any earlier animation component on
 * the page, adds a new one and hands it the copy and the target; enabling starts the coroutine.
 * Finishing or disabling shows the target again, disabling also destroys the copy, and the
 * component then removes itself.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
	public class QuestCompleteChapterAnimation : UnityEngine.MonoBehaviour
	{
		const float _duration = 1f;

		UnityEngine.RectTransform _from;
		UnityEngine.UI.Image _to;
		IEnumerator _animation;

		public static QuestCompleteChapterAnimation Begin(QuestDialog.ChapterCompletePage page, UnityEngine.UI.Image from
			, UnityEngine.UI.Image to) {
			var animation = page.Page.GetComponent<QuestCompleteChapterAnimation>();
			if (animation != null) {
				Destroy(animation);
			}
			animation = page.Page.AddComponent<QuestCompleteChapterAnimation>();
			// The copy sits beside the page and keeps the source's world position.
			animation._from = Instantiate(from, page.Page.transform.parent, true).rectTransform;
			animation._to = to;
			return animation;
		}

		public bool IsComplete() {
			return _animation == null;
		}

		public void OnEnable() {
			if (_animation == null)
			{
				_animation = AnimationRoutined();
				StartCoroutine(_animation);
			}
		}
		public void OnDisable() {
			if (_animation != null)
			{
				StopCoroutine(_animation);
				_animation = null;
				if (_to != null) {
					_to.enabled = true;
				}
			}
			if (_from != null) {
				Destroy(_from.gameObject);
				_from = null;
			}
			Destroy(this);
		}

		IEnumerator AnimationRoutined() {
			
			// Waits a frame because AddComponent runs OnEnable before Begin sets the fields.
			yield return null;
			if (_from == null || _to == null) {  
				yield break;
			}

			var firstImagePosition = _from.position;
			var secondImagePosition = _to.rectTransform.position;

			var firstImageSizeDelta = _from.sizeDelta;
			var secondImageSizeDelta = _to.rectTransform.sizeDelta;

			var firstImageScale = _from.localScale;
			var secondImageScale = _to.rectTransform.localScale;

			// The target stays hidden while the copy travels and is shown again when the copy
			// arrives or the animation stops.
			_to.enabled = false;

			float currentDuration = _duration;
			while (currentDuration >= 0)
			{
				// t rises from 0 to 1, e.g. 0.5 after half a second.
				var t = 1 - currentDuration / _duration;
				_from.position = Vector3.Lerp(firstImagePosition, secondImagePosition, t);
				_from.sizeDelta = Vector2.Lerp(firstImageSizeDelta, secondImageSizeDelta, t);
				_from.localScale = Vector3.Lerp(firstImageScale, secondImageScale, t);

				currentDuration -= Time.deltaTime;
				yield return null;
			}
			if (_to != null) {
				_to.enabled = true;
			}
			// A null coroutine makes IsComplete true.
			_animation = null;
			Destroy(this);
		}
	}
}
