using System;
using UnityEngine;

namespace Sh.UnityUI
{
	/// <summary>
	/// Put on a purchase dialog's buy button: a click runs the good's purchase, and a purchase that
	/// went through hides the dialog.
	/// </summary>
	public class BuyShopGoodEntityComponent : MonoBehaviour
	{
		private Func<bool> _purchase;
		private IPurchaseInfoDialog _dialog;

		public void Init(Func<bool> purchase, IPurchaseInfoDialog dialog)
		{
			_purchase = purchase;
			_dialog = dialog;
			var button = GetComponent<BuyShopGoodEntityButton>();
			button.onClick.RemoveListener(OnClick);
			button.onClick.AddListener(OnClick);
		}

		protected virtual void OnClick()
		{
			if (_purchase())
			{
				_dialog.HideOnPurchase();
			}
		}
	}
}
