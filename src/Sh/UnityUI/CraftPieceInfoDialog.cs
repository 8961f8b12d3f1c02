/*
 * Info dialog for a craft piece. Init(CraftPiece) fills its name, descriptions, ability and rarity
 * visuals, then hides the buttons and custom content. The shop overload builds on it and then
 * shows the buy button and the count. The buy button is created once in Awake. SetCustomContent
 * lets callers add their own content below.
 */
using Sh.Settings;
using static Sh.Settings.CraftRules.Types;
using Sh.Storage;
using Sh.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    public class CraftPieceInfoDialog : BaseDialog, IPurchaseInfoDialog, IDialogWithBottomContent
    {
        #region Properties

        [SerializeField] private Image _craftPieceSlotBackgroundImage;
        [SerializeField] private Image _craftPieceSlotIconImage;
        [SerializeField] private Image _craftPieceRarityImage;
        [SerializeField] private Text _craftPieceRarityDescriptionLabel;
        [SerializeField] private Text _craftPieceName;
        [SerializeField] private Text _craftPieceShortDescription;
        [SerializeField] private Text _craftPieceDescription;
        [SerializeField] private AbilityDescription _craftPieceAbilityDescription;

        [SerializeField] private RectTransform _buttonsTransform;

        [SerializeField] private Button _disenchantButton;

        [SerializeField] private RectTransform _buyButtonHolder;

        [SerializeField] private GameObject _countHolder;
        [SerializeField] private Text _countLabel;

        [SerializeField] private RectTransform _customContentHolder;
        #endregion

        #region Fields

        private BuyShopGoodEntityButton _buyButton;
        #endregion

        #region Event & Delegates

        protected void Awake()
        {
            // Created once per dialog instance and handed out through GetPurchaseButton.
            _buyButton = Main.Instance.GuiFactory.CreateGuiInParent<BuyShopGoodEntityButton>(_buyButtonHolder);
            _countHolder.SetActive(false);
        }
        #endregion

        #region Functions

        public void Init(StoredCraftPiece craftPiece)
        {
            // Both overloads for stored pieces use only the piece's description data.
            Init(craftPiece.Description);
        }

        public void InitWithoutButtons(StoredCraftPiece craftPiece)
        {
            Init(craftPiece.Description);
        }

        public void Init(CraftPiece craftPiece)
        {
            _craftPieceName.text = Localization.Get(craftPiece.Name);

            if (!string.IsNullOrEmpty(craftPiece.ShortDescription))
            {
                _craftPieceShortDescription.text = Localization.Get(craftPiece.ShortDescription);
            }
            else
                _craftPieceShortDescription.gameObject.SetActive(false);

            // A non-empty how-to-get text only decides whether the block is shown; the text
            // displayed is a fixed localized key, not that field's value.
            if (!string.IsNullOrEmpty(craftPiece.HowToGetDescription))
                _craftPieceDescription.text = Localization.Get("LID.Piece.GetDescr.Uncompleted");
            else
                _craftPieceDescription.gameObject.SetActive(false);

            // The ability is looked up only when the piece has an additional ability id; otherwise
            // null is passed to the description check.
            var ability = craftPiece.HasAdditionalAbilityId ? DataHelper.AbilityData.GetAbilityById(craftPiece.AdditionalAbilityId) : null;
            if (AbilityDescription.AbilityHasDescription(ability))
            {
                _craftPieceAbilityDescription.InitWithAbility(ability);
            }
            else
            {
                _craftPieceAbilityDescription.gameObject.SetActive(false);
            }

            // One rarity gives three colors: Inventory for the slot background, Reward for the
            // rarity badge and Text for the rarity label.
            _craftPieceSlotBackgroundImage.color = RarityColors.GetColor(craftPiece.Rarity, SlotColorType.Inventory);
            _craftPieceSlotIconImage.sprite = Main.Instance.ResourcesManager.Icons.Get(craftPiece.Icon);
            _craftPieceSlotIconImage.SetNativeSize();
            _craftPieceRarityImage.color = RarityColors.GetColor(craftPiece.Rarity, SlotColorType.Reward);
            _craftPieceRarityDescriptionLabel.text = ChestRewardEquipment.GetLocalizedEquipmentDescription(craftPiece.Rarity);
            _craftPieceRarityDescriptionLabel.color = RarityColors.GetColor(craftPiece.Rarity, SlotColorType.Text);

            // Buttons and custom content start hidden; the shop overload and SetCustomContent turn
            // their parts back on.
            _buttonsTransform.gameObject.SetActive(false);
            _customContentHolder.gameObject.SetActive(false);
        }

        public void OnDisenchantClicked()
        {
        }

        public void Init(CraftPieceGoodEntity shopGoodEntity)
        {
            // The shop entity's candidate piece fills the shared fields first; the code below then
            // turns on the purchase parts.
            Init(shopGoodEntity.GetStoredCraftPieceCandidate());

            // The holder's parent is activated as well as the holder, since the holder stays
            // hidden while its parent is inactive.
            _buyButtonHolder.transform.parent.gameObject.SetActive(true);
            _disenchantButton.gameObject.SetActive(false);
            _buyButtonHolder.gameObject.SetActive(true);

            _countHolder.gameObject.SetActive(true);
            // A count of 5 shows as "x5".
            _countLabel.text = string.Format("x{0}", shopGoodEntity.GetCount());
        }

        public BuyShopGoodEntityButton GetPurchaseButton()
        {
            return _buyButton;
        }

        public void HideOnPurchase()
        {
            Hide(true);
        }

        public void SetCustomContent(Transform content)
        {
            _customContentHolder.gameObject.SetActive(true);
            // Passing false makes the content take the holder's local layout instead of keeping
            // its world position.
            content.SetParent(_customContentHolder, false);
        }

        #endregion
    }
}
