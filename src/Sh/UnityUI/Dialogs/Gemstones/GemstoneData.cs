/*
 * Wraps one stored gemstone for the drag-and-drop gem views, together with the equipment, slot id
 * and unit it may be mounted on. A state value and an optional IActiveStateChecker decide which
 * tooltip a click opens and which extra action button it carries: Extract, Remove or Use,
 * alongside Info. Extract is forwarded to subscribers of OnExtract. GetPlacement turns the
 * wrapper's context into the placement sent elsewhere: an equipped unit slot, a storage item slot,
 * or a loose gemstone index.
 */
using Sh.Settings;
using static Sh.Settings.Gemstone.Types;
using Sh.Storage;
using Sh.Units;
using Sh.ServerInteraction;
using Sh.UI;
using Sh.UnityUI.Dialogs.Gemstones.ItemInfo;
using Sh.UnityUI.Dialogs.Gemstones.Tooltip;
using Sh.UnityUI.Dialogs.ShareToChat;
using Sh.UnityUI.GuiSystem;
using Sh.Utils;
using System;
using System.Linq;
using UnityEngine;
using Log = Sh.Utils.Log;

namespace Sh.UnityUI.Dialogs.Gemstones
{
    public class GemstoneData : GemDragItemDataWithEvents<GemstoneData>
    {
        /// <summary>
        /// Optional policy supplied by the hosting view. When none is set, gems render opaque, are
        /// draggable, may offer Use when Active, and open the full tooltip.
        /// </summary>
        public interface IActiveStateChecker
        {
            void RefreshBeforeRender(GemstoneData gem);
            bool ShouldRenderTransparent(GemstoneData gem);
            bool IsDraggable(GemstoneData gem);
            bool ShouldAddUseButton(GemstoneData gem);
            bool ShouldShowSimpleTooltipOnClick(GemstoneData gem);
            string GetLocalizedSimpleTooltipText(GemstoneData gem);
        }

        public enum StateType
        {
            Invalid,
            Active,
            Selected
        }

        /// <summary>
        /// Starts as Invalid, its default, so until SetState is called only the Info button is
        /// offered.
        /// </summary>
        private StateType _state;

        public event Action<GemstoneData> OnExtract;

        private IActiveStateChecker _activeStateChecker;

        public StoredGemstone Gemstone { get; private set; }
        public StoredEquipment Equipment { get; private set; }
        public Unit Unit { get; private set; }

        public GemstoneData(StoredGemstone gemstone, StoredEquipment equipment = null, int? slotId = null, Unit unit = null)
        {
            Gemstone = gemstone;
            Equipment = equipment;
            Unit = unit;
            _equipmentSlotId = slotId;
            ShouldShowShortInfo = false;
        }

        public void SetState(StateType value)
        {
            _state = value;
        }

        /// <summary>
        /// Copy handed to the info dialog, carrying the same gemstone, equipment, slot id and unit.
        /// </summary>
        private GemstoneData Clone()
        {
            return new GemstoneData(Gemstone, Equipment, _equipmentSlotId, Unit);
        }

        public GemstoneData CloneWithNewStoredItem(StoredGemstone candidate)
        {
            return new GemstoneData(candidate, Equipment, _equipmentSlotId, Unit);
        }

        public bool ShouldShowOutlineAndLevelValue { get; internal set; }
        public bool ShouldShowShortInfo { get; set; }

        public GemstoneLevel Level
        {
            get { return Gemstone.Level; }
        }

        public GemstoneLevel MaxLevel
        {
            // Last entry of the level list, so the description must have at least one level.
            get { return Gemstone.Description.LevelsList[Gemstone.Description.LevelsList.Count - 1]; }
        }

        public bool NeedShowStatView { get; set; }

        /// <summary>
        /// Slot on the equipment where the gem sits; null for a gem that is not mounted.
        /// </summary>
        private int? _equipmentSlotId;

        public void SetEquipmentSlotId(int slotId)
        {
            _equipmentSlotId = slotId;
        }

        /// <summary>
        /// Logs an error and returns -1 when no slot id was given.
        /// </summary>
        public int GetEquipmentSlotId()
        {
            if (_equipmentSlotId.HasValue)
                return _equipmentSlotId.Value;

            Log.Logger.Error("GemstoneData.GetEquipmentSlotId equipmentSlotId is not set");
            return -1;
        }

        private bool HasEquipmentSlotId()
        {
            return _equipmentSlotId.HasValue;
        }

        public void SetActiveChecker(IActiveStateChecker value)
        {
            _activeStateChecker = value;
        }

        public bool ShouldRenderTransparent()
        {
            return _activeStateChecker != null && _activeStateChecker.ShouldRenderTransparent(this);
        }

        public void RefreshBeforeRender()
        {
            if (_activeStateChecker != null)
            {
                _activeStateChecker.RefreshBeforeRender(this);
            }
        }

        /// <summary>
        /// Opens the item info dialog with all share buttons and adds the same extra button the
        /// tooltip would offer, chosen by GetAdditionalButton.
        /// </summary>
        private void OnInfoClick()
        {
            var dialog = Main.Instance.GuiManager.ShowDialog<GemItemInfoDialog>();
            dialog.Init(Clone(), ShareToChatDialogButtons.All);

            var additionalButton = GetAdditionalButton();
            if (additionalButton != null)
            {
                switch (additionalButton.GetValueOrDefault())
                {
                    case GemstoneRoomTooltip.ButtonType.Extract:
                        dialog.AddExtractButton(OnExtractClick, Gemstone.Description.ExtractPrice);
                        break;
                    case GemstoneRoomTooltip.ButtonType.Remove:
                        dialog.AddRemoveButton(OnRemoveClick);
                        break;
                    case GemstoneRoomTooltip.ButtonType.Use:
                        dialog.AddUseButton(OnUseClick);
                        break;
                }
            }
        }

        /// <summary>
        /// Use is offered only in the Active state, and only if the checker, when present, allows
        /// it.
        /// </summary>
        private bool CanUse()
        {
            if (_state != StateType.Active)
                return false;

            return _activeStateChecker == null || _activeStateChecker.ShouldAddUseButton(this);
        }

        internal override int Count()
        {
            // Each wrapper stands for exactly one gemstone.
            return 1;
        }
        
        internal override void OnClick(GemDragItemView dragItem)
        {
            // A checker can swap the action tooltip for a plain text tooltip.
            if (_activeStateChecker != null && _activeStateChecker.ShouldShowSimpleTooltipOnClick(this))
            {
                var rt = (RectTransform) dragItem.transform;
                var pos = rt.position;
                // Moves the tooltip point down by half the item's height scaled to the canvas,
                // with the arrow pointing up at it. For example, a height of 100 with scale 2
                // moves it 100 units down.
                pos.y -= UIUtils.MainCanvas.scaleFactor * rt.rect.height / 2;
                var tooltip = Main.Instance.GuiManager.ShowTooltip<SimpleTooltip>(dragItem.GetComponentInParent<GuiBase>(), pos);
                tooltip.Init(_activeStateChecker.GetLocalizedSimpleTooltipText(this), SimpleTooltip.ArrowPointing.Up);
            }
            else
            {
                var tooltip = Main.Instance.GuiManager.ShowTooltip<GemstoneRoomTooltip>(dragItem.GetComponentInParent<GuiBase>(), dragItem.transform.position);

                // Info is always the first button; at most one extra button follows.
                tooltip.AddButton(GemstoneRoomTooltip.ButtonType.Info, OnInfoClick);
                var additionalButton = GetAdditionalButton();
                if (additionalButton != null)
                {
                    switch (additionalButton.GetValueOrDefault())
                    {
                        case GemstoneRoomTooltip.ButtonType.Extract:
                            tooltip.AddButton(GemstoneRoomTooltip.ButtonType.Extract, OnExtractClick, Gemstone.Description.ExtractPrice);
                            break;
                        case GemstoneRoomTooltip.ButtonType.Remove:
                            tooltip.AddButton(GemstoneRoomTooltip.ButtonType.Remove, OnRemoveClick);
                            break;
                        case GemstoneRoomTooltip.ButtonType.Use:
                            tooltip.AddButton(GemstoneRoomTooltip.ButtonType.Use, OnUseClick);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Priority order. Selected with equipment and the stat view shown gives Extract, any other
        /// Selected gives Remove, Active with Use allowed gives Use, and otherwise nothing.
        /// </summary>
        private GemstoneRoomTooltip.ButtonType? GetAdditionalButton()
        {
            if (_state == StateType.Selected && Equipment != null && NeedShowStatView)
            {
                return GemstoneRoomTooltip.ButtonType.Extract;
            }

            if (_state == StateType.Selected)
            {
                return GemstoneRoomTooltip.ButtonType.Remove;
            }

            if (CanUse())
            {
                return GemstoneRoomTooltip.ButtonType.Use;
            }

            return null;
        }

        private void OnExtractClick()
        {
            if (OnExtract != null)
            {
                OnExtract(this);
            }
        }

        public DataHelperGemstones.GemstoneExperienceForRender GetExperienceForRender()
        {
            return Gemstone.GetExperienceForRender();
        }

        /// <summary>
        /// Compares the experience for equality with the limit of the last level in the list.
        /// </summary>
        public bool IsOnMaxExperienceForCurrentLevel()
        {
            return Gemstone.Description.LevelsList.Last().ExperienceLimit == Gemstone.Entry.Experience;
        }

        public bool IsOnMaxExperienceForMaxLevel()
        {
            // Like the method above, but also true when the experience exceeds that limit.
            return Gemstone.Description.LevelsList.Last().ExperienceLimit <= Gemstone.Entry.Experience;
        }

        public bool IsDraggable()
        {
            return _activeStateChecker == null || _activeStateChecker.IsDraggable(this);
        }

        public bool IsSelected()
        {
            return _state == StateType.Selected;
        }

        public bool IsInEquipment()
        {
            return Equipment != null;
        }

        /// <summary>
        /// Returns 0, with an error logged, when there is no equipment or no slot id, unlike
        /// GetEquipmentSlotId, which returns -1.
        /// </summary>
        public int GetEquipmentSlotIndex()
        {
            if (!IsInEquipment())
            {
                Log.Logger.Error("GemstoneData.GetEquipmentSlotIndex no equipment");
                return 0;
            }
            if (HasEquipmentSlotId())
            {
                return GetEquipmentSlotId();
            }

            Log.Logger.Error("GetEquipmentSlotIndexForGemstone no primary equipment slot id");
            return 0;
        }

        /// <summary>
        /// A unit takes precedence and yields an equipped slot addressed by unit id, equipment type
        /// and slot index. Equipment alone yields a storage slot addressed by the equipment's
        /// index. Otherwise the gem's own storage index is used.
        /// </summary>
        public GemstonePlacement GetPlacement()
        {
            if (Unit != null)
            {
                var slot = new GemstonePlacement.Types.EquippedItemSlot(Unit.Id, Equipment.Description.Type, GetEquipmentSlotIndex());
                return new GemstonePlacement(null, slot, null);
            }

            if (IsInEquipment())
            {
                var slot = new GemstonePlacement.Types.StorageItemSlot((int)Equipment.Index, GetEquipmentSlotIndex());
                return new GemstonePlacement(null, null, slot);
            }

            return new GemstonePlacement((int)Gemstone.Index, null, null);
        }
    }
}
