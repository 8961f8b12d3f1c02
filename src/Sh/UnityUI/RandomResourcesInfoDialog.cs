/*
 * Shows one item described by an IResourceInfoProvider, used for purchases and for clan reward
 * distribution. Init copies the provider's text, icon, tint, scale and count into the views. It
 * then hides the bottom block, the buy button and the custom content. Afterwards a caller opts
 * into one bottom section through ShowPurchaseButton, CreateDistributeClanRewardContent or
 * SetCustomContent, each of which turns the bottom block back on. The provider is kept so the
 * share button can call back into it.
 */
using Sh.Settings;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI {
public class RandomResourcesInfoDialog : BaseDialog, IPurchaseInfoDialog, IDistributeClanRewardInfoDialog, IDialogWithBottomContent {
	[SerializeField] private Text _resourcesNameLabel;
	[SerializeField] private Image _resourceImage;

	[SerializeField] private Text _resourcesValueLabel;
	[SerializeField] private Text _resourceDescriptionLabel;
	[SerializeField] private Image _backgroundImage;

	[SerializeField] private VerticalLayoutGroup _bottomBlock;
	[SerializeField] private RectTransform _buyButtonHolder;
	[SerializeField] private Palette.Text _highlitedTextColor;

	[SerializeField, Header("Distribute clan reward")]
	private GameObject _youGetDescriptionLabel;

	[SerializeField] private LayoutGroup _shortDescriptionLayout;
	[SerializeField] private DistributeClanRewardInfoContent _distributeClanRewardContentPrefab;
	[SerializeField] private RectTransform _distributeClanRewardTransform;
	[SerializeField] private Text _youGetLabel;

	[SerializeField] private GameObject _shareButton;

	[SerializeField] private RectTransform _customContentHolder;

	private BuyShopGoodEntityButton _buyButton;
	/// <summary>
	/// Kept after Init only for OnShareClick.
	/// </summary>
	private IResourceInfoProvider _info;

	protected void Awake() {
		// Created in Awake, so GetPurchaseButton returns a button even before Init or
		// ShowPurchaseButton.
		_buyButton = Main.Instance.GuiFactory.CreateGuiInParent<BuyShopGoodEntityButton>(_buyButtonHolder);
	}

	public void Init(IResourceInfoProvider info) {
		_info = info;

		_resourcesNameLabel.text = info.GetLocalizedName();
		// The hex string of the highlight colour is passed as the first format argument of the
		// localized description.
		_resourceDescriptionLabel.text = info.GetLocalizedDescription(Palette.HexString(_highlitedTextColor));

		_resourceImage.sprite = info.GetIcon();
		_resourceImage.preserveAspect = true;

		// Without a tint the background keeps the colour it already had.
		if (info.IsChangeColorNeeded()) {
			_backgroundImage.color = info.GetColor();
		}

		// Only providers that ask for it overwrite the you-get label; otherwise the label keeps
		// its existing text.
		if (info.NeedReplaceGetDescription()) {
			_youGetLabel.text = info.YouGetDescription();
		}

		var scale = info.GetIconScale();
		_resourceImage.transform.localScale = new Vector3(scale, scale, scale);

		var value = info.GetFormattedCount();
		// A non-valuable count hides both the value label and the you-get label, though the count
		// string is still computed.
		if (info.HasValuableCount()) {
			_resourcesValueLabel.text = value;
		} else {
			_resourcesValueLabel.gameObject.SetActive(false);
			_youGetLabel.gameObject.SetActive(false);
		}

		// Init resets the bottom section, so the opt-in methods must be called after Init or their
		// changes are undone.
		_bottomBlock.gameObject.SetActive(false);
		_buyButtonHolder.gameObject.SetActive(false);

		_shareButton.SetActive(info.HasShareButton());

		_customContentHolder.gameObject.SetActive(false);
	}

	public void ShowPurchaseButton() {
		_buyButtonHolder.gameObject.SetActive(true);
		_bottomBlock.gameObject.SetActive(true);
	}

	public BuyShopGoodEntityButton GetPurchaseButton() {
		return _buyButton;
	}

	public void HideOnPurchase() {
		Hide(true);
	}

	public DistributeClanRewardInfoContent CreateDistributeClanRewardContent() {
		_bottomBlock.gameObject.SetActive(true);
		_distributeClanRewardTransform.gameObject.SetActive(true);
		_youGetDescriptionLabel.SetActive(false);
		// Removes the top padding of the short description layout while the distribution content
		// is shown.
		_shortDescriptionLayout.padding.top = 0;
		// The new content is parented without keeping its world position, so it takes the
		// container's layout; the caller fills in the returned instance.
		return UnityEngine.Object.Instantiate(_distributeClanRewardContentPrefab, _distributeClanRewardTransform, false);
	}

	public void HideAfterDistribute() {
		Hide(true);
	}

	public void OnShareClick() {
		_info.HandleShareClick();
	}

	/// <summary>
	/// Places the dialog at its anchor by zeroing its anchored position.
	/// </summary>
	public void SetCentered() {
		((RectTransform) transform).anchoredPosition = Vector2.zero;
	}

	public void SetCustomContent(Transform content) {
		_bottomBlock.gameObject.SetActive(true);
		_customContentHolder.gameObject.SetActive(true);
		// Passing false keeps the content's local layout values under the holder.
		content.SetParent(_customContentHolder.transform, false);
		// Custom content replaces both the purchase and the distribution sections.
		_buyButtonHolder.transform.gameObject.SetActive(false);

		_distributeClanRewardTransform.gameObject.SetActive(false);
		_youGetDescriptionLabel.SetActive(false);
	}
}
}
