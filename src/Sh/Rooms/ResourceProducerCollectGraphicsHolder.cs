/*
 * Marker view for a resource producer: alpha controls visibility, a background sprite swap shows
 * overflow, and an image holds the resource icon.
 */
using UnityEngine;
using UnityEngine.UI;


namespace Sh.Rooms
{
	public class ResourceProducerCollectGraphicsHolder : MonoBehaviour
	{
		[SerializeField] private CanvasGroup _canvasGroup;
		[SerializeField] private Image _background;
		[SerializeField] private Image _resourceIcon;
		[SerializeField] private Sprite _normalBackgroundSprite;
		[SerializeField] private Sprite _overflowBackgroundSprite;
		
		public void SetVisible(bool visible)
		{
			// Visibility uses alpha, so the object stays active while it is hidden.
			_canvasGroup.alpha = (visible ? 1 : 0);
		}

		public void SetOverflow(bool overflow)
		{
			_background.sprite = (overflow ? _overflowBackgroundSprite : _normalBackgroundSprite);
		}

		public void SetResourceIcon(Sprite sprite)
		{
			_resourceIcon.sprite = sprite;
		}
	}
}
