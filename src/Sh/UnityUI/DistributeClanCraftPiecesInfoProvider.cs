/*
 * Describes a craft piece and count in the resource info dialog. The constructor looks up the
 * piece once, and name, description, icon and rarity colour all come from it. Sharing opens the
 * share-to-chat dialog restricted to the clan.
 */
using Sh.Settings;
using Sh.Utils;

namespace Sh.UnityUI {
public class DistributeClanCraftPiecesInfoProvider : IResourceInfoProvider {
	private readonly CraftPiece _craftPiece;
	private readonly int _count;

	public DistributeClanCraftPiecesInfoProvider(int craftPieceId, int count) {
		// Every later member reads this lookup result, so the id must resolve to a craft piece.
		_craftPiece = DataHelper.Craft.GetCraftPiece(craftPieceId);
		_count = count;
	}

	public string GetLocalizedName() {
		return Localization.Get(_craftPiece.Name);
	}

	public string GetLocalizedDescription(params object[] args) {
		return Localization.Get(_craftPiece.ShortDescription, args);
	}

	public string GetFormattedCount() {
		return _count.ToString();
	}

	public string YouGetDescription() {
		return string.Empty;
	}

	public bool HasValuableCount() {
		// A count of zero or less makes the info dialog hide the count label.
		return _count > 0;
	}

	public UnityEngine.Sprite GetIcon() {
		return Main.Instance.ResourcesManager.Icons.Get(_craftPiece.Icon);
	}

	public float GetIconScale() {
		return 1;
	}

	public bool IsChangeColorNeeded() {
		// The background is always tinted with the piece's rarity colour from the inventory
		// palette.
		return true;
	}

	public UnityEngine.Color GetColor() {
		return RarityColors.GetColor(_craftPiece.Rarity, SlotColorType.Inventory);
	}

	public bool HasShareButton() {
		return true;
	}

	public void HandleShareClick() {
		// The dialog is shown first and then given a controller that carries the piece and count.
		var dialog = Main.Instance.GuiManager.ShowDialog<Dialogs.ShareToChat.ShareToChatDialog>();
		var controller = new Dialogs.ShareToChat.ShareCraftPieceController(_craftPiece, _count, Dialogs.ShareToChat.ShareToChatDialogButtons.OnlyToClan);
		dialog.Init(controller);
	}

	public bool NeedReplaceGetDescription() {
		return false;
	}
}
}
