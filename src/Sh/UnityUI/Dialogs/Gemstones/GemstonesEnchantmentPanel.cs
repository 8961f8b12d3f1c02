/*
 * Base for enchantment panels that list every gemstone the player owns in a carousel and write gem
 * changes back to equipment or storage. InitGemstones collects gems socketed in units' equipment
 * and in stored equipment into one group, and loose storage gems into another. It sorts each
 * group, keeps the flat list in Gemstones, and splits both into rows of five in GemstonesRows.
 * Each GemstoneData is created Active, wired to this panel's select, remove and drag handlers, and
 * given the panel as its active-state checker, so subclasses set behaviour through the abstract
 * members. The static helpers change gems by removing the holding equipment or gem and adding a
 * rebuilt one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.Settings;
using Sh.Storage;
using Sh.Units;
using Sh.UnityUI.Dialogs.Gemstones.Carousel;
using UnityEngine;

namespace Sh.UnityUI.Dialogs.Gemstones
{
    public abstract class GemstonesEnchantmentPanel : BaseEnchantmentPanel, GemstoneData.IActiveStateChecker
    {
        /// <summary>
        /// Flat list in the same order as the rows: socketed gems first, then loose ones.
        /// </summary>
        protected readonly List<GemstoneData> Gemstones = new List<GemstoneData>();
        protected readonly IList<GemCarouselRowData> GemstonesRows = new List<GemCarouselRowData>();

        protected void InitGemstones()
        {
            // Unit-equipped and stored-equipment gems share one list, so they sort together as a
            // single block ahead of loose gems.
            List<GemstoneData> gemstonesFromUnitsEquipments = new List<GemstoneData>();
            LoadGemstonesFromUnitsEquipments(gemstonesFromUnitsEquipments);
            LoadGemstonesFromEquipments(gemstonesFromUnitsEquipments);

            List<GemstoneData> gemstonesFromStorage = GetGemstonesFromStorage();

            gemstonesFromUnitsEquipments.Sort(GemstonesComparer);
            gemstonesFromStorage.Sort(GemstonesComparer);

            Gemstones.Clear();
            Gemstones.AddRange(gemstonesFromUnitsEquipments);
            Gemstones.AddRange(gemstonesFromStorage);

            GemstonesRows.Clear();
            // The split line is only added when socketed gems exist, so a storage-only list has no
            // leading divider.
            if (gemstonesFromUnitsEquipments.Any())
            {
                SetupRows(gemstonesFromUnitsEquipments, GemstonesRows);
                GemstonesRows.Add(GemCarouselRowData.GetRowSplitLine());
            }

            SetupRows(gemstonesFromStorage, GemstonesRows);
        }

        /// <summary>
        /// Order: gems at max experience for their level first, then higher rarity, then higher
        /// GemstoneId, then higher experience. Example: same rarity, ids 3 and 5 puts id 5 first;
        /// two id-5 gems with experience 10 and 40 put the 40 one first.
        /// </summary>
        private int GemstonesComparer(GemstoneData x, GemstoneData y)
        {
            if (x.IsOnMaxExperienceForCurrentLevel() && !y.IsOnMaxExperienceForCurrentLevel())
            {
                return -1;
            }
            if (!x.IsOnMaxExperienceForCurrentLevel() && y.IsOnMaxExperienceForCurrentLevel())
            {
                return 1;
            }
            if (x.Gemstone.GetRarity() == y.Gemstone.GetRarity())
            {
                int rarityValue;
                rarityValue = x.Gemstone.Entry.GemstoneId.CompareTo(y.Gemstone.Entry.GemstoneId);
                return rarityValue == 0 ? -x.Gemstone.Entry.Experience.CompareTo(y.Gemstone.Entry.Experience) : -rarityValue;
            }
            return -x.Gemstone.GetRarity().CompareTo(y.Gemstone.GetRarity());
        }
        
        private void LoadGemstonesFromUnitsEquipments(List<GemstoneData> gemstones)
        {
            var units = Game.Instance.Location.Units;
            foreach (Unit unit in units)
            {
                foreach (UnitEquipment unitEquipment in unit.GetEquipmentContainer())
                {
                    // Each unit's candidate equipment is scanned, and the unit is passed so those
                    // gems know which unit wears them.
                    StoredEquipment storedEquipment = unitEquipment.StoredEquipmentCandidate;
                    AddGemstonesFromEquipment(gemstones, storedEquipment, unit);
                }
            }
        }
        
        private void LoadGemstonesFromEquipments(List<GemstoneData> gemstones)
        {
            ItemStorage storage = Game.Instance.Location.Storage;
            foreach (StoredEquipment storedEquipment in storage.Equipments)
            {
                AddGemstonesFromEquipment(gemstones, storedEquipment);
            }
        }

        private List<GemstoneData> GetGemstonesFromStorage()
        {
            List<GemstoneData> gemstones = new List<GemstoneData>();

            ItemStorage storage = Game.Instance.Location.Storage;
            foreach (StoredGemstone storedGemstone in storage.Gemstones)
            {
                // A stack with Count n yields n entries that all refer to the same StoredGemstone.
                for (int j = 0; j < storedGemstone.Count; j++)
                {
                    GemstoneData gemstone = GetNewGemstone(storedGemstone);
                    gemstones.Add(gemstone);
                }
            }

            return gemstones;
        }

        private void AddGemstonesFromEquipment(List<GemstoneData> gemstones, StoredEquipment equipment, Unit unit = null)
        {
            EquipmentEntry equipmentEntry = equipment.Entry;
            for (int i = 0; i < equipmentEntry.GemstonesList.Count; i++)
            {
                // Empty sockets are skipped.
                if (equipmentEntry.GemstonesList[i].Gemstone == null)
                {
                    continue;
                }

                // An equipment stack of Count n repeats each socketed gem n times, each with its
                // own one-count candidate carrying the equipment, slot id and unit.
                for (int j = 0; j < equipment.Count; j++)
                {
                    GemstoneData gemstone = GetNewGemstone(StoredItemFactory.CreateGemstoneCandidate(equipmentEntry.GemstonesList[i].Gemstone, 1), equipment, equipmentEntry.GemstonesList[i].SlotId, unit);
                    gemstones.Add(gemstone);
                }
            }
        }

        private GemstoneData GetNewGemstone(StoredGemstone storedGemstone, StoredEquipment equipment = null, int? slotId = null, Unit unit = null)
        {
            GemstoneData gemstone = new GemstoneData(storedGemstone, equipment, slotId, unit);
            // Every gem starts Active and is bound to this panel's handlers; the subclass
            // implementations decide what select, remove and drag do.
            gemstone.SetState(GemstoneData.StateType.Active);
            gemstone.OnSelect += SelectGemstone;
            gemstone.OnRemove += RemoveGemstone;
            gemstone.OnBeginDrag += BeginDragGemstone;
            gemstone.OnEndDrag += EndDragGemstone;
            gemstone.SetActiveChecker(this);
            return gemstone;
        }

        /// <summary>
        /// Chunks items into rows of five: 12 items give rows of 5, 5 and 2, and an empty list adds
        /// no row.
        /// </summary>
        private void SetupRows<T>(List<T> dataItems, IList<GemCarouselRowData> rows) where T: GemDragItemData
        {
            List<GemDragItemData> items = new List<GemDragItemData>();
            foreach (T gemstoneData in dataItems)
            {
                items.Add(gemstoneData);
                const int itemsPerRow = 5;
                if (items.Count == itemsPerRow)
                {
                    rows.Add(new GemCarouselRowData(items));
                    // A fresh list is started rather than clearing, so the list handed to a
                    // finished row is not changed afterwards.
                    items = new List<GemDragItemData>();
                }
            }

            if (items.Count > 0)
            {
                rows.Add(new GemCarouselRowData(items));
            }
        }

        protected abstract void SelectGemstone(GemDragItemData gemstone);
        protected abstract void RemoveGemstone(GemDragItemData gemstone);

        /// <summary>
        /// Three cases. For a unit's gem, one matching equipment is removed from the unit and
        /// re-added with the gem swapped. For a gem in stored equipment, one equipment is removed
        /// from storage by index and a rebuilt, reviewed copy is added. For a loose gem, one is
        /// removed by index and the new gem added. outEntry is the rebuilt equipment entry, or null
        /// in the loose case.
        /// </summary>
        protected static void ReplaceGemstoneItem(GemstoneData gemstone, GemstoneEntry newGemstoneEntry, out EquipmentEntry outEntry)
        {
            StoredGemstone storedGemstone = StoredItemFactory.CreateGemstoneCandidate(newGemstoneEntry, 1);
            GemstoneData newGemstone = gemstone.CloneWithNewStoredItem(storedGemstone);
            
            if (gemstone.Unit != null)
            {
                Unit unit = gemstone.Unit;
                StoredEquipment oldEquipment = gemstone.Equipment;
                UnitEquipmentContainer equipmentContainer = unit.GetEquipmentContainer();
                equipmentContainer.RemoveEquipment(equipmentContainer.GetEquipment(oldEquipment), 1);
                EquipmentEntry oldEquipmentEntry = newGemstone.Equipment.Entry;
                EquipmentEntry newEquipmentEntry = UpdateGemstoneInEquipment(gemstone.Gemstone.Entry, newGemstone.Gemstone.Entry, oldEquipmentEntry);
                equipmentContainer.AddEquipment(newEquipmentEntry, 1);
                outEntry = newEquipmentEntry;
            }
            else if (gemstone.IsInEquipment())
            {
                StoredEquipment oldEquipment = newGemstone.Equipment;
                EquipmentEntry newEquipmentEntry = UpdateGemstoneInEquipment(gemstone.Gemstone.Entry, newGemstone.Gemstone.Entry, oldEquipment.Entry);
                // The rebuilt entry is computed before the old equipment leaves storage, using the
                // old entry.
                Game.Instance.Location.Storage.Remove(oldEquipment.Index, 1);
                StoredEquipment equipmentCandidate = Game.Instance.Location.Storage.AddAndCast<StoredEquipment>(StoredItemFactory.CreateEquipmentCandidate(newEquipmentEntry, 1));
                equipmentCandidate.SetReviewed();
                outEntry = equipmentCandidate.Entry;
            }
            else
            {
                Game.Instance.Location.Storage.Remove(gemstone.Gemstone.Index, 1);
                Game.Instance.Location.Storage.Add(storedGemstone);
                outEntry = null;
            }
        }

        /// <summary>
        /// Copies the equipment entry, replacing each slot whose gem equals the old entry with the
        /// new gem at the same SlotId; every other field is carried over unchanged.
        /// </summary>
        private static EquipmentEntry UpdateGemstoneInEquipment(GemstoneEntry oldGemstone, GemstoneEntry newGemstone, EquipmentEntry equipmentEntry)
        {
            List<EquipmentGemstoneSlot> rewardGemstonesSlots = new List<EquipmentGemstoneSlot>(equipmentEntry.GemstonesList);
            for (int i = 0; i < rewardGemstonesSlots.Count; i++)
            {
                if (rewardGemstonesSlots[i].Gemstone != null && rewardGemstonesSlots[i].Gemstone == oldGemstone)
                {
                    rewardGemstonesSlots[i] = new EquipmentGemstoneSlot(rewardGemstonesSlots[i].SlotId, newGemstone);
                }
            }

            return new EquipmentEntry(equipmentEntry.EquipmentId, equipmentEntry.TierId, equipmentEntry.RestrictionsList, equipmentEntry.ParametersList, equipmentEntry.HasViewId ? (int?) equipmentEntry.ViewId : null, rewardGemstonesSlots, equipmentEntry.GemstoneSlotsList, equipmentEntry.HasRuneId ? (int?)equipmentEntry.RuneId : null, equipmentEntry.ApplyRuneResultsList);
        }

        /// <summary>
        /// Unlike UpdateGemstoneInEquipment this appends: existing slots stay, and each gem adds a
        /// slot at its equipment slot id holding a fresh entry with the gem's id and experience.
        /// </summary>
        private static EquipmentEntry GetNewEquipmentEntry(IList<GemstoneData> gemstones, EquipmentEntry equipmentEntry)
        {
            List<EquipmentGemstoneSlot> rewardGemstonesSlots = new List<EquipmentGemstoneSlot>(equipmentEntry.GemstonesList);
            for (int i = 0; i < gemstones.Count; i++)
            {
                GemstoneEntry newGemstone = new GemstoneEntry(gemstones[i].Gemstone.Entry.GemstoneId, gemstones[i].Gemstone.Entry.Experience);
                rewardGemstonesSlots.Add(new EquipmentGemstoneSlot(gemstones[i].GetEquipmentSlotId(), newGemstone));
            }

            return new EquipmentEntry(equipmentEntry.EquipmentId, equipmentEntry.TierId, equipmentEntry.RestrictionsList, equipmentEntry.ParametersList, equipmentEntry.HasViewId ? (int?) equipmentEntry.ViewId : null, rewardGemstonesSlots, equipmentEntry.GemstoneSlotsList, equipmentEntry.HasRuneId ? (int?)equipmentEntry.RuneId : null, equipmentEntry.ApplyRuneResultsList);
        }

        /// <summary>
        /// With a unit, that unit's equipment of the same equipment type is swapped for the rebuilt
        /// entry. Without one, the stored equipment is removed by index and a reviewed rebuilt copy
        /// is added. Both return the rebuilt entry.
        /// </summary>
        protected static EquipmentEntry SetGemstonesInEquipment(IList<GemstoneData> gemstones, StoredEquipment storedEquipment, Unit unit = null)
        {
            EquipmentEntry newEquipmentEntry;
            if (unit != null)
            {
                UnitEquipmentContainer equipmentContainer = unit.GetEquipmentContainer();
                equipmentContainer.RemoveEquipment(equipmentContainer.GetEquipment(storedEquipment.GetEquipmentType()), 1);
                newEquipmentEntry = GetNewEquipmentEntry(gemstones, storedEquipment.Entry);
                equipmentContainer.AddEquipment(newEquipmentEntry, 1);
            }
            else
            {
                newEquipmentEntry = GetNewEquipmentEntry(gemstones, storedEquipment.Entry);
                Utils.Log.Logger.Log("[STORAGE_OPERATION] remove equipment by insert gemstone");
                Game.Instance.Location.Storage.Remove(storedEquipment.Index, 1);
                Utils.Log.Logger.Log("newEquipment " + newEquipmentEntry.EquipmentId);
                StoredEquipment equipment = StoredItemFactory.CreateEquipmentCandidate(newEquipmentEntry, 1);
                Utils.Log.Logger.Log("[STORAGE_OPERATION] add equipment by insert gemstone");
                StoredEquipment newEquipment = Game.Instance.Location.Storage.AddAndCast<StoredEquipment>(equipment);
                newEquipment.SetReviewed();
            }
            return newEquipmentEntry;
        }
        
        public abstract void RefreshBeforeRender(GemstoneData gem);
        public abstract bool ShouldRenderTransparent(GemstoneData gem);
        public abstract bool IsDraggable(GemstoneData gem);
        public abstract bool ShouldAddUseButton(GemstoneData gem);

        /// <summary>
        /// Drag hooks default to doing nothing; subclasses override only the ones they need.
        /// </summary>
        protected virtual void BeginDragGemstone(GemDragItemData gemstone)
        {
        }

        protected virtual void EndDragGemstone(GemDragItemData gemstone)
        {
        }

        public abstract bool ShouldShowSimpleTooltipOnClick(GemstoneData gem);

        public abstract string GetLocalizedSimpleTooltipText(GemstoneData gem);
    }
}
