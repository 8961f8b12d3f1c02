/*
 * Loads each listed map background image from the "CrusadeMap" icon. When a load finishes, the
 * image is shown and, if this object is active, faded in over half a second. Disabling the object
 * stops the fades and sets every shown image to full opacity, so no image stays half faded.
 */
using System.Collections;
using Sh.ResourceLoading.Icons;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Crusade.Components
{
	public class CrusadeMapImage : MonoBehaviour
	{
		[SerializeField]
		private MapBackImage[] _mapBackImages;

		private void Awake()
		{
			foreach (var mapBack in this._mapBackImages)
			{
				var tmp = mapBack;
				RawIconLoader.Load(mapBack.image, "CrusadeMap", () => this.OnMapIconLoaded(tmp));
			}
		}

		private void OnMapIconLoaded(MapBackImage mapBack)
		{
			mapBack.image.gameObject.SetActive(true);

			// A coroutine cannot start on an inactive object, so in that case the fade is skipped
			// and the alpha is left as it is.
			if(this.gameObject.activeInHierarchy)
			{
				mapBack.canvasGroup.alpha = 0.0f;
				this.StartCoroutine(this.FadeFromAlpha(mapBack.canvasGroup, Time.time, 0.5f));
			}
		}

		private IEnumerator FadeFromAlpha(CanvasGroup cg, float startTime, float duration)
		{
			float deltaTime;
			// Alpha is the elapsed time divided by the duration. For example, 0.25 s into a 0.5 s
			// fade gives 0.5.
			while ((deltaTime = Time.time - startTime) < duration)
			{
				cg.alpha = Mathf.Lerp(0.0f, 1.0f, deltaTime / duration);
				yield return null;
			}

			// The last frame in the loop stops short of 1, so the fade ends on exactly 1.
			cg.alpha = 1.0f;
		}

		private void OnDisable()
		{
			this.StopAllCoroutines();

			foreach (var mapBack in this._mapBackImages)
			{
				if (mapBack.image.gameObject.activeSelf)
				{
					mapBack.canvasGroup.alpha = 1.0f;
				}
			}
		}

		[System.Serializable]
		public struct MapBackImage
		{
			public Image image;
			public CanvasGroup canvasGroup;
		}
	}
}
