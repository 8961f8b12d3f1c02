/*
 * Describes a single resource value, such as a clan distribution share, in the resource info
 * dialog. The resource's description entry is read at construction for the name; the text
 * description, icon, scale and rarity colour are resolved by resource type. Sharing opens the
 * share-to-chat dialog restricted to the clan, with type and amount.
 */
using Sh.Settings;
using Sh.Utils;

namespace Sh.UnityUI {
public class DistributeClanResourcesInfoProvider : IResourceInfoProvider {
	private readonly global::Sh.Settings.Resources.Types.ResourceValue _resource;
	private readonly ResourceDescription _description;

	public DistributeClanResourcesInfoProvider(global::Sh.Settings.Resources.Types.ResourceValue resource) {
		_resource = resource;
		// Cached for the name only; GetLocalizedDescription looks the description up again by
		// type.
		_description = DataHelper.GetResourceDescription(_resource.Type);
	}

	public string GetLocalizedName() {
		return Localization.Get(_description.Name);
	}

	public string GetLocalizedDescription(params object[] args) {
		return Localization.Get(DataHelper.GetResourceDescription(_resource.Type).Description, args);
	}

	public string GetFormattedCount() {
		return _resource.Value.ToString();
	}

	public string YouGetDescription() {
		return string.Empty;
	}

	public bool HasValuableCount() {
		// Zero or negative amounts make the dialog hide the count label.
		return _resource.Value > 0;
	}

	public UnityEngine.Sprite GetIcon() {
		return Main.Instance.SpriteStorages.ResourceIcons.GetQuantityResourceSprite(_resource.Type);
	}

	public float GetIconScale() {
		// Resource types flagged as having an enlarged quantity sprite are drawn at 1.25×, and all
		// others at 1.
		return !_resource.Type.HasIncreasedQuantityResourceSprite() ? 1 : 1.25f;
	}

	public bool IsChangeColorNeeded() {
		// Only resources with a rarity get a tinted background. GetColor still falls back to
		// COMMON, so it never fails on a resource without one.
		return DataHelper.GetResourceRarity(_resource.Type) != null;
	}

	public UnityEngine.Color GetColor() {
		var rarity = DataHelper.GetResourceRarity(_resource.Type) ?? Rarity.COMMON;
		return RarityColors.GetColor(rarity, SlotColorType.Inventory);
	}

	public bool HasShareButton() {
		return true;
	}

	public void HandleShareClick() {
		var dialog = Main.Instance.GuiManager.ShowDialog<Dialogs.ShareToChat.ShareToChatDialog>();
		// The share controller receives the resource type and amount rather than the whole value
		// object.
		var controller = new Dialogs.ShareToChat.ShareResourceController(_resource.Type, _resource.Value, Dialogs.ShareToChat.ShareToChatDialogButtons.OnlyToClan);
		dialog.Init(controller);
	}

	public bool NeedReplaceGetDescription() {
		return false;
	}
}
}
