/*
 * Room-selection view that tints its background image and plays the "TutorialRoom" animator state
 * on request.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Sh.Rooms
{
	public class SelectedRoomGraphicsHolder : MonoBehaviour
	{
		[SerializeField]
		private Image _background;

		[SerializeField]
		private Animator _animator;

		public void SetColor(Color color)
		{
			_background.color = color;
		}

		public void PlayTutorialAnimation()
		{
			_animator.Play("TutorialRoom");
		}
	}
}
