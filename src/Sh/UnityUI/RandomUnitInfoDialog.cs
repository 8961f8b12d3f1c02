/*
 * Shows a random unit shop item. Init fills the name and description, loads the icon
 * asynchronously, and formats the potential range. It hides the buy button when the item is locked
 * for sale. The buy button is created in Awake, so GetPurchaseButton works as soon as the dialog
 * exists.
 */
using Sh.ResourceLoading.Icons;
using Sh.Settings;
using Sh.Utils;
using UnityEngine;
using UnityEngine.UI;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.UnityUI {
public class RandomUnitInfoDialog : BaseDialog, IPurchaseInfoDialog, IDialogWithBottomContent {
	[SerializeField] private Text _unitNameLabel;
	[SerializeField] private Image _unitImage;
	[SerializeField] private Text _potentialRangeLabel;
	[SerializeField] private Text _unitDescription;
	[SerializeField] private RectTransform _buyButtonHolder;

	private BuyShopGoodEntityButton _buyButton;

	protected void Awake() {
		_buyButton = Main.Instance.GuiFactory.CreateGuiInParent<BuyShopGoodEntityButton>(_buyButtonHolder);
	}

	public void Init(RandomRewardGoodEntity shopGoodEntity) {
		_unitNameLabel.text = shopGoodEntity.GetName();

		var icon = gameObject.GetComponent<RawIconLoader>();
		// Reuses an existing loader on the dialog object and adds one only if none is present.
		if (icon == null) icon = gameObject.AddComponent<RawIconLoader>();
		// The image stays hidden until the load callback reveals it, so a stale sprite is not
		// shown.
		_unitImage.gameObject.SetActive(false);

		icon.Load(_unitImage, () => {
			_unitImage.preserveAspect = true;
			_unitImage.gameObject.SetActive(true);
		}, shopGoodEntity.GetIcon());

		var unitGood = shopGoodEntity.As<RandomUnitGood>();
		var potentialRange = unitGood.GetPotentialRange();

		// Example: Min 3, Max 5 gives "3-5", while Min and Max both 4 gives just "4", each wrapped
		// in the highlight colour tag.
		var potential = potentialRange.Min == potentialRange.Max
			? string.Format("<color={0}>{1}</color>", Palette.HexString(Palette.Text.Highlited), potentialRange.Max)
			: string.Format("<color={0}>{1}-{2}</color>", Palette.HexString(Palette.Text.Highlited), potentialRange.Min, potentialRange.Max);

		_potentialRangeLabel.text = Localization.Get("LID.Random.Unit.Potential", potential);

		_unitDescription.text = shopGoodEntity.GetDescription();

		// The button object is toggled directly, so a locked item shows no buy button.
		_buyButton.gameObject.SetActive(!shopGoodEntity.LockedForSale());
	}

	public BuyShopGoodEntityButton GetPurchaseButton() {
		return _buyButton;
	}

	public void HideOnPurchase() {
		Hide(true);
	}

	public void SetCustomContent(Transform content) {
		// Custom content is not supported here; the call only logs a warning and the content is
		// not attached.
		Logger.Warning("RandomUnitInfoDialog.SetCustomContent is not implemented");
	}
}
}
