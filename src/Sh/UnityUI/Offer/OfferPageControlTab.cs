using System;
using Sh.Offers;
using UnityEngine;

namespace Sh.UnityUI.Offer
{
	/// <summary>
	/// One tab of the offer dialog: the offer shows itself in it, a click selects it, and the
	/// selected look is switched by the dialog.
	/// </summary>
	public class OfferPageControlTab : MonoBehaviour
	{
		[SerializeField] GameObject _selected;

		Action<OfferPageControlTab> _onSelect;

		public IOfferPageContent Offer { get; private set; }

		public void Init(IOfferPageContent offer, Action<OfferPageControlTab> onSelect)
		{
			Offer = offer;
			_onSelect = onSelect;
			offer.ShowInTab(this);
		}

		public void Select()
		{
			_selected.SetActive(true);
		}

		public void Deselect()
		{
			_selected.SetActive(false);
		}

		public void OnClick()
		{
			if (_onSelect != null) _onSelect(this);
		}
	}
}
