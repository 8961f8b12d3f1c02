/*
 * Shows one large craft selection slot, either as a craft element's icon loaded in the background
 * or as a concrete stored item with its own sprite, tint and gemstone decorators. Awake records
 * the slot's default size, which both Init overloads later reuse for the icon. The element
 * overload also remembers the craft group, and UpdateView needs that group to decide whether a
 * rarity is available. Setting CurrentStoredItem rebuilds the decorators, and OnClicked opens item
 * info only while such an item is set.
 */
using System.Linq;
using Sh.ResourceLoading.Icons;
using static Sh.Settings.CraftRules.Types;
using Sh.UnityUI.Dialogs.Components;
using Sh.UnityUI.GuiSystem;
using Sh.Utils.Log;
using UnityEngine;
using UnityEngine.UI;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.UnityUI.Craft
{
    public class SelectCraftElementBig : MonoBehaviour
    {
        #region Fields

        [SerializeField] private Image _background;
        [SerializeField] private RectTransform _disabledRect;
        [SerializeField] private RectTransform _disabledImageRect;
        [SerializeField] private Text _disabledText;
        [SerializeField] private Image _icon;
        [SerializeField] private GameObject _throbber;
        [SerializeField] private GameObject _enabledGameObject;
        [SerializeField] private RectTransform _decoratorsHolder;

        private CraftElementGroup _currentCraftElementGroup;
        private Vector2 _defaultSize;
        private RectTransform _iconRectTransform;

        private CachedInventoryItemContentFactory _decoratorsFactory;
        /// <summary>
        /// The factory is created on first use from the sprite storage held by Main.Instance, then
        /// reused for every later item this slot shows.
        /// </summary>
        private CachedInventoryItemContentFactory Decorators => _decoratorsFactory ?? (_decoratorsFactory = new CachedInventoryItemContentFactory(Main.Instance.SpriteStorages.InventoryItemContents));

        private Storage.StoredItem _currentStoredItem;
        private Storage.StoredItem CurrentStoredItem
        {
            get { return _currentStoredItem; }
            set
            {
                _currentStoredItem = value;
                // Old decorators are hidden on every assignment, null included, so a slot that
                // switches from equipment to another item keeps no stale gemstones.
                Decorators.HideAllContents();
                var eq = _currentStoredItem as Storage.StoredEquipment;
                if (eq == null)
                    return;
                var gems = Decorators.CreateEquipmentGemstones();
                gems.gameObject.SetActive(true);
                gems.transform.SetParent(_decoratorsHolder, false);
                gems.Init(eq.Entry);
            }
        }
        #endregion

        #region Init

        private void Awake()
        {
            // Captured once here; both Init overloads size the icon from it, so Init must not run
            // before Awake.
            _defaultSize = GetComponent<RectTransform>().sizeDelta;
            _iconRectTransform = _icon.GetComponent<RectTransform>();
        }

        public void Init(CraftElementGroup craftElementGroup, CraftElement craftElement)
        {
            // Clearing the stored item first lets the load callback below see null and reveal the
            // loaded icon.
            CurrentStoredItem = null;
            _currentCraftElementGroup = craftElementGroup;

            _icon.gameObject.SetActive(false);
            _throbber.SetActive(true);

            _iconRectTransform.sizeDelta = _defaultSize;

            RawIconLoader.GetOrCreate(_icon.gameObject).Load(_icon, () =>
            {
                // The callback only toggles visibility when no stored item was set after this
                // call, so a later stored-item Init keeps the state it chose.
                if (CurrentStoredItem == null)
                {
                    _icon.gameObject.SetActive(true);
                    _icon.SetNativeSize();
                    _throbber.SetActive(false);
                }
            }, craftElement.EquipmentIcon);

            _icon.material = Main.Instance.MaterialsCollection.DefaultUIMaterial;
            _icon.color = Color.white;
        }

        public void Init(Storage.StoredItem storedItem)
        {
            _throbber.SetActive(false);
            CurrentStoredItem = storedItem;
            _icon.gameObject.SetActive(true);
            _icon.sprite = storedItem.GetIcon();

            var eq = storedItem as Storage.StoredEquipment;
            // Weapons are shrunk by 4 units on each axis, so a 100x100 default becomes 96x96; all
            // other items use the default size.
            _iconRectTransform.sizeDelta =eq!=null && eq.GetEquipmentType() == Settings.EquipmentType.WEAPON_EQUIPMENT ? 
                _defaultSize - Vector2.one * 4f  : _defaultSize;

            if (storedItem.HasColor())
            {
                _icon.material = Main.Instance.MaterialsCollection.ColoredIconMaterial;
                _icon.color = storedItem.GetColor();
            }
            else
            {
                _icon.material = Main.Instance.MaterialsCollection.DefaultUIMaterial;
                _icon.color = Color.white;
            }
        }
        #endregion

        #region Functions

        public void UpdateView(SelectCraftElement selectCraftElement)
        {
            var colorOptions = SlotVisualOptions.Default.OverrideBackgroundType(Utils.SlotColorType.Reward).SetBackResource(SlotBackResource.Filled);
            Utils.SlotBackgroundDecorator.Decorate(_background, colorOptions, selectCraftElement.GetRarity());

            // The slot is disabled when no element in the group has the selected rarity. For
            // example, a group holding Common and Rare elements disables an Epic selection, and an
            // empty group disables every rarity. This reads the group set by the element Init
            // overload.
            bool disabled = _currentCraftElementGroup.ElementsList.All(element => element.Rarity != selectCraftElement.GetRarity());
            _disabledRect.gameObject.SetActive(disabled);

            _enabledGameObject.SetActive(!disabled);
        }

        public void UpdateDisabledTooltip(string text)
        {
            _disabledText.text = text;
        }

        public void OnClicked()
        {
            // Only a slot that shows a stored item opens the info dialog.
            if(CurrentStoredItem == null)
                return;
            var dialog = Main.Instance.GuiManager.ShowDialog<ItemsInfoDialog>();
            dialog.Init(CurrentStoredItem, true, false);
        }
        #endregion
    }
}
