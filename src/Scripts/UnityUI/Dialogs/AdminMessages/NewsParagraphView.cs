/*
 * Holds one Text label and replaces its contents with the given string.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Scripts.UnityUI.Dialogs.AdminMessages
{
	public class NewsParagraphView : MonoBehaviour
	{
		[SerializeField] private Text _text;

		public void SetText(string text)
		{
			_text.text = text;
		}
	}
}
