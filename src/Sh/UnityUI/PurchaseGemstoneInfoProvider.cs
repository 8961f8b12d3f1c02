/*
 * Describes a random gemstone shop item for the resource info dialog. Name, description and count
 * come from the shop entity, and the icon is the shared generic gemstone sprite. The background is
 * tinted only when the item has a rarity, and sharing is disabled.
 */
using Sh.Settings;
using Sh.Utils;
using UnityEngine;

namespace Sh.UnityUI {
public class PurchaseGemstoneInfoProvider : IResourceInfoProvider {
	private readonly RandomRewardGoodEntity _shopGood;

	public PurchaseGemstoneInfoProvider(RandomRewardGoodEntity shopGood) {
		_shopGood = shopGood;
	}

	public string GetLocalizedName() {
		return _shopGood.GetName();
	}

	public string GetLocalizedDescription(params object[] args) {
		return _shopGood.GetDescription(args);
	}

	public string GetFormattedCount() {
		// Example: a count of 3 is shown as "x3".
		return string.Format("x{0}", _shopGood.GetCount());
	}

	public string YouGetDescription() {
		return string.Empty;
	}

	public bool HasValuableCount() {
		// The count is always shown, even when it is zero.
		return true;
	}

	public Sprite GetIcon() {
		return Main.Instance.SpriteStorages.GenericGemstoneSprite;
	}

	public float GetIconScale() {
		return 1;
	}

	public bool IsChangeColorNeeded() {
		return _shopGood.GetFakeRarity() != null;
	}

	public Color GetColor() {
		// GetValueOrDefault avoids an exception when there is no rarity, but the dialog only
		// reaches this call when IsChangeColorNeeded found one.
		return RarityColors.GetColor(_shopGood.GetFakeRarity().GetValueOrDefault(), SlotColorType.Resources);
	}

	public bool HasShareButton() {
		return false;
	}

	public void HandleShareClick() {
	}

	public bool NeedReplaceGetDescription() {
		return false;
	}
}
}
