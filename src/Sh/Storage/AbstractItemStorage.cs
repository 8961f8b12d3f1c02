/*
 * Holds the items of one stored-item type: Load fills it from a server location, Add merges a new
 * item into a matching stack or starts a new one, and Remove drains the stacks that share an
 * index. _items and _castedItems hold the same instances, one typed as TItem for GetItems and one
 * as StoredItem for enumeration, and Load, AddConcrete and Remove each update both. Subclasses
 * supply LoadConcrete to build items and IsStackableConcrete to decide what merges, and may
 * override OnRemoveItem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.ServerInteraction;

namespace Sh.Storage
{
	public abstract class AbstractItemStorage<TItem> : IItemStorage where TItem : StoredItem
	{
		private readonly List<TItem> _items = new List<TItem>();
		private readonly List<StoredItem> _castedItems = new List<StoredItem>();
		/// <summary>
		/// Called only when an added item starts a new stack, so a merged item gets no index of its
		/// own.
		/// </summary>
		private readonly Func<StoredItemIndex> _getNewIndex;
		
		protected AbstractItemStorage(Func<StoredItemIndex> getNewIndex)
		{
			_getNewIndex = getNewIndex;
		}
		
		public void Load(ServerInteraction.Location location)
		{
			// ToList enumerates LoadConcrete once, so both lists receive the same objects even
			// when LoadConcrete returns a lazy query that would build new ones on each pass.
			List<TItem> items = LoadConcrete(location).ToList();
			_items.Clear();
			_items.AddRange(items);
			_castedItems.Clear();
			_castedItems.AddRange(items.Cast<StoredItem>());
		}

		public virtual StoredItem Add(StoredItem candidate)
		{
			// Null tells the caller that this storage does not take this type of item.
			return candidate is TItem item ? AddConcrete(item) : null;
		}
		
		private StoredItem AddConcrete(TItem item)
		{
			// On a merge the existing stack's count grows and that stack is returned, not the
			// candidate.
			TItem itemToStack = FindItemToStack(item);
			StoredItem result;
			
			if (itemToStack != null)
			{
				itemToStack.Count += item.Count;
				result = itemToStack;
			}
			else
			{
				item.SetRecalculatedIndex(_getNewIndex());
				_items.Add(item);
				_castedItems.Add(item);
				result = item;
			}
			return result;
		}

		public virtual bool Remove(StoredItemIndex index, int count)
		{
			List<TItem> itemsByIndexes = _items.Where(item => item.Index == index).ToList();
			
			// False only when no item has this index; otherwise any count returns true, including
			// zero, and a count larger than the matching stacks hold removes all of them.
			if (itemsByIndexes.Count == 0)
			{
				return false;
			}
			
			int countToRemove = count;
			while (countToRemove > 0 && itemsByIndexes.Count > 0)
			{
				TItem itemToChange = itemsByIndexes[itemsByIndexes.Count - 1];
				// This compares against the remaining count: with count 5 and stacks of 3 then 4
				// (last first), the 4-stack is removed and 1 is left, which is then taken from the
				// 3-stack.
				if (itemToChange.Count > countToRemove)
				{
					itemToChange.Count -= countToRemove;
					countToRemove = 0;
				}
				else
				{
					countToRemove -= itemToChange.Count;
					_items.Remove(itemToChange);
					_castedItems.Remove(itemToChange);
					OnRemoveItem(itemToChange);
					itemsByIndexes.RemoveAt(itemsByIndexes.Count - 1);
				}
			}
			return true;
		}

		/// <summary>
		/// Runs only for a stack removed whole, not for one whose count is only reduced.
		/// </summary>
		protected virtual void OnRemoveItem(TItem item)
		{
		}

		public virtual bool IsStackable(StoredItem lhs, StoredItem rhs)
		{
			return lhs is TItem leftItem && rhs is TItem rightItem && IsStackableConcrete(leftItem, rightItem);
		}
		
		protected TItem FindItemToStack(TItem item)
		{
			return _items.FirstOrDefault(storedItem => IsStackable(storedItem, item));
		}

		public IEnumerable<TItem> GetItems()
		{
			return _items;
		}

		public System.Collections.Generic.IEnumerator<StoredItem> GetEnumerator()
		{
			return _castedItems.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public abstract IEnumerable<TItem> LoadConcrete(ServerInteraction.Location location);
		protected abstract bool IsStackableConcrete(TItem lhs, TItem rhs);
	}
}
