/*
 * Describes a random-resources shop item for the resource info dialog. The constructor keeps both
 * the generic reward entity, for name and description, and its RandomResourcesGood view, for the
 * count range, resource type and icon. Rarity is resolved from that resource type for the tint,
 * and sharing is disabled.
 */
using Sh.Settings;
using Sh.Utils;
using UnityEngine;

namespace Sh.UnityUI {
public class PurchaseResourceInfoProvider : IResourceInfoProvider {
	private readonly RandomRewardGoodEntity _randomRewardGood;
	private readonly RandomResourcesGood _randomResources;

	public PurchaseResourceInfoProvider(RandomRewardGoodEntity shopGoodEntity) {
		_randomRewardGood = shopGoodEntity;
		// Every count, icon and rarity member reads this view, so the entity must actually be a
		// random-resources good.
		_randomResources = shopGoodEntity.As<RandomResourcesGood>();
	}

	public string GetLocalizedName() {
		return _randomRewardGood.GetName();
	}

	public string GetLocalizedDescription(params object[] args) {
		return _randomRewardGood.GetDescription(args);
	}

	public string GetFormattedCount() {
		// Shows the possible range, prefixed with "x", rather than a single amount.
		return string.Format("x{0}", _randomResources.GetFormattedRangeCount());
	}

	public string YouGetDescription() {
		return string.Empty;
	}

	public bool HasValuableCount() {
		var count = _randomResources.GetCount();
		return count > 0;
	}

	public Sprite GetIcon() {
		var resourceType = _randomResources.GetResourceType();
		return Main.Instance.SpriteStorages.ResourceIcons.GetQuantityResourceSprite(resourceType);
	}

	public float GetIconScale() {
		return 1;
	}

	public bool IsChangeColorNeeded() {
		return GetResourceRarity() != null;
	}

	public Color GetColor() {
		return RarityColors.GetColor(GetResourceRarity().GetValueOrDefault(), SlotColorType.Resources);
	}

	/// <summary>
	/// Looked up on each call, so IsChangeColorNeeded and GetColor each query the rarity again.
	/// </summary>
	private Rarity? GetResourceRarity() {
		return DataHelper.GetResourceRarity(_randomResources.GetResourceType());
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
