/*
 * Draws one wave marker whose color and size follow its state, easing the marker's scale toward
 * the target over frames. SetState picks a fixed color, green or red for upcoming waves depending
 * on the enemy flag from Init, sets the target scale and marks the animation pending. Update lerps
 * the local scale toward the target and snaps once within epsilon.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Screens
{
	public class ClanWavePoint : MonoBehaviour, IWavePointView
	{
		[SerializeField] private RectTransform _point;
		[SerializeField] private Image _pointImage;

		/// <summary>
		/// Used as the lerp fraction with deltaTime, so at 60 frames per second each frame closes
		/// about a fifteenth of the remaining gap.
		/// </summary>
		private const float _timeScale = 4;
		private static readonly Color _selectedColor = UI.UIUtils.HexToColor("f8f672");
		private static readonly Color _friendlyColor = UI.UIUtils.HexToColor("71f77f");
		private static readonly Color _hostileColor = UI.UIUtils.HexToColor("fa5b46");
		private static readonly Color _emptyColor = UI.UIUtils.HexToColor("00000066");
		private static readonly Color _passedColor = UI.UIUtils.HexToColor("7c7c7c");
		private readonly Vector3 _selectedScale = Vector3.one;
		private readonly Vector3 _defaultScale = new Vector3(0.75f, 0.75f, 0.75f);
		private Vector3 _targetScale;
		private bool _scaleInProgress;

		private bool _isEnemy;
		public int WaveNum { get; private set; }

		public void Init(int waveNum, bool isEnemy)
		{
			_isEnemy = isEnemy;
			WaveNum = waveNum;
		}

		public void SetState(WavePointState state)
		{
			// Every state except Current shrinks the point back to three quarters size.
			_targetScale = _defaultScale;
			switch (state)
			{
				case WavePointState.Next:
					_pointImage.color = _isEnemy ? _hostileColor : _friendlyColor;
					break;
				case WavePointState.Current:
					_pointImage.color = _selectedColor;
					_targetScale = _selectedScale;
					break;
				case WavePointState.Passed:
					_pointImage.color = _passedColor;
					break;
				case WavePointState.Unavailable:
					_pointImage.color = _emptyColor;
					break;
			}

			_scaleInProgress = true;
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

			// Lerp by a fraction only approaches the target, so the snap branch is what ends the
			// animation.
			if ((_point.localScale - _targetScale).magnitude > Mathf.Epsilon)
			{
				_point.localScale = Vector3.Lerp(_point.localScale, _targetScale, Time.deltaTime * _timeScale);
			}
			else
			{
				_point.localScale = _targetScale;
				_scaleInProgress = false;
			}
		}
	}
}
