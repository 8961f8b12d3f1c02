/*
 * Represents an equipment appearance item in storage. The constructor looks up the view's tier and
 * derives a battle class from the tier's armor type or weapon sub-role, and name, color and icon
 * all come from that tier. Clicking opens an EquipmentViewInfoDialog bound either to the unit
 * showing it or to the storage context. These items are never stacked, never marked new and always
 * common rarity, and disenchanting goes through a StoredEquipmentViewDisenchantable.
 */
using Sh.Settings;
using static Sh.Settings.ItemEntry.Types;
using Sh.UnityUI;
using Sh.UnityUI.Dialogs.ShareToChat;
using Sh.UnityUI.GuiSystem;
using UnityEngine;

namespace Sh.Storage
{
    public class StoredEquipmentView : StoredItem
    {
        private readonly EquipmentView _viewData;

        private readonly EquipmentTier _tierData;

        private readonly BattleClass _battleClass;

        private readonly StoredEquipmentViewDisenchantable _disenchantable;

        public StoredEquipmentView(EquipmentView viewData, StoredItemIndex index, int count) : base(index, count)
        {
            _viewData = viewData;
            _tierData = DataHelper.EquipmentData.GetEquipmentTier(viewData.TierId);
            _battleClass = ExtractBattleClass();
            _disenchantable = new StoredEquipmentViewDisenchantable(this);
        }

        /// <summary>
        /// Armor type is checked before weapon sub-role. When neither is present, or the mapping
        /// yields a zero type value, the result is null rather than a battle class.
        /// </summary>
        private BattleClass ExtractBattleClass()
        {
            var type = BattleClassType.UNKNOWN_BATTLE_CLASS_TYPE;
            if (_tierData.HasArmorType)
            {
                type = DataHelper.EquipmentData.ExtractBattleClass(_tierData.ArmorType);
            }
            else if (_tierData.HasWeaponSubRole)
            {
                type = DataHelper.EquipmentData.ExtractBattleClass(_tierData.WeaponSubRole);
            }

            return type == 0 ? null : DataHelper.GetBattleClass(type);
        }

        public override string GetName()
        {
            return Localization.Get(_tierData.Name);
        }

        public override bool HasColor()
        {
            return !string.IsNullOrEmpty(_tierData.SkinColor);
        }

        public override Color GetColor()
        {
            Color color;
            // Same parsing as for equipment: SkinColor gets a '#' prepended, and a value that
            // fails to parse gives white.
            return ColorUtility.TryParseHtmlString("#" + _tierData.SkinColor, out color) ? color : Color.white;
        }

        public override bool ShouldBeShownInInventory()
        {
            return true;
        }

        public override bool IsNewItem()
        {
            return false;
        }

        protected override string GetIconName()
        {
            return _tierData.Icon;
        }

        public override int GetItemId()
        {
            return _viewData.Id;
        }

        public override Rarity GetRarity()
        {
            return Rarity.COMMON;
        }

        public override Type GetItemType()
        {
            return Type.EQUIPMENT_VIEW_ITEM;
        }

        public override void OnClick(InventoryItem inventoryItem)
        {
            if (inventoryItem.StoredItem != null)
            {
                var dialog = Main.Instance.GuiManager.ShowDialog<EquipmentViewInfoDialog>();
                // A view opened outside storage with a unit attached is shown for that unit;
                // otherwise the storage flag is passed for both of Init's flags.
                if (!inventoryItem.FromStorage && inventoryItem.Unit != null)
                {
                    dialog.InitWithUnit(this, inventoryItem.Unit, ShareToChatDialogButtons.All);
                }
                else
                {
                    dialog.Init(this, inventoryItem.FromStorage, inventoryItem.FromStorage, ShareToChatDialogButtons.All);
                }
            }
        }

        public override bool ShouldDisplayAsStack()
        {
            return false;
        }

        public EquipmentView GetEquipmentView()
        {
            return _viewData;
        }

        public EquipmentTier GetCustomEquipmentTier()
        {
            return _tierData;
        }

        public string GetDescription()
        {
            return Localization.Get(_viewData.Description);
        }

        public EquipmentType GetEquipmentType()
        {
            // Armor type is checked before weapon role; note that this uses weapon role, whereas
            // ExtractBattleClass uses weapon sub-role. A tier with neither logs an error and
            // returns the unknown type.
            if (_tierData.HasArmorType)
            {
                return EquipmentType.ARMOR_EQUIPMENT;
            }

            if (_tierData.HasWeaponRole)
            {
                return EquipmentType.WEAPON_EQUIPMENT;
            }

            Utils.Log.Logger.ErrorFormat("view {0}(tier {1}): must contains armorType or weaponRole!", _viewData.Id, _tierData.Id);
            return EquipmentType.UNKNOWN_EQUIPMENT;
        }

        public ArmorType GetArmorType()
        {
            return _tierData.ArmorType;
        }

        public WeaponRole GetWeaponRole()
        {
            return _tierData.WeaponRole;
        }

        public BattleClass GetBattleClass()
        {
            return _battleClass;
        }

        public IDisenchantableItem AsDisenchantable()
        {
            return _disenchantable;
        }
    }
}
