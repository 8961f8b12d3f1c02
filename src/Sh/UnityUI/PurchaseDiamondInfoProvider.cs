/*
 * Describes a diamond shop item for the resource info dialog. Name, description and count come
 * from the shop entity, and the icon is always the diamond quantity sprite. There is no tint and
 * no share button.
 */
using Sh.Settings;
using UnityEngine;

namespace Sh.UnityUI {
public class PurchaseDiamondInfoProvider : IResourceInfoProvider {
	private readonly DiamondGoodEntity _shopGood;

	public PurchaseDiamondInfoProvider(DiamondGoodEntity shopGoodEntity) {
		_shopGood = shopGoodEntity;
	}

	public string GetLocalizedName() {
		return _shopGood.GetLocalizedName();
	}

	public string GetLocalizedDescription(params object[] args) {
		return _shopGood.GetLocalizedDescription(args);
	}

	public string GetFormattedCount() {
		// Example: a count of 500 is shown as "x500".
		return string.Format("x{0}", _shopGood.GetCount());
	}

	public string YouGetDescription() {
		return string.Empty;
	}

	/// <summary>
	/// A count of zero or less hides the count label in the dialog.
	/// </summary>
	public bool HasValuableCount() {
		return _shopGood.GetCount() > 0;
	}

	public Sprite GetIcon() {
		return Main.Instance.SpriteStorages.ResourceIcons.GetQuantityResourceSprite(ResourceType.DIAMOND);
	}

	public float GetIconScale() {
		return 1;
	}

	public bool IsChangeColorNeeded() {
		return false;
	}

	public Color GetColor() {
		// Returns transparent black; the dialog only reads the colour when IsChangeColorNeeded is
		// true, and here it is false.
		return default(Color);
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
