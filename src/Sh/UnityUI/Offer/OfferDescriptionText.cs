/*
 * Places one description text into the scheme grid. Init sets the text and alignment, moves the
 * holder into the grid cell at the place's upper-left position, and sizes it to cover the whole
 * place.
 */
using static Sh.Settings.OfferWindowScheme.Types;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Offer
{
	public class OfferDescriptionText : MonoBehaviour
	{
		[SerializeField] OfferSchemeGrid _grid;
		[SerializeField] RectTransform _textHolder;
		[SerializeField] Text _textLabbel;

		public void Clear()
		{
			_textLabbel.text = string.Empty;
		}

		public void Init(TextScheme descriptionScheme)
		{
			// The scheme's Text is used as a localization key.
			Init(descriptionScheme, Localization.Get(descriptionScheme.Text));
		}

		public void Init(TextScheme descriptionScheme, string localizedText)
		{
			_textLabbel.text = localizedText;
			// The scheme's anchor is cast straight to Unity's TextAnchor, so the two enums must
			// share numeric values.
			_textLabbel.alignment = (UnityEngine.TextAnchor) descriptionScheme.Anchor;
			_textHolder.SetParent(_grid.GetCell(descriptionScheme.Place.Size, descriptionScheme.Place.UpperLeftPosition), false);
			_textHolder.anchoredPosition = Vector2.zero;
			_textHolder.sizeDelta = _grid.GetSizeDelta(descriptionScheme.Place);
		}

		public void Show()
		{
			_textHolder.gameObject.SetActive(true);
		}
	}
}
