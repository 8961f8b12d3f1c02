/*
 * Holds resource amounts in one dictionary keyed by type. A missing type and a zero both read as
 * 0, but only a stored key counts for Contains and Count. Instances come from serialized
 * Settings.Resources, with duplicate types summed, and go back out through ToData or AsReward.
 * Clone, Invert and the + and - operators each return a new collection and leave their operands
 * unchanged. The indexer setter overwrites, while the sequence constructor and CreateFromData add.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Sh.Settings;

namespace Sh
{
    /// <summary>
    /// Amounts of resources by type, looked up like a dictionary (an absent type reads as 0).
    /// </summary>
    public class ResourcesCollection : IEnumerable<KeyValuePair<ResourceType, int>>
    {
        /// <summary>
        /// Zero amounts stay as keys once set: {DIAMOND:5} - {DIAMOND:5} gives {DIAMOND:0}, which
        /// Contains and Count still see but IsEmpty treats as empty.
        /// </summary>
        private readonly Dictionary<ResourceType, int> _values = new Dictionary<ResourceType, int>();

        public ResourcesCollection()
        {
        }

        public ResourcesCollection(ResourceType type, int value)
        {
            _values[type] = value;
        }

        public ResourcesCollection(KeyValuePair<ResourceType, int> value)
            : this(value.Key, value.Value)
        {
        }

        /// <summary>
        /// Amounts of the same type add up.
        /// </summary>
        public ResourcesCollection(IEnumerable<KeyValuePair<ResourceType, int>> values)
        {
            foreach (var pair in values)
            {
                _values[pair.Key] = Opt(pair.Key) + pair.Value;
            }
        }

        /// <summary>
        /// Builds a collection from the data, then copies its entries through the sequence
        /// constructor, since a ResourcesCollection is itself a sequence of type and amount pairs;
        /// null data gives an empty collection.
        /// </summary>
        public ResourcesCollection(Settings.Resources data)
            : this(CreateFromData(data))
        {
        }

        public static ResourcesCollection CreateEmpty()
        {
            return new ResourcesCollection();
        }

        public static ResourcesCollection CreateFromData(Settings.Resources data)
        {
            var result = new ResourcesCollection();
            if (data == null)
            {
                return result;
            }

            foreach (var value in data.ValuesList)
            {
                // Adds rather than overwrites, so two entries of DIAMOND 3 and DIAMOND 4 give
                // DIAMOND 7.
                result[value.Type] = result.Opt(value.Type, 0) + value.Value;
            }

            return result;
        }

        public Settings.Resources ToData()
        {
            // One ResourceValue per stored key, zeros included, in the dictionary's enumeration
            // order.
            return new Settings.Resources(_values.Select(pair => new Settings.Resources.Types.ResourceValue(pair.Key, pair.Value)).ToList());
        }

        public int this[ResourceType type]
        {
            get { return Opt(type); }
            set { _values[type] = value; }
        }

        public bool Contains(ResourceType type)
        {
            return _values.ContainsKey(type);
        }

        public void Remove(ResourceType type)
        {
            _values.Remove(type);
        }

        public int Opt(ResourceType type, int defaultValue = 0)
        {
            int value;
            return _values.TryGetValue(type, out value) ? value : defaultValue;
        }

        public int Count
        {
            get { return _values.Count; }
        }

        public bool IsEmpty()
        {
            // Also true for a collection with no keys, since All over nothing holds.
            return _values.Values.All(value => value == 0);
        }

        /// <summary>
        /// These amounts given as a resources reward.
        /// </summary>
        public Reward AsReward()
        {
            return new Reward(Reward.Types.Type.RESOURCES_REWARD, ToData());
        }

        public ResourcesCollection Clone()
        {
            var result = new ResourcesCollection();
            foreach (var pair in _values)
            {
                result[pair.Key] = pair.Value;
            }

            return result;
        }

        /// <summary>
        /// The same types with opposite signs: a price turned into a change of the held amounts.
        /// </summary>
        public ResourcesCollection Invert()
        {
            var result = new ResourcesCollection();
            foreach (var pair in _values)
            {
                result[pair.Key] = -pair.Value;
            }

            return result;
        }

        public static ResourcesCollection operator +(ResourcesCollection a, ResourcesCollection b)
        {
            // Clones a first, so neither operand changes, and types found only in b are added:
            // {DIAMOND:10} + {DIAMOND:4, GEM_DUST_COMMON:2} gives {DIAMOND:14, GEM_DUST_COMMON:2}.
            var result = a.Clone();
            foreach (var pair in b)
            {
                result[pair.Key] = result.Opt(pair.Key, 0) + pair.Value;
            }

            return result;
        }

        public static ResourcesCollection operator -(ResourcesCollection a, ResourcesCollection b)
        {
            // Adds b's negation: {DIAMOND:10} - {DIAMOND:4} gives {DIAMOND:6}, and a type found
            // only in b comes out negative.
            return a + b.Invert();
        }

        public IEnumerator<KeyValuePair<ResourceType, int>> GetEnumerator()
        {
            return _values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public override string ToString()
        {
            return string.Join(", ", _values.Select(pair => pair.Key + ":" + pair.Value));
        }

        /// <summary>
        /// The amounts with their resources' localized names, one entry per resource, joined by the
        /// separator.
        /// </summary>
        public string ToString(string separator)
        {
            // Each amount is formatted by StringUtils.FormatInt and followed by the localized name
            // from its resource description.
            return string.Join(separator, _values.Select(pair => StringUtils.FormatInt(pair.Value) + " " + Localization.Get(DataHelper.GetResourceDescription(pair.Key).Name)).ToArray());
        }
    }
}
