/*
 * Presents the six typed storages as one inventory. Load fills each storage from a server
 * location. Add and Remove try the storages in list order and stop at the first one that handles
 * the call, and enumeration walks every storage in that same order. Each storage receives
 * CalculateNewIndex, so a new stack's index is unique across all storages and not only within its
 * own. OnItemsChanged is called after each Load, Add and Remove, and OnItemReplaced is raised only
 * through DispatchItemReplaced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UnityUI;
using Sh.Utils.Log;
using static Sh.SharedData;

namespace Sh.Storage
{
	public class ItemStorage : IItemStorage
	{
		public event Action<StoredItem, StoredItem> OnItemReplaced;
		
		private readonly EquipmentStorage _equipmentStorage;
		private readonly ChestStorage _chestStorage;
		private readonly CraftPieceStorage _craftPieceStorage;
		private readonly EquipmentViewStorage _equipmentViewStorage;
		private readonly GemstoneStorage _gemstoneStorage;
		private readonly RuneStorage _runeStorage;
		
		private readonly LockableVoidEvent _onItemsChanged = new LockableVoidEvent();
		private readonly List<IItemStorage> _allStorages;
		/// <summary>
		/// A single enumerator instance created at construction; GetEnumerator builds a separate
		/// enumerator for each call, so enumerations running at once do not interfere.
		/// </summary>
		private readonly IEnumerator<StoredItem> _allStoragesEnumerator;
		private const string SharedDataReviewedStateName = "IsStorageReviewed";

		public ItemStorage()
		{
			_equipmentStorage = new EquipmentStorage(CalculateNewIndex);
			_chestStorage = new ChestStorage(CalculateNewIndex);
			_craftPieceStorage = new CraftPieceStorage(CalculateNewIndex);
			_equipmentViewStorage = new EquipmentViewStorage(CalculateNewIndex);
			_gemstoneStorage = new GemstoneStorage(CalculateNewIndex);
			_runeStorage = new RuneStorage(CalculateNewIndex);
			// This order is the order in which Add, Remove, IsStackable and enumeration try the
			// storages.
			_allStorages = new List<IItemStorage>
			{
				_equipmentStorage,
				_chestStorage,
				_craftPieceStorage,
				_equipmentViewStorage,
				_gemstoneStorage,
				_runeStorage
			};
			_allStoragesEnumerator = new ItemStorageEnumerator(_allStorages);
		}
		
		public LockableVoidEvent OnItemsChanged => _onItemsChanged;
		
		public IEnumerable<StoredEquipment> Equipments => _equipmentStorage.GetItems();
		public IEnumerable<StoredChest> Chests => _chestStorage.GetItems();
		public IEnumerable<StoredCraftPiece> CraftPieces => _craftPieceStorage.GetItems();
		public IEnumerable<StoredGemstone> Gemstones => _gemstoneStorage.GetItems();
		public IEnumerable<StoredRune> Runes => _runeStorage.GetItems();
		public IEnumerable<StoredEquipmentView> EquipmentViews => _equipmentViewStorage.GetItems();

		private StoredItemIndex CalculateNewIndex()
		{
			// Takes the highest index across all storages and adds one: indices 3 and 7 give 8,
			// and an empty storage gives 1. It runs before the new item is listed, so that item
			// does not count.
			return (StoredItemIndex) (this.Select(item => item.Index).DefaultIfEmpty(0).Max() + 1);
		}
		
		public void Load(ServerInteraction.Location location)
		{
			// Reads an account flag that is false on the first load and that Load sets to true at
			// the end; only while the flag is false are all loaded equipments marked as reviewed.
			bool isSessionNotUpdated = SharedData.AccountDependent.LoadBool(SharedDataReviewedStateName, false);
			// Lock and Unlock act on the storage reached through Game.Instance.Location.Storage,
			// and only when Game.IsOurNormalLocation holds.
			LockChangedEvent();

			foreach (IItemStorage storage in _allStorages)
			{
				storage.Load(location);
			}

			if (!isSessionNotUpdated)
			{
				// Update reviewed state for all equipments
				foreach (StoredEquipment equipment in _equipmentStorage.GetItems())
				{
					equipment.SetReviewed();
				}
			}
			
			OnItemsChanged.Call();
			
			UnlockChangedEvent();
			AccountDependent.SaveBool(SharedDataReviewedStateName, true);
		}

		public StoredItem Add(StoredItem candidate)
		{
			// The storages receive the result of CreateCopy, not the caller's object, and the
			// returned item can be an existing stack that absorbed the copy.
			candidate = StoredItemFactory.CreateCopy(candidate);
			
			StoredItem addedItem = null;
			foreach (IItemStorage storage in _allStorages)
			{
				addedItem = storage.Add(candidate);
				if (addedItem != null)
				{
					break;
				}
			}
			
			OnItemsChanged.Call();
			Logger.LogFormat("[STORAGE_OPERATION] ADD item {0}, index {1}", addedItem.GetItemId(), addedItem.Index);
			return addedItem;
		}
		
		public TStoredItem AddAndCast<TStoredItem>(TStoredItem candidate) where TStoredItem : StoredItem
		{
			return (TStoredItem) Add(candidate);
		}

		public bool Remove(StoredItemIndex index, int count)
		{
			Logger.LogFormat("[STORAGE_OPERATION] REMOVE index {0} count {1}", index, count);
			
			bool success = false;
			foreach (IItemStorage storage in _allStorages)
			{
				// Stops at the first storage that holds this index; OnItemsChanged is called even
				// when no storage does.
				if (storage.Remove(index, count))
				{
					success = true;
					break;
				}
			}
				
			OnItemsChanged.Call();
			return success;
		}

		public bool IsStackable(StoredItem lhs, StoredItem rhs)
		{
			// Both items must report the same item type, and at least one storage must accept the
			// pair.
			return
				lhs.GetItemType() == rhs.GetItemType() &&
				_allStorages.Any(storage => storage.IsStackable(lhs, rhs));
		}

		public IEnumerator<StoredItem> GetEnumerator()
		{
			IEnumerator<StoredItem> enumerator = new ItemStorageEnumerator(_allStorages);
			enumerator.Reset();
			return enumerator;
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public static void LockChangedEvent()
		{
			if (Game.IsOurNormalLocation())
			{
				Game.Instance.Location.Storage.OnItemsChanged.Lock();
			}
		}

		public static void UnlockChangedEvent()
		{
			if (Game.IsOurNormalLocation())
			{
				Game.Instance.Location.Storage.OnItemsChanged.Unlock();
			}
		}
		
		public void DispatchItemReplaced(StoredEquipment stored, StoredEquipment updatedEquipment)
		{
			OnItemReplaced?.Invoke(stored, updatedEquipment);
		}
	}
}
