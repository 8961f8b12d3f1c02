/*
 * Shows details of a random equipment item offered for purchase and plays its purchase animation.
 * Awake creates the buy button inside its holder. Init fills in the slot, name, description,
 * rarity colours and one required stat range from an IRandomEquipmentViewData. After a purchase,
 * AnimateAndCompletePurchase keeps the bought item and starts the clip, and CompleteAnimation
 * hides the dialog and opens an ItemsInfoDialog for that item.
 */
namespace Sh.UnityUI
{
	using System.Linq;
	using Sh.Storage;
	using Sh.Utils;
	using UnityEngine;
	using UnityEngine.UI;

	public class RandomEquipmentInfoDialog : BaseDialog, IPurchaseInfoDialog, IDialogWithBottomContent
	{
		[SerializeField]
		private Text _equipmentNameLabel;

		[SerializeField]
		private Image _rarityTapeImage;

		[SerializeField]
		private Text _rarityDescriptionLabel;

		[SerializeField]
		private Text _equipmentDescriptionLabel;

		[SerializeField]
		private GameObject _requiredStatPanel;

		[SerializeField]
		private Image _statImage;

		[SerializeField]
		private Text _statValueRangeLabel;

		[SerializeField]
		private RandomEquipmentSlot _randomEquipmentSlot;

		[SerializeField]
		private RectTransform _buyButtonHolder;

		[SerializeField]
		private Animation _animation;

		[SerializeField]
		private GameObject _gemstoneSlotsPanel;

		[SerializeField]
		private Text _gemstoneSlotsLabel;

		[SerializeField]
		private GameObject _bottomContent;

		[SerializeField]
		private Image _frameImage;

		private StoredItem _storedItem;

		private BuyShopGoodEntityButton _buyButton;

		protected void Awake()
		{
			this._buyButton = Main.Instance.GuiFactory.CreateGuiInParent<BuyShopGoodEntityButton>(this._buyButtonHolder);
		}

		public void Init(IRandomEquipmentViewData equipment)
		{
			this._randomEquipmentSlot.Init(equipment.GetRarity(), equipment.GetIcon(), false, true);

			this._equipmentNameLabel.text = equipment.GetName();

			this._equipmentDescriptionLabel.text = equipment.GetDescription();

			var rarityColor = RarityColors.GetColor(equipment.GetRarity());
            this._frameImage.color = rarityColor;
			this._rarityTapeImage.color = rarityColor;
			this._rarityDescriptionLabel.text = equipment.GetRarityDescription();

			var requiredRandomStat = equipment.GetRequiredStatRanges();
			// Only one stat is shown, the first entry the dictionary enumerates; an empty
			// dictionary hides the panel.
			if (requiredRandomStat.Count == 0)
			{
				this._requiredStatPanel.SetActive(false);
			}
			else
			{
				var kvp = requiredRandomStat.First();
				var stat = kvp.Key;
				var valueRange = kvp.Value;

				this._requiredStatPanel.SetActive(true);
				this._statImage.sprite = Main.Instance.SpriteStorages.UnitStatIcons.GetSpriteByStat(stat);
				// Both bounds are always printed, so a fixed value of 12 appears as "12-12".
				this._statValueRangeLabel.text = string.Format("{0}-{1}", StringUtils.FormatInt(valueRange.Min),
				                                               StringUtils.FormatInt(valueRange.Max));
			}

			// The holder's parent is always shown, while the holder itself is hidden for items
			// locked for sale, such as commander path data.
			this._buyButtonHolder.transform.parent.gameObject.SetActive(true);
            this._buyButtonHolder.gameObject.SetActive(!equipment.LockedForSale());
		}

		public BuyShopGoodEntityButton GetPurchaseButton()
		{
			return this._buyButton;
		}

		public void HideOnPurchase()
		{
			this.Hide(true);
		}

		public void AnimateAndCompletePurchase(StoredItem storedItem)
		{
			this._storedItem = storedItem;
			// Without a "RandomEquipment" clip nothing plays, but the item is still stored for
			// CompleteAnimation.
			var animationData = this._animation["RandomEquipment"];

			if (animationData != null)
			{
				this._animation.Play("RandomEquipment");
			}
		}

		public void CompleteAnimation()
		{
			this.Hide(false);

			// Without a stored item, for example before any purchase, this only hides the dialog.
			if (this._storedItem == null)
			{
				return;
			}

			var itemsInfoDialog = Main.Instance.GuiManager.ShowDialog<ItemsInfoDialog>();
			itemsInfoDialog.Init(this._storedItem, true, false);
		}

		public override bool IsModal()
		{
			return !this._buyButton.IsInteractable();
		}

		public void SetCustomContent(Transform content)
		{
			// Passing false keeps the content's local position, rotation and scale, so it is laid
			// out relative to the bottom area.
			content.SetParent(this._bottomContent.transform, false);
		}
	}
}
