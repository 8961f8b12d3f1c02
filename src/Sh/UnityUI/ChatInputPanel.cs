using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
	/// <summary>
	/// The chat's text field with its send button; it moves up over the on-screen keyboard.
	/// </summary>
	public class ChatInputPanel : MonoBehaviour
	{
		[SerializeField] private InputField _inputField;
		[SerializeField] private Button _sendButton;

		public RectTransform RectTransform
		{
			get { return (RectTransform)transform; }
		}

		/// <summary>
		/// Sending is offered only for text with more than white space.
		/// </summary>
		public void TextChanged(string text)
		{
			_sendButton.interactable = !string.IsNullOrEmpty(text) && text.Trim().Length > 0;
		}

		public void SetVisibility(bool show, bool setFocus)
		{
			_inputField.gameObject.SetActive(show);
			if (show && setFocus)
			{
				_inputField.ActivateInputField();
			}
			else if (!show)
			{
				_inputField.DeactivateInputField();
			}
		}

		/// <summary>
		/// Places the panel right above the keyboard area (given in screen pixels); a zero area puts
		/// it back at the bottom.
		/// </summary>
		public void UpdateNativeRect(Rect keyboardArea)
		{
			float scale = RectTransform.lossyScale.y;
			float height = scale > 0f ? keyboardArea.height / scale : 0f;
			RectTransform.anchoredPosition = new Vector2(RectTransform.anchoredPosition.x, height);
		}

		public string GetText()
		{
			return _inputField.text;
		}

		public void SetText(string text)
		{
			_inputField.text = text;
		}

		public void SetCharacterLimit(int limit)
		{
			_inputField.characterLimit = limit;
		}
	}
}
