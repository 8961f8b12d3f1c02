/*
 * Describes a card-pack reward for a resource info view: a localized title and description, the
 * card-pack sprite, a fixed tint and icon scale, and a count text built from the min and max given
 * at construction. It has no share button and keeps the default description.
 */
namespace Sh.UnityUI
{
	using UnityEngine;
	using Logger = Sh.Utils.Log.Logger;

	public class CardsPackRewardsInfoProvider : IResourceInfoProvider
	{
		private readonly int _min, _max;
		public CardsPackRewardsInfoProvider(int min, int max)
		{
			this._min = min;
			this._max = max;
		}

		public string GetLocalizedName()
		{
			return Localization.Get("LID.CardsDropInfo.Title");
		}

		public string GetLocalizedDescription(params object[] args)
		{
			return Localization.Get("LID.CardsDropInfo.Description", args);
		}

		/// <summary>
		/// Equal bounds give one number; otherwise both are joined by a hyphen, so min 2 and max 5
		/// yield FormatInt(2) + "-" + FormatInt(5).
		/// </summary>
		public string GetFormattedCount()
		{
			if (this._min == this._max)
			{
				return StringUtils.FormatInt(this._min);
			}
			return StringUtils.FormatInt(this._min) + "-" + StringUtils.FormatInt(this._max);
		}

		public string YouGetDescription()
		{
			Logger.Error("CardsPackRewardsInfoProvider.YouGetDescription not implemented");
			return string.Empty;
		}

		public bool HasValuableCount()
		{
			// False only when both bounds are zero; a range of 0 to 3 still counts as valuable.
			return !(this._max == 0 && this._min == 0);
		}

		public Sprite GetIcon()
		{
			return Main.Instance.SpriteStorages.CardsPackSprite;
		}

		public float GetIconScale()
		{
			return 0.77f;
		}

		public bool IsChangeColorNeeded()
		{
			return true;
		}

		public Color GetColor()
		{
			return new Color(0.0f, 188.0f / 255, 203.0f / 255);
		}

		public bool HasShareButton()
		{
			return false;
		}

		public void HandleShareClick()
		{
			Logger.Error("CardsPackRewardsInfoProvider.HandleShareClick not implemented");
		}

		public bool NeedReplaceGetDescription()
		{
			return false;
		}
	}
}
