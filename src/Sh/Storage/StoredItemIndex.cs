using System;

namespace Sh.Storage
{
    /// <summary>
    /// The slot number of an item in the player's storage, as the server keeps it; items shown
    /// but not stored (gem dust, scrolls, candidates) have the invalid one. It converts to and from
    /// the server's int.
    /// </summary>
    public readonly struct StoredItemIndex : IEquatable<StoredItemIndex>, IComparable<StoredItemIndex>
    {
        public static readonly StoredItemIndex Invalid = new StoredItemIndex(-1);

        private readonly int _value;

        private StoredItemIndex(int value)
        {
            _value = value;
        }

        public static implicit operator StoredItemIndex(int value)
        {
            return new StoredItemIndex(value);
        }

        public static implicit operator int(StoredItemIndex index)
        {
            return index._value;
        }

        public static bool operator ==(StoredItemIndex lhs, StoredItemIndex rhs)
        {
            return lhs._value == rhs._value;
        }

        public static bool operator !=(StoredItemIndex lhs, StoredItemIndex rhs)
        {
            return lhs._value != rhs._value;
        }

        public bool Equals(StoredItemIndex other)
        {
            return _value == other._value;
        }

        public override bool Equals(object obj)
        {
            return obj is StoredItemIndex other && Equals(other);
        }

        public override int GetHashCode()
        {
            return _value;
        }

        public int CompareTo(StoredItemIndex other)
        {
            return _value.CompareTo(other._value);
        }

        public override string ToString()
        {
            return _value.ToString();
        }
    }
}
