/*
 * Shows one equipment gemstone slot, either empty or holding a gem, and opens a tooltip about it
 * on click. Init stores the slot type and slot data that HandleClickFromEquipmentInfo reads later,
 * so Init must run first. Both states use the stat icon of the type's first gemstone level.
 */
using System;
using Sh.ResourceLoading.Icons;
using Sh.Utils;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using static Sh.Settings.Gemstone.Types;

namespace Sh.UnityUI
{
    public class GemstoneSlotView : MonoBehaviour
    {
        [SerializeField] private Image _slot;
        [SerializeField] private Image _slotIcon;
        [SerializeField] private GameObject _body;
        [SerializeField] private Image _gemstoneIcon;
        [SerializeField] private Image _gemstoneBlickIcon;
        [SerializeField] private Image _gemstoneStatIcon;

        private GemstoneType _gemstoneType;
        private Settings.EquipmentGemstoneSlot _gemstoneSlot;

        internal void Init(GemstoneType gemstoneType, Settings.EquipmentGemstoneSlot slot)
        {
            _gemstoneType = gemstoneType;
            _gemstoneSlot = slot;

            var gemstone = DataHelper.Gemstones.GetGemstoneByType(gemstoneType);
                
            // The stat icon comes from the type's gemstone, not from the slot's gem, so empty and
            // filled slots of one type share it.
            var sprite = Main.Instance.SpriteStorages.StatIcons.GetSprite(DataHelperGemstones.GetStatIcon(gemstone.LevelsList[0].Parameter));
            _slotIcon.sprite = sprite;
                
            if ((slot == null) || (slot.Gemstone == null))
            {
                _body.SetActive(false);
                _slot.gameObject.SetActive(true);
                // The slot image stays disabled until the loader's callback fires, so nothing
                // shows while the icon named by the gemstone icon plus "inventorySlot" loads.
                _slot.enabled = false;
                    
                RawIconLoader.LoadWithImmediatelyLoadingFromBytes(_slot, gemstone.Icon + "inventorySlot", () =>
                {
                    _slot.enabled = true;
                });
            }
            else
            {
                _body.SetActive(true);
                var gem = DataHelper.Gemstones.GetGemstone(slot.Gemstone.GemstoneId);
                    
                _gemstoneIcon.sprite = Main.Instance.ResourcesManager.Icons.Get(gem.Icon);
                _gemstoneIcon.color = RarityColors.GetColor(gem.Rarity);
                _gemstoneBlickIcon.sprite = Main.Instance.ResourcesManager.Icons.Get(gem.IconBlick);
                
                _gemstoneStatIcon.sprite = sprite;
                    
                // After Init, exactly one of the body and the slot image is active.
                _slot.gameObject.SetActive(false);
            }
        }

        public void HandleClickFromEquipmentInfo(GemstoneEquipmentTooltipContent prefab)
        {
            var rectTransform = GetComponent<RectTransform>();
            // The anchor is half the element's height above its pivot, e.g. (0, 50, 0) for a
            // height of 100, converted to world space; the arrow points down at it.
            var tooltip = Main.Instance.GuiManager.ShowTooltip<SimpleTooltip>(GetComponentInParent<GuiBase>(),
                rectTransform.TransformPoint(0f, rectTransform.sizeDelta.y / 2f, 0f));
            var content = tooltip
                .Init(SimpleTooltip.ArrowPointing.Down);

            // A null slot and a slot with no gem both get the empty text; only a filled slot goes
            // to the custom content.
            if ((_gemstoneSlot == null) || (_gemstoneSlot.Gemstone == null))
            {
                var gemstone = DataHelper.Gemstones.GetGemstoneByType(_gemstoneType);
                if (gemstone != null)
                {
                    content.SetText(Localization.Get("LID.GemstoneSlot.Tooltip.Empty$1", Localization.Get(gemstone.Name)));
                }
                else
                {
                    // With no gemstone for this type there is nothing to describe, so the tooltip
                    // just shown is closed again.
                    tooltip.Hide();
                }
                
                return;
            }

            content.SetCustomContent(prefab, false).Init(_gemstoneSlot);
        }
    }
}
