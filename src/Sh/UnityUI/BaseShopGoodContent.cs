using System;
using UnityEngine;

namespace Sh.UnityUI
{
	/// <summary>
	/// The content of a shop slot for one kind of good; the slot is told when the content's view
	/// has changed, to redraw its background and bonus.
	/// </summary>
	public abstract class BaseShopGoodContent : MonoBehaviour
	{
		public event Action ViewRefreshed;

		public abstract void Refresh(IShopGoodEntity shopGood);

		public abstract ShopGoodContentType GetShopGoodType();

		public abstract void RefreshContent();

		public abstract string GetLocalizedName();

		public abstract string GetLocalizedLongDescription();

		public virtual ShopGoodCommon.BackgroundStateView GetBackgroundState()
		{
			return ShopGoodCommon.BackgroundStateView.Default;
		}

		public virtual void RefreshBonusView(ShopGoodBonusViewController bonusViewController)
		{
			bonusViewController.Hide();
		}

		protected void OnRefreshView()
		{
			if (ViewRefreshed != null)
			{
				ViewRefreshed();
			}
		}
	}
}
