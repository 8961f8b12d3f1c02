/*
 * Represents one equipment slot on a unit and answers visual and animation queries for it. It
 * keeps the entry the slot was built from, the equipment data resolved from that entry, and two
 * tiers: a default tier read from the entry's tier id, and an optional custom tier taken from an
 * applied equipment view. The custom tier takes precedence whenever it is present. The three
 * static factories fill these fields in a fixed order. Applying or reverting a view, or inserting
 * or extracting a rune, rebuilds the entry with one field replaced, drops the cached stored-item
 * candidate and notifies the owning unit's equipment container. EquipmentViewVisual answers the
 * same visual interface directly from a stored view, without a unit slot.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Sh.Units
{
    public class UnitEquipment: Animations.IEquipmentVisual
    {
        /// <summary>
        /// Resolved from the entry's TierId by every factory. The view-matching methods compare
        /// weapon sub-role and armor type against this tier even when a custom tier is present.
        /// </summary>
        private Settings.EquipmentTier _defaultTier;
        /// <summary>
        /// Tier from an applied equipment view, or null when there is none. LoadDefault never sets
        /// it, and RevertEquipmentView clears it.
        /// </summary>
        private Settings.EquipmentTier _customTier;
        /// <summary>
        /// Backing cache for StoredEquipmentCandidate. Each entry rebuild resets it to null, so the
        /// next read builds a candidate from the new entry.
        /// </summary>
        private Storage.StoredEquipment _storedCandidate;

        /// <summary>
        /// Private, so instances come only from Load, LoadDefault and Create.
        /// </summary>
        private UnitEquipment()
        {
        }

        /// <summary>
        /// Null for instances made by LoadDefault; the refresh methods check for this before
        /// notifying the container.
        /// </summary>
        public Unit Unit
        {
            get;
            private set;
        }

        public Settings.EquipmentEntry EquipmentEntry
        {
            get;
            private set;
        }

        public Settings.Equipment Equipment
        {
            get;
            private set;
        }

        /// <summary>
        /// Stack size held in this slot. The container changes it in place when topping up or
        /// partly removing a stack.
        /// </summary>
        public int Count { get; set; }

        /// <summary>
        /// Taken from the server slot in Load; Create and LoadDefault set it to 0.
        /// </summary>
        public int Index { get; private set; }

        private Settings.EquipmentTier CurrentTier
        {
            // The custom tier wins when set; otherwise the default tier answers skins, colors and
            // animations.
            get { return _customTier ?? _defaultTier; }
        }

        public Storage.StoredEquipment StoredEquipmentCandidate
        {
            get
            {
                // Built on first read from the current entry and Count, then reused until an entry
                // rebuild clears the cache.
                return _storedCandidate ?? (_storedCandidate = Storage.StoredItemFactory.CreateEquipmentCandidate(EquipmentEntry, Count));
            }
        }

        public int EquipmentId
        {
            get { return EquipmentEntry.EquipmentId; }
        }

        public static UnitEquipment Load(Unit unit, ServerInteraction.UnitEquipmentSlot slot)
        {
            // The tiers are resolved after Equipment because TryExtractTierFromView needs both the
            // equipment and the entry.
            UnitEquipment equipment = new UnitEquipment();
            equipment.Unit = unit;
            equipment.EquipmentEntry = slot.Equipment;
            equipment.Equipment = DataHelper.EquipmentData.GetEquipment(equipment.EquipmentEntry.EquipmentId);
            equipment._defaultTier = DataHelper.EquipmentData.GetEquipmentTier(equipment.EquipmentEntry.TierId);
            equipment.Count = slot.Count;
            equipment.Index = slot.Index;
            equipment._customTier = DataHelper.EquipmentData.TryExtractTierFromView(equipment.Equipment, equipment.EquipmentEntry);
            return equipment;
        }

        public static UnitEquipment LoadDefault(Settings.EquipmentEntry equipmentEntry)
        {
            // Looks up equipment through GetDefaultEquipment rather than GetEquipment. It leaves
            // Unit and the custom tier unset, with Count 1 and Index 0.
            UnitEquipment equipment = new UnitEquipment();
            equipment.EquipmentEntry = equipmentEntry;
            equipment.Equipment = DataHelper.EquipmentData.GetDefaultEquipment(equipmentEntry.EquipmentId);
            equipment._defaultTier = DataHelper.EquipmentData.GetEquipmentTier(equipment.EquipmentEntry.TierId);
            equipment.Index = 0;
            equipment.Count = 1;
            return equipment;
        }

        public static UnitEquipment Create(Unit unit, Settings.EquipmentEntry equipmentEntry, int count)
        {
            // Same steps as Load, but the count comes from the caller and Index is always 0.
            UnitEquipment equipment = new UnitEquipment();
            equipment.Unit = unit;
            equipment.EquipmentEntry = equipmentEntry;
            equipment.Equipment = DataHelper.EquipmentData.GetEquipment(equipmentEntry.EquipmentId);
            equipment._defaultTier = DataHelper.EquipmentData.GetEquipmentTier(equipment.EquipmentEntry.TierId);
            equipment._customTier = DataHelper.EquipmentData.TryExtractTierFromView(equipment.Equipment, equipment.EquipmentEntry);
            equipment.Index = 0;
            equipment.Count = count;
            return equipment;
        }

        public IList<string> GetSkins()
        {
            return CurrentTier.UnitSkinList;
        }

        public bool HasCustomAnimation()
        {
            return !string.IsNullOrEmpty(CurrentTier.WeaponAnimation);
        }

        public Settings.EquipmentType GetEquipmentType()
        {
            return Equipment.Type;
        }
        
        public bool IsEquipmentViewSameType(Storage.StoredEquipmentView view)
        {
            // If both tiers carry a weapon sub-role, the check returns true whenever the view has
            // an extended animation for the default tier's sub-role. Without such an animation, it
            // compares the two tiers' sub-roles. Example: default sub-role A, view tier sub-role
            // B. The result is true if the view lists an extended animation for A, and false
            // otherwise.
            Settings.EquipmentTier viewTier = view.GetCustomEquipmentTier();
            if(_defaultTier.HasWeaponSubRole && viewTier.HasWeaponSubRole)
            {
                Settings.EquipmentView.Types.ExtendedWeaponData extData = ExtractExtendedWeaponData(view.GetEquipmentView());
                if(extData != null)
                {
                    return _defaultTier.WeaponSubRole == extData.WeaponSubRole;
                }
                else
                {
                    return _defaultTier.WeaponSubRole == viewTier.WeaponSubRole;
                }
            }
            else
            {
                // Reached when either tier lacks a weapon sub-role. Both tiers must then carry an
                // armor type, and the two types must be equal.
                return _defaultTier.HasArmorType && viewTier.HasArmorType && _defaultTier.ArmorType == viewTier.ArmorType;
            }
        }

        public bool IsSameBattleClass(Settings.BattleClassType battleClass)
        {
            return Equipment.BattleClass == battleClass;
        }

        public bool HasSkinColor()
        {
            return !string.IsNullOrEmpty(CurrentTier.SkinColor);
        }

        public Color GetSkinColor()
        {
            Color color;
            // The stored hex string has no leading '#', so one is prepended for Unity's parser.
            // The parse success flag is ignored; HasSkinColor reports whether a color string
            // exists at all.
            ColorUtility.TryParseHtmlString("#" + CurrentTier.SkinColor, out color);
            return color;
        }

        public string GetWeaponSuffix()
        {
            // With a custom view applied, and a sub-role on the default tier, the view's extended
            // animation for that sub-role takes precedence. Otherwise, or if no extended animation
            // matches, the current tier's WeaponAnimation is returned.
            if(_defaultTier.HasWeaponSubRole && _customTier != null)
            {
                Settings.EquipmentView equipmentView = DataHelper.EquipmentData.TryExtractEquipmentView(Equipment, EquipmentEntry);
                Settings.EquipmentView.Types.ExtendedWeaponData data = ExtractExtendedWeaponData(equipmentView);
                if(data != null)
                {
                    return data.WeaponAnimation;
                }
            }
            return CurrentTier.WeaponAnimation;
        }

        private Settings.EquipmentView.Types.ExtendedWeaponData ExtractExtendedWeaponData(Settings.EquipmentView equipmentView)
        {
            // Returns null when there is no default tier, no sub-role, no view, or no extended
            // animations. Otherwise it returns the first list entry whose sub-role equals the
            // default tier's.
            if(_defaultTier != null && _defaultTier.HasWeaponSubRole && equipmentView != null && !equipmentView.ExtendedAnimationsNullOrEmpty)
            {
                for(int i = 0; i < equipmentView.ExtendedAnimationsList.Count; i++)
                {
                    Settings.EquipmentView.Types.ExtendedWeaponData data = equipmentView.ExtendedAnimationsList[i];
                    if(data.WeaponSubRole == _defaultTier.WeaponSubRole)
                    {
                        return data;
                    }
                }
            }
            return null;
        }

        public bool HasCustomEquipmentView()
        {
            return _customTier != null;
        }
        
        public bool HasRune()
        {
            return EquipmentEntry != null && EquipmentEntry.HasRuneId;
        }
        
        private void RefreshAfterViewOperations(int? viewId)
        {
            // The entry is replaced by a new one that copies every field except the view id. The
            // rune id is passed on only when HasRuneId is set, so an absent rune stays absent
            // instead of turning into a default number.
            this.EquipmentEntry = new Settings.EquipmentEntry(
                EquipmentEntry.EquipmentId, 
                EquipmentEntry.TierId, 
                EquipmentEntry.RestrictionsList, 
                EquipmentEntry.ParametersList,
                viewId,
                EquipmentEntry.GemstonesList,
                EquipmentEntry.GemstoneSlotsList,
                EquipmentEntry.HasRuneId ? (int?) EquipmentEntry.RuneId : null,
                EquipmentEntry.ApplyRuneResultsList);

            _storedCandidate = null;

            if(this.Unit != null)
            {
                // Only unit-owned slots have a container to notify.
                this.Unit.GetEquipmentContainer().OnItemsChanged.Call();
            }
        }
        
        private void RefreshAfterRuneOperations(int? runeId, IList<Settings.EquipmentEntry.Types.ApplyRuneResult> runes)
        {
            // Mirror of the view refresh: the view id is kept if present, and the rune id and
            // apply results are replaced.
            this.EquipmentEntry = new Settings.EquipmentEntry(
                EquipmentEntry.EquipmentId, 
                EquipmentEntry.TierId, 
                EquipmentEntry.RestrictionsList, 
                EquipmentEntry.ParametersList,
                EquipmentEntry.HasViewId ? (int?) EquipmentEntry.ViewId : null,
                EquipmentEntry.GemstonesList,
                EquipmentEntry.GemstoneSlotsList,
                runeId,
                runes);

            _storedCandidate = null;

            if(this.Unit != null)
            {
                this.Unit.GetEquipmentContainer().OnItemsChanged.Call();
            }
        }
        
        public void RevertEquipmentView()
        {
            // Does nothing unless the candidate allows view changes and currently has a custom
            // view. Otherwise the custom tier and the entry's view id are both cleared.
            if(!StoredEquipmentCandidate.CanChangeCustomView() || !StoredEquipmentCandidate.HasCustomView())
            {
                return;
            }
            
            _customTier = null;
            RefreshAfterViewOperations(null);
        }
        
        public void ApplyEquipmentView(Storage.StoredEquipmentView view)
        {
            // No validation happens here; the container's TryApplyEquipmentView picks and checks
            // the target slot before calling this.
            _customTier = view.GetCustomEquipmentTier();
            RefreshAfterViewOperations(view.GetItemId());
        }

        public void InsertRune(int runeId, Settings.EquipmentEntry.Types.ApplyRuneResult rune)
        {
            // Copies the existing apply results, substituting the new rune for every result in the
            // same group, and appends it only if no group matched. Example: groups [1, 2] with a
            // new rune in group 2 give [1, new]; a new rune in group 3 gives [1, 2, new].
            List<Settings.EquipmentEntry.Types.ApplyRuneResult> runes = new List<Settings.EquipmentEntry.Types.ApplyRuneResult>();
            bool runeExists = false;
            foreach(var result in EquipmentEntry.ApplyRuneResultsList)
            {
                if(result.GroupId == rune.GroupId)
                {
                    runes.Add(rune);
                    runeExists = true;
                }
                else
                {
                    runes.Add(result);
                }
            }
            
            if(!runeExists)
            {
                runes.Add(rune);
            }
            RefreshAfterRuneOperations(runeId, runes);
        }

        public void ExtractRune()
        {
            // Clears only the rune id; the apply results list is passed through unchanged.
            RefreshAfterRuneOperations(null, EquipmentEntry.ApplyRuneResultsList);
        }
    }

    /// <summary>
    /// Answers the visual interface straight from a stored view's custom tier and color, with no
    /// unit or entry involved.
    /// </summary>
    public class EquipmentViewVisual: Animations.IEquipmentVisual
    {
        private readonly Storage.StoredEquipmentView _equipmentView;

        public EquipmentViewVisual(Storage.StoredEquipmentView view)
        {
            _equipmentView = view;
        }

        public Settings.EquipmentType GetEquipmentType()
        {
            return _equipmentView.GetEquipmentType();
        }

        public IList<string> GetSkins()
        {
            return _equipmentView.GetCustomEquipmentTier().UnitSkinList;
        }

        public bool HasSkinColor()
        {
            return _equipmentView.HasColor();
        }

        public Color GetSkinColor()
        {
            return _equipmentView.GetColor();
        }

        public string GetWeaponSuffix()
        {
            return _equipmentView.GetCustomEquipmentTier().WeaponAnimation;
        }
    }
}
