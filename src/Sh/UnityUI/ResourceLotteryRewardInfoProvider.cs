/*
 * Describes a lottery resource reward in the resource info dialog. Only the first entry of the
 * reward's resource list is read, so the list must not be empty, and any further entries are
 * ignored. The you-get label is replaced with the lottery tooltip, and there is no tint and no
 * share button.
 */
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Utils;
using UnityEngine;

namespace Sh.UnityUI {
public class ResourceLotteryRewardInfoProvider : IResourceInfoProvider {
	private readonly ResourcesReward _reward;
	private readonly ResourceType _resourceType;
	private readonly int _value;

	public ResourceLotteryRewardInfoProvider(ResourcesReward reward) {
		_reward = reward;
		// Type and amount are copied from entry 0 once at construction.
		_resourceType = _reward.Resources.ValuesList[0].Type;
		_value = _reward.Resources.ValuesList[0].Value;
	}

	public string GetLocalizedName() {
		return Localization.Get(DataHelper.GetResourceDescription(_resourceType).Name);
	}

	public string GetLocalizedDescription(params object[] args) {
		var descriptionKey = DataHelper.GetResourceDescription(_resourceType).Description;
		// Resources without a description key show an empty description instead of a localization
		// lookup.
		if (string.IsNullOrEmpty(descriptionKey))
			return string.Empty;
		return Localization.Get(descriptionKey, args);
	}

	public string GetFormattedCount() {
		return StringUtils.FormatInt(_value);
	}

	public string YouGetDescription() {
		return Localization.Get("LID.Got.Tooltip");
	}

	public bool HasValuableCount() {
		// Zero or negative amounts hide both the count label and the you-get label.
		return _value > 0;
	}

	public Sprite GetIcon() {
		return Main.Instance.SpriteStorages.ResourceIcons.GetQuantityResourceSprite(_resourceType);
	}

	public float GetIconScale() {
		return 1;
	}

	public bool IsChangeColorNeeded() {
		// No tint is applied, so GetColor is not read by the info dialog for this provider.
		return false;
	}

	public Color GetColor() {
		var rarity = DataHelper.GetResourceRarity(_resourceType) ?? Rarity.COMMON;
		return RarityColors.GetColor(rarity, SlotColorType.Inventory);
	}

	public bool HasShareButton() {
		return false;
	}

	public void HandleShareClick() {
	}

	public bool NeedReplaceGetDescription() {
		// True makes the dialog put YouGetDescription into the you-get label.
		return true;
	}
}
}
