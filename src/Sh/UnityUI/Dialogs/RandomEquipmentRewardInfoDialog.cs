/*
 * Shows the info dialog for a random-equipment reward, colouring the slot back, outfit image and
 * rarity tape by rarity and filling in the title and description. Awake sets the title and hides
 * the fighter stat row. Init fills in the rarity, description and frame colour. The stat row
 * appears only once SetFighterRange is called.
 */
namespace Sh.UnityUI.Dialogs
{
	using Sh.Rewards.AdditionalViews;
	using Sh.Settings;
	using Sh.UnityUI.GuiSystem;
	using Sh.Utils;
	using UnityEngine;
	using UnityEngine.UI;

	public class RandomEquipmentRewardInfoDialog : BaseDialog, IRandomEquipmentRewardDescriptionView
	{
		[SerializeField]
		private Text _titleLabel;

		[SerializeField]
		private Image _slotBack;

		[SerializeField]
		private Image _outfitImage;

		[SerializeField]
		private Image _rarityTape;

		[SerializeField]
		private Image _questionMark;

		[SerializeField]
		private Text _rarityLabel;

		[SerializeField]
		private Text _descriptionLabel;

		[SerializeField]
		private Text _fighterStatRange;

		[SerializeField]
		private GameObject _fighterStatHolder;

		[SerializeField]
		private Image _frame;

		protected void Awake()
		{
			this.SetTitle(Localization.Get("LID.RandomEquipmentRewardDialog.Title"));
			this._fighterStatHolder.SetActive(false);
		}

		public void Init(Rarity rarity, string customLocalizationLid)
		{
			this.SetRarity(rarity);
			// A null or empty custom localization id falls back to the dialog's default
			// description key.
			this.SetDescription(!string.IsNullOrEmpty(customLocalizationLid) ? Localization.Get(customLocalizationLid) : Localization.Get("LID.RandomEquipmentRewardDialog.Description"));
			this._frame.color = Palette.TaggedFrameColor(Main.Instance.GuiManager.Styles.GetCurrentStyle());
		}

		public void SetTitle(string localizedText)
		{
			this._titleLabel.text = localizedText;
		}

		public void SetRarity(Rarity rarity)
		{
			var rarityColor = RarityColors.GetColor(rarity, SlotColorType.Inventory);
			this._slotBack.color =  rarityColor;
			this._outfitImage.color = rarityColor;
			this._rarityTape.color = rarityColor;
			this._rarityLabel.text = ChestRewardEquipment.GetLocalizedEquipmentDescription(rarity);
			// The question mark takes its colour from the question-mark slot type rather than the
			// inventory colour used for the other images.
			this._questionMark.color = RarityColors.GetColor(rarity, SlotColorType.ChestRewardQuestionMark);
		}

		public void SetDescription(string description)
		{
			this._descriptionLabel.text = description;
		}

		public void SetFighterRange(int minValue, int maxValue)
		{
			this._fighterStatHolder.SetActive(true);
			
			// Equal bounds show one formatted number; otherwise it is a plain "min-max", so 3 and
			// 7 give "3-7".
			this._fighterStatRange.text = minValue != maxValue ? string.Format("{0}-{1}", minValue, maxValue) : StringUtils.FormatInt(minValue);
		}
	}	
}
