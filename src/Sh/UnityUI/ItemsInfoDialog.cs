/*
 * Fills a dialog describing one stored item from one of four Init overloads. Each overload stores
 * the item, redraws icon, name and count through UpdateView, then decides whether the unit-name
 * row and the button block show. The overload that takes a buttons controller asks the controller,
 * button by button, whether to show it and which handler to run. SetButton wires each click so the
 * dialog closes only when that handler returns true. For clan reward distribution,
 * CreateDistributeClanRewardContent adds content under its own parent, and HideAfterDistribute
 * closes the dialog.
 */
using Sh.Storage;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    /// <summary>
    /// Describes one stored item: icon, name and count, the unit that carries it when opened from a
    /// unit, and the equipment buttons a controller decides on (each hides the dialog once its
    /// action went through).
    /// </summary>
    public class ItemsInfoDialog : BaseDialog, IDistributeClanRewardInfoDialog
    {
        [SerializeField] private Image _icon;
        [SerializeField] private Text _name;
        [SerializeField] private Text _count;
        [SerializeField] private Text _unitName;
        [SerializeField] private GameObject _buttonsRoot;
        [SerializeField] private Button _changeButton;
        [SerializeField] private Text _changeButtonText;
        [SerializeField] private Button _disenchantButton;
        [SerializeField] private Button _useButton;
        [SerializeField] private Button _removeButton;
        [SerializeField] private Button _purchaseButton;
        [SerializeField] private PriceView _purchasePrice;
        [SerializeField] private RectTransform _distributeClanRewardParent;
        [SerializeField] private DistributeClanRewardInfoContent _distributeClanRewardContentPrefab;

        /// <summary>
        /// The item from the last Init; UpdateView reads it, so UpdateView must not run before some
        /// Init has set it.
        /// </summary>
        private StoredItem _item;

        /// <summary>
        /// An item seen outside its owner's storage (a preview or someone else's reward) offers no
        /// actions.
        /// </summary>
        public void Init(StoredItem item, bool preview, bool fromOtherPlayer)
        {
            _item = item;
            UpdateView();
            _unitName.gameObject.SetActive(false);
            _buttonsRoot.SetActive(!preview && !fromOtherPlayer);
        }

        public void Init(StoredEquipment equipment, Sh.Units.Unit unit)
        {
            // A null unit gives a null name, which hides the unit-name row in InitWithUnitName.
            InitWithUnitName(equipment, unit != null ? unit.UnitName : null);
        }

        public void Init(StoredEquipment equipment, Sh.ServerInteraction.BattleUnit unit)
        {
            InitWithUnitName(equipment, unit != null ? unit.Name : null);
        }

        /// <summary>
        /// Shared by both unit overloads: the button block is always hidden here, whatever the
        /// item.
        /// </summary>
        private void InitWithUnitName(StoredEquipment equipment, string unitName)
        {
            _item = equipment;
            UpdateView();
            _unitName.gameObject.SetActive(unitName != null);
            _unitName.text = unitName ?? string.Empty;
            _buttonsRoot.SetActive(false);
        }

        public void Init(StoredEquipment equipment, IEquipmentButtonsController buttons)
        {
            _item = equipment;
            UpdateView();
            _unitName.gameObject.SetActive(false);
            // The root's visibility comes from the controller, while each button below is switched
            // on its own, so a button can be active under a hidden root.
            _buttonsRoot.SetActive(buttons.IsRootVisible());

            _changeButton.gameObject.SetActive(buttons.IsChangeEquipmentsVisible());
            _changeButtonText.text = buttons.GetChangeItemsButtonLocalizedText();
            _changeButtonText.color = buttons.GetChangeItemsButtonColor();
            SetButton(_changeButton, buttons.IsChangeEquipmentsVisible(), buttons.TryChangeItemsHandler);
            // Disenchant shows only when both the controller's visibility check and the throne
            // room level check pass.
            SetButton(_disenchantButton, buttons.IsDisenchantButtonVisible() && buttons.IsDisenchantAllowedByThroneRoomLevel(), buttons.TryDisenchantHandler);
            SetButton(_useButton, buttons.IsUseButtonVisible(), buttons.TryUseEquipment);
            SetButton(_removeButton, buttons.IsRemoveButtonVisible(), buttons.TryRemoveEquipment);
            // Only the purchase button's visibility and price are set here; it gets no click
            // listener in this method.
            _purchaseButton.gameObject.SetActive(buttons.IsPurchaseButtonVisible());
            if (buttons.IsPurchaseButtonVisible())
            {
                _purchasePrice.Init(buttons.GetPurchaseButtonResourceType(), buttons.GetPurchaseButtonPriceValue());
            }
        }

        public void UpdateView()
        {
            _icon.sprite = _item.GetIcon();
            _name.text = _item.GetName();
            // An item without its own colour keeps the label's current colour, which may be left
            // from an item shown before.
            _name.color = _item.HasColor() ? _item.GetColor() : _name.color;
            // A count of 1 hides the label, while 2 shows "2"; the text is written even when the
            // label is hidden.
            _count.gameObject.SetActive(_item.Count > 1);
            _count.text = _item.Count.ToString();
        }

        public DistributeClanRewardInfoContent CreateDistributeClanRewardContent()
        {
            // Each call activates the parent and instantiates a new content, so repeated calls add
            // contents side by side.
            _distributeClanRewardParent.gameObject.SetActive(true);
            return Instantiate(_distributeClanRewardContentPrefab, _distributeClanRewardParent, false);
        }

        public void HideAfterDistribute()
        {
            // Passes true to Hide, whereas a successful button click calls Hide with no argument.
            Hide(true);
        }

        private void SetButton(Button button, bool visible, System.Func<bool> handler)
        {
            button.gameObject.SetActive(visible);
            // Init can run again on the same dialog, so old listeners are dropped; otherwise one
            // click would also run the handlers of earlier items.
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(() =>
            {
                // A handler returning false leaves the dialog open.
                if (handler())
                {
                    Hide();
                }
            });
        }
    }
}
