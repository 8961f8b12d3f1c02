/*
 * Steps a spinner through _circlesCount evenly spaced rotations from a random start, one step
 * every _delay seconds.
 */
using UnityEngine;

namespace Sh
{
	public class ThrobberRotation : MonoBehaviour
	{
		[SerializeField]
		private int _circlesCount = 12;

		[SerializeField]
		private float _delay = 0.1f;

		private float _storedTime;

		private int _currentCircle;

		private void Awake()
		{
			_currentCircle = Random.Range(0, _circlesCount - 1);
			UpdateRotation();
		}

		private void Update()
		{
			_storedTime += Time.deltaTime;
			// Catches up several steps in a long frame; for example, a delay of 0.1 and a 0.25 s
			// frame advance two steps and keep 0.05.
			while (_storedTime > _delay)
			{
				_currentCircle++;
				_currentCircle = ((_currentCircle < _circlesCount) ? _currentCircle : 0);
				UpdateRotation();
				_storedTime -= _delay;
			}
		}

		private void UpdateRotation()
		{
			// Step 3 of 12 gives -90 degrees about z.
			base.transform.rotation = Quaternion.Euler(0f, 0f, -360f * (float)_currentCircle / (float)_circlesCount);
		}
	}
}
