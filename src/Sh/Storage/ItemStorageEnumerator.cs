/*
 * Chains the enumerators of a list of storages, yielding every item of the first storage and then
 * of each next one, in list order.
 */
using System.Collections.Generic;
using Sh.ServerInteraction;

namespace Sh.Storage
{
	public class ItemStorageEnumerator : IEnumerator<StoredItem>
	{
		private readonly List<IItemStorage> _storages;
		
		private int _currentStorageIndex;
		private IEnumerator<StoredItem> _currentEnumerator;
		private StoredItem _currentItem;

		public ItemStorageEnumerator(List<IItemStorage> storages)
		{
			_storages = storages;
			Reset();
		}

		public StoredItem Current => _currentItem;

		object System.Collections.IEnumerator.Current => Current;
		
		public bool MoveNext()
		{
			if (_currentEnumerator.MoveNext())
			{
				_currentItem = _currentEnumerator.Current;
				return true;
			}

			// Skips empty storages; once the last storage is passed, later calls keep returning
			// false.
			while (++_currentStorageIndex < _storages.Count)
			{
				_currentEnumerator = _storages[_currentStorageIndex].GetEnumerator();
				if (_currentEnumerator.MoveNext())
				{
					_currentItem = _currentEnumerator.Current;
					return true;
				}
			}

			return false;
		}

		public void Reset()
		{
			_currentItem = null;
			_currentStorageIndex = 0;
			// Indexes element 0, so the storage list must not be empty; Current stays null until
			// the first successful MoveNext.
			_currentEnumerator = _storages[_currentStorageIndex].GetEnumerator();
		}

		public void Dispose() { }
	}
}
