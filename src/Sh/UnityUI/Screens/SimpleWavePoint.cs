/*
 * One zone marker that swaps its sprite by state and eases its rect size toward the new sprite's
 * native size over frames.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Screens
{
	public class SimpleWavePoint : MonoBehaviour, IWavePointView
	{
		[SerializeField] private Image _pointImage;
		[SerializeField] private Sprite _next;
		[SerializeField] private Sprite _current;
		[SerializeField] private Sprite _passed;

		private const float _timeScale = 4f;
		/// <summary>
		/// Distance in size units at which Update stops lerping and snaps, since lerp alone only
		/// approaches the target.
		/// </summary>
		private const float _scaleDelta = 1f;

		private Vector2 _targetSize;
		private bool _scaleInProgress;
		private RectTransform _pointRectTransform;

		public int WaveNum { get; private set; }

		public void Init(int waveNum)
		{
			WaveNum = waveNum;
			_pointRectTransform = _pointImage.transform as RectTransform;
		}
		
		public void SetState(WavePointState state)
		{
			switch (state)
			{
				case WavePointState.Next:
					_pointImage.sprite = _next;
					break;
				case WavePointState.Current:
					_pointImage.sprite = _current;
					break;
				case WavePointState.Passed:
					_pointImage.sprite = _passed;
					break;
				default:
					// Any other state, such as Unavailable, clears the sprite.
					_pointImage.sprite = null;
					break;
			}
			
			_scaleInProgress = true;
			// SetNativeSize is applied only to read the new size, then the old size is restored so
			// Update can animate from it instead of jumping.
			var originalSize = _pointRectTransform.sizeDelta;
			_pointImage.SetNativeSize();
			_targetSize = _pointRectTransform.sizeDelta;
			_pointRectTransform.sizeDelta = originalSize;
		}

		public void Destroy()
		{
			Destroy(gameObject);
		}

		private void Update()
		{
			if (!_scaleInProgress)
			{
				return;
			}

			if ((_pointRectTransform.sizeDelta - _targetSize).magnitude > _scaleDelta)
			{
				_pointRectTransform.sizeDelta = Vector2.Lerp(_pointRectTransform.sizeDelta, _targetSize, Time.deltaTime * _timeScale);
			}
			else
			{
				_pointRectTransform.sizeDelta = _targetSize;
				_scaleInProgress = false;
			}
		}
	}
}
