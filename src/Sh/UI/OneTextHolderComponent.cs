/*
 * Forwards a string to one serialized UI Text component through SetText.
 */
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace Sh.UI
{
	public class OneTextHolderComponent : MonoBehaviour
	{
		[SerializeField] private Text _text;

		public void SetText(string text)
		{
			_text.text = text;
		}
	}
}
