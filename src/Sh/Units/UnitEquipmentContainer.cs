/*
 * Holds the equipment a unit wears and keeps the unit's stats in step with it. Each item's full
 * parameters, gemstones included, become stat modifiers that are added when a slot enters the list
 * and removed when it leaves. Load rebuilds everything from a server entry. AddEquipment first
 * tops up stackable slots, then creates new ones, and RemoveEquipment shrinks or drops a slot.
 * Items with a negated stat restriction subscribe OnStatsChanged to the unit's stat changes, so
 * the container can raise _onItemBecameUseless once such an item's restrictions fail. A static
 * table fixes the slot types, their slot counts and their localization keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Sh.ServerInteraction;
using Sh.Restrictions;
using Sh.Restrictions.Context;
using Sh.Rooms.StateListeners;
using Sh.Settings;
using Sh.Storage;
using Sh.UnityUI;
using Sh.Utils.Log;

namespace Sh.Units
{
    public class UnitEquipmentContainer: IEnumerable<UnitEquipment>
    {
        public delegate void OnItemBecameUseless();
        /// <summary>
        /// Raised from OnStatsChanged, once for each watched item found failing its restrictions
        /// during a stats change.
        /// </summary>
        public event OnItemBecameUseless _onItemBecameUseless;

        #region VARIABLES

        private readonly List<UnitEquipment> _equipments;
        private readonly Unit _unit;
        private readonly UnitRestrictionContext _unitRestrictionsContext;
        /// <summary>
        /// Its keys define GetAllSlotTypes. Every type has a slot count of 1, so GetFreeSpace for a
        /// type equals its MaxUnitStackSize minus what is worn. A type missing from the table makes
        /// GetFreeSpace and GetNameForSlotType throw KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<EquipmentType, EquipmentData> _equipmentDataDictionary = new Dictionary<EquipmentType, EquipmentData> {
            { EquipmentType.ARMOR_EQUIPMENT, new EquipmentData(1, "LID.ItemInfo.Wear") },
            { EquipmentType.WEAPON_EQUIPMENT, new EquipmentData(1, "LID.ItemInfo.Weapon") },
            { EquipmentType.SUPPLY_EQUIPMENT_1, new EquipmentData(1, "LID.ItemInfo.Stuff") },
            { EquipmentType.SUPPLY_EQUIPMENT_2, new EquipmentData(1, "LID.ItemInfo.Stuff") },
            { EquipmentType.SUPPLY_EQUIPMENT_3, new EquipmentData(1, "LID.ItemInfo.Stuff") }
        };

        #endregion

        /// <summary>
        /// Called by AddEquipment, by successful removals, and by UnitEquipment after view or rune
        /// changes on a unit-owned slot.
        /// </summary>
        public readonly LockableVoidEvent OnItemsChanged = new LockableVoidEvent();
        private struct EquipmentData
        {
            public readonly int Count;
            public readonly string Description;

            public EquipmentData(int count, string description)
            {
                Count = count;
                Description = description;
            }
        }

        #region PUBLIC_METHODS

        public UnitEquipmentContainer(Unit unit)
        {
            _unit = unit;
            _unitRestrictionsContext = new UnitRestrictionContext(_unit);
            _equipments = new List<UnitEquipment>();
        }

        public int Count
        {
            // Number of slots in the list, not the total item count across stacks.
            get { return _equipments == null ? 0 : _equipments.Count; }
        }

        public IEnumerator<UnitEquipment> GetEnumerator()
        {
            return _equipments.AsEnumerable().GetEnumerator();
        }
        
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public static IEnumerable<EquipmentType> GetAllSlotTypes()
        {
            return _equipmentDataDictionary.Keys.AsEnumerable();
        }

        public void Load(UnitEntry entry)
        {
            // Undoes the stats subscriptions made for the old items. Items whose restrictions
            // already fail are skipped, because OnStatsChanged unsubscribes when it finds such an
            // item.
            foreach(var oldItem in _equipments)
            {
                if(EquipmentCanBecameUseless(oldItem) && RestrictionsComplete(oldItem))
                {
                    _unit.GetStats().OnChanged.Remove(OnStatsChanged);
                }
            }
            // Modifiers must be removed while the old list is still in place. Clearing the list
            // first would compute an empty modifier set and leave the old modifiers on the stats.
            RemoveAllModifiers();

            _equipments.Clear();
            foreach(var slot in entry.SlotsList)
            {
                var item = UnitEquipment.Load(_unit, slot);
                // Subscribes before the item joins the list, so an item loaded with a negated stat
                // restriction is watched from the start.
                CheckForUselessBecoming(item);
                _equipments.Add(item);
            }

            // Computed from the new list, pairing with the removal above.
            AddAllModifiers();

            _unit.VisualController.SetDirty();
        }

        private void CheckForUselessBecoming(UnitEquipment equipment)
        {
            // Adds one subscription per qualifying item, so a unit with two such items subscribes
            // twice.
            if(EquipmentCanBecameUseless(equipment))
            {
                _unit.GetStats().OnChanged.Add(OnStatsChanged);
            }
        }

        private void OnStatsChanged()
        {
            // Scans every item on each stats change. For each watched item that now fails its
            // merged restrictions, it raises the event and drops one subscription.
            foreach(var item in _equipments)
            {
                if(EquipmentCanBecameUseless(item) && IsItemUseless(item))
                {
                    if(_onItemBecameUseless != null)
                    {
                        _onItemBecameUseless.Invoke();
                    }
                    _unit.GetStats().OnChanged.Remove(OnStatsChanged);
                }
            }
        }

        //call it only before changing of equipment container
        private void RemoveAllModifiers()
        {
            // Uses the current list contents, so the list must still hold exactly the items whose
            // modifiers were added.
            _unit.GetStats().RemoveModifiers(GetCurStatModifiers());
        }

        //call it only after changing of equipment container
        private void AddAllModifiers()
        {
            _unit.GetStats().AddModifiers(GetCurStatModifiers());
        }

        //should be called only when _equipments state is actual
        private List<UnitStatModifier> GetCurStatModifiers()
        {
            // Concatenates the modifiers of every slot. Each slot contributes once regardless of
            // its Count, so stack size does not scale stats.
            var resultModifiers = new List<UnitStatModifier>();
            foreach(var element in _equipments)
            {
                var params_list = DataHelperEquipment.GetFullEquipmentParameters(element.EquipmentEntry, DataHelper.Gemstones);
                resultModifiers.AddRange(DataHelperStat.GetParametersStatModifiers(params_list));
            }
            return resultModifiers;
        }

        public bool HasCustomAnimation()
        {
            // Only the first weapon-type slot is considered.
            var weapon = _equipments.FirstOrDefault(element => element.Equipment.Type == EquipmentType.WEAPON_EQUIPMENT);
            return weapon != null && weapon.HasCustomAnimation();
        }

        public bool HasEquipment(EquipmentType type)
        {
            foreach(var item in _equipments)
            {
                if(item.Equipment.Type == type)
                {
                    return true;
                }
            }
            return false;
        }

        public UnitEquipment GetEquipment(EquipmentType type)
        {
            // Logs an error and returns null when no slot of the type exists.
            foreach(var item in _equipments)
            {
                if(item.Equipment.Type == type)
                {
                    return item;
                }
            }
            Logger.Error("Equipment not found! " + type);
            return null;
        }

        //Count field in slot is not considered
        public bool HasEquipment(StoredEquipment expected)
        {
            // Matches by stackability with the stored entry, so two entries count as the same item
            // whatever their counts.
            foreach(var item in _equipments)
            {
                if (StoredItemFactory.IsStackable(item.EquipmentEntry, expected.Entry))
                {
                    return true;
                }
            }
            return false;
        }

        public UnitEquipment GetEquipment(StoredEquipment slot)
        {
            foreach(var item in _equipments)
            {
                if(StoredItemFactory.IsStackable(slot.Entry, item.EquipmentEntry))
                {
                    return item;
                }
            }
            Logger.Error("Equipment not found! " + slot);
            return null;
        }

        public int GetFreeSpace(StoredEquipment equipment)
        {
            // Capacity is the table slot count times the stack limit, minus the count in every
            // matching slot. Example: limit 5 and a worn stack of 2 of the same item leave 3.
            int free = _equipmentDataDictionary[equipment.Description.Type].Count;
            free *= equipment.Description.MaxUnitStackSize;
            foreach(var item in _equipments)
            {
                if (StoredItemFactory.IsStackable(equipment.Entry, item.EquipmentEntry))
                {
                    free -= item.Count;
                }
            }
            return free;
        }

        private List<UnitEquipment> GetFreeSlotsForEquipment(EquipmentEntry equipmentEntry)
        {
            List<UnitEquipment> list = new List<UnitEquipment>();
            foreach(var item in _equipments)
            {
                // Collects matching slots that still have room, in list order.
                if(StoredItemFactory.IsStackable(equipmentEntry, item.EquipmentEntry) && item.Equipment.MaxUnitStackSize - item.Count > 0)
                {
                    list.Add(item);
                }
            }
            return list;
        }
        
        public void AddEquipment(EquipmentEntry equipmentEntry, int count)
        {
            // Listeners on the working room hear before and after, even when nothing ends up
            // added. Capacity is not checked here; TryEquip checks it through CanEquip first.
            CallWorkerClothesChanged(false);
            List<UnitEquipment> freeSlots = GetFreeSlotsForEquipment(equipmentEntry);
            // First phase: fill existing stacks in order until the count runs out or no stack has
            // room.
            while(count > 0 && freeSlots.Count > 0)
            {
                UnitEquipment item = freeSlots[0];
                freeSlots.RemoveAt(0);
                // Example: limit 5, a stack holding 3, adding 9. The stack grows to 5 using 2, and
                // the remaining 7 go on to the second phase.
                int count_add = Math.Min(item.Equipment.MaxUnitStackSize - item.Count, count);
                item.Count += count_add;
                count -= count_add;
            }

            var addedItems = new List<UnitEquipment>();
            var equipment = DataHelper.EquipmentData.GetEquipment(equipmentEntry.EquipmentId);
            // Second phase: new slots of at most the stack limit. Continuing the example, the
            // remaining 7 become slots of 5 and 2.
            while(count > 0)
            {
                int countAdd = Math.Min(equipment.MaxUnitStackSize, count);
                count -= countAdd;

                UnitEquipment item = UnitEquipment.Create(_unit, equipmentEntry, countAdd);
                CheckForUselessBecoming(item);
                addedItems.Add(item);
            }
            _equipments.AddRange(addedItems);

            // Modifiers are added only for new slots; topping up a stack leaves stats untouched
            // because modifiers are derived per slot.
            foreach(var item in addedItems)
            {
                var fullParams = DataHelperEquipment.GetFullEquipmentParameters(item.EquipmentEntry, DataHelper.Gemstones);
                _unit.GetStats().AddModifiers(DataHelperStat.GetParametersStatModifiers(fullParams));
            }
            
            // Visuals are refreshed only when slots were created, not when only counts changed.
            if(addedItems.Any())
            {
                _unit.VisualController.SetDirty();
            }

            OnItemsChanged.Call();
            CallWorkerClothesChanged(true);
        }
        
        private void CallWorkerClothesChanged(bool afterEquip)
        {
            // Nothing is notified unless the unit is currently working. Listeners are the
            // IWorkerClothesListener components on its current room.
            if(_unit != null && _unit.GetWorker().Working)
            {
                var listeners = _unit.GetWorker().CurrentWorkingRoom.GetRoom().GetComponents<IWorkerClothesListener>();
                foreach(var listener in listeners)
                {
                    if(afterEquip)
                    {
                        listener.OnAfterClothesChanged(_unit);
                    }
                    else
                    {
                        listener.OnBeforeClothesChanged(_unit);
                    }
                }
            }
        }

        public void RemoveEquipment(UnitEquipment item, int count)
        {
            CallWorkerClothesChanged(false);
            // If the item is not in the list, or the count exceeds its stack, an error is logged
            // and the method returns. The before-change listeners have already been called at that
            // point, but no after-change call follows.
            if(!_equipments.Contains(item))
            {
                Logger.Error("unit does not contain this item");
                return;
            }
            else if(item.Count > count)
            {
                // A partial removal only lowers the count; stats and visuals stay as they are.
                item.Count -= count;
            }
            else if(item.Count == count)
            {
                // Same unsubscription rule as in Load; an item already failing its restrictions
                // has had its subscription dropped by OnStatsChanged.
                if(EquipmentCanBecameUseless(item) && RestrictionsComplete(item))
                {
                    _unit.GetStats().OnChanged.Remove(OnStatsChanged);
                }
                
                _equipments.Remove(item);
                
                // Subtracts the modifiers computed from the removed slot's entry, matching what
                // was added for it.
                var fullParams = DataHelperEquipment.GetFullEquipmentParameters(item.EquipmentEntry, DataHelper.Gemstones);
                _unit.GetStats().RemoveModifiers(DataHelperStat.GetParametersStatModifiers(fullParams));
                
                _unit.VisualController.SetDirty();
            }
            else
            {
                Logger.Error("too many items for remove");
                return;
            }
            OnItemsChanged.Call();
            CallWorkerClothesChanged(true);
        }
        
        //should be called only when _equipments state is actual
        private int GetEquipmentTypeWeight(UnitEquipment equipment)
        {
            // Fixed order: armor, weapon, then the three supply types. Any other type throws.
            switch(equipment.Equipment.Type)
            {
                case EquipmentType.ARMOR_EQUIPMENT:
                    return 1;
                case EquipmentType.WEAPON_EQUIPMENT:
                    return 2;
                case EquipmentType.SUPPLY_EQUIPMENT_1:
                    return 3;
                case EquipmentType.SUPPLY_EQUIPMENT_2:
                    return 4;
                case EquipmentType.SUPPLY_EQUIPMENT_3:
                    return 5;
                default:
                    throw new Exception("unknown compare type");
            }
        }

        //should be called only when items state is actual
        private int RemoveEquipmentByRestrictionsComparator(UnitEquipment left, UnitEquipment right)
        {
            // Orders slots by type weight first and then by Index. Example: armor at index 3 sorts
            // before a weapon at index 0, because weight 1 is less than 2.
            int weight_type_left = GetEquipmentTypeWeight(left);
            int weight_type_right = GetEquipmentTypeWeight(right);
            if(weight_type_left > weight_type_right)
                return 1;
            else if(weight_type_left < weight_type_right)
                return -1;

            if(left.Index > right.Index)
                return 1;
            else if(left.Index < right.Index)
                return -1;
            
            return 0;
        }

        public UnitEquipment GetCurrentWeapon()
        {
            // Picks the first weapon slot whose entry has a default attack ability. If there is
            // none, it falls back to the unit's default equipment, and returns null when neither
            // has one.
            foreach(var equipment in _equipments)
            {
                if(equipment.Equipment.Type != EquipmentType.WEAPON_EQUIPMENT)
                {
                    continue;
                }

                DefaultAttackAbilityEntry defAttack = DataHelper.AbilityData.GetDefaultAttackAbilityEntry(equipment.EquipmentEntry);
                if(defAttack != null)
                {
                    return equipment;
                }
            }

            foreach(var defEquipment in _unit.GetDefaultEquipmentContainer())
            {
                if(DataHelper.AbilityData.GetDefaultAttackAbilityEntry(defEquipment.EquipmentEntry) != null)
                {
                    return defEquipment;
                }
            }
            return null;
        }

        public static string GetNameForSlotType(EquipmentType type)
        {
            // Looks up the slot's localization key and returns the localized text.
            var lidList = _equipmentDataDictionary[type].Description;
            return Localization.Get(lidList);
        }

        #region MY_BLOCK

        public bool CanEquip(StoredEquipment equipment, int count = 0)
        {
            // With the default count of 0, the space check passes unless free space is negative,
            // so in practice only the restrictions decide.
            return GetFreeSpace(equipment) >= count && equipment.GetRestrictions().Check(_unitRestrictionsContext);
        }

        public bool CanChange(StoredEquipment storedEquipment)
        {
            // Changing requires a slot of that type to be worn already, besides the restrictions
            // passing.
            if (!HasEquipment(storedEquipment.Description.Type))
            {
                return false;
            }
            return storedEquipment.GetRestrictions().Check(_unitRestrictionsContext);
        }

        public bool TryEquip(StoredEquipment equipment, int count)
        {
            if (CanEquip(equipment, count))
            {
                AddEquipment(equipment.Entry, count);
                return true;
            }
            else
            {
                // Only unmet restrictions produce a message. A failure caused only by lack of
                // space shows nothing and still returns false.
                var result = equipment.GetRestrictions().CheckOrGetNotCompletedDescriptions(_unitRestrictionsContext);
                if (!result)
                {
                    string description = string.Join("\n", result.NotCompletedData.ToArray());
                    Main.Instance.GuiManager.ShowMessage(description);
                }
            }
            return false;
        }

        #endregion

        #region MY_BLOCK_2

        private bool EquipmentCanBecameUseless(UnitEquipment equipment)
        {
            // True when any merged restriction is negated and carries a unit-stat extension, since
            // a stat change can then make it fail.
            var mergedRestrictions = EquipmentRestrictionsHelper.GetMergedRestrictions(equipment.EquipmentEntry);
            foreach(var rest in mergedRestrictions)
            {
                if(!rest.Negate)
                {
                    continue;
                }

                var statRest = rest.GetExtension<UnitStatRestriction>(UnitStatRestriction.Ext);
                if(statRest == null)
                {
                    continue;
                }

                return true;
            }
            return false;
        }

        //should be called only when items state is actual
        private bool RestrictionsComplete(UnitEquipment equipment)
        {
            // Merged restrictions of the entry are checked against this unit's restriction
            // context.
            var mergedRestrictions = EquipmentRestrictionsHelper.GetMergedRestrictions(equipment.EquipmentEntry);
            var restrictions = new RestrictionsCollection(mergedRestrictions);
            return restrictions.Check(_unitRestrictionsContext);
        }


        //should be called only when items state is actual
        public bool HasUselessItem()
        {
            // Stops at the first slot whose restrictions fail.
            foreach(var item in _equipments)
            {
                if(IsItemUseless(item))
                {
                    return true;
                }
            }
            return false;
        }

        //should be called only when items state is actual
        public IEnumerable<UnitEquipment> GetUsefulItems()
        {
            // Lazy: the filter runs at enumeration time, so results reflect the list and stats as
            // they are then.
            return this.Where(i => !IsItemUseless(i));
        }

        //should be called only when items state is actual
        private bool IsItemUseless(UnitEquipment item)
        {
            // Useless here means the merged restrictions no longer hold for the unit.
            return !RestrictionsComplete(item);
        }

        //should be called only when items state is actual
        [NotNull]
        public bool IsWeaponUseless()
        {
            // A unit without any weapon has no useless weapon.
            var weapon = GetCurrentWeapon();
            return weapon != null && IsItemUseless(weapon);
        }

        #endregion
        
        public UnitEquipment GetCandidateToUseCustomView(StoredEquipmentView view, out string forbiddenReason)
        {
            var viewEquipmentType = view.GetEquipmentType();
            // Only the first slot of the view's equipment type is tried.
            var candidate = _equipments.FirstOrDefault(element => element.GetEquipmentType() == viewEquipmentType);

            // Rejects when no slot exists, when the battle class differs, or when the weapon
            // sub-role or armor type does not match. The reason key is chosen by the view's type,
            // with a generic key for supply types.
            if(candidate == null || view.GetBattleClass().Type != candidate.StoredEquipmentCandidate.Description.BattleClass || !candidate.IsEquipmentViewSameType(view))
            {
                switch (viewEquipmentType)
                {
                    case EquipmentType.WEAPON_EQUIPMENT:{
                        forbiddenReason = "LID.EquipmentView.UseCorrectWeapon";
                        return null;
                    }
                    case EquipmentType.ARMOR_EQUIPMENT:{
                        forbiddenReason = "LID.EquipmentView.UseCorrectArmor";
                        return null;
                    }
                    default: {
                        forbiddenReason = "LID.EquipmentView.UseCorrectEquipment";
                        return null;
                    }
                }
            }
            // A slot may carry only one custom view; it must be reverted before another can apply.
            if(candidate.HasCustomEquipmentView())
            {
                forbiddenReason = "LID.EquipmentView.AlreadyUsedAnotherView";
                return null;
            }
            
            // Reasons are localization keys; success leaves the reason empty.
            forbiddenReason = string.Empty;
            return candidate;
        }
        
        public bool TryApplyEquipmentView(StoredEquipmentView view)
        {
            // The checks run before anything changes, so any early return leaves storage and slots
            // untouched. The forbidden reason from the candidate search is discarded here.
            if(Game.IsNotOurNormalLocation())
            {
                return false;
            }
            
            if(view == null || view.Index == StoredItemIndex.Invalid)
            {
                Logger.Error("Try apply invalid view (null or not from storage)");
                return false;
            }
            
            string forbiddenReason;
            var candidate = GetCandidateToUseCustomView(view, out forbiddenReason);
            if(candidate == null)
            {
                return false;
            }
            
            // One view is taken from storage before the slot is changed and the server is told.
            // The message carries the slot type, the slot Index and the view's storage index.
            Game.Instance.Location.Storage.Remove(view.Index, 1);
            candidate.ApplyEquipmentView(view);
            
            ItemCommand.SendApplyEquipmentView(_unit, candidate.GetEquipmentType(), candidate.Index, (int)view.Index);
            _unit.VisualController.SetDirty();
            return true;
        }
        #endregion
    }
}
