/*
 * Serializable list of style names exposed as StyleTag objects. One Enumerator, built on first
 * access, creates the tags lazily and caches one per string, so reading the same name twice
 * returns the same instance. Count, the indexer and enumeration all read the live list, so changes
 * from Add, which rejects duplicate names, and Remove show up at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Sh.UnityUI
{
    [System.Serializable]
    public class StyleTagCollection : IEnumerable<StyleTag>
    {
        [SerializeField] private List<string> _data;

        /// <summary>
        /// Created on first use and kept for the collection's lifetime. It refers to _data itself
        /// rather than a copy.
        /// </summary>
        private Enumerator _enumerator;

        public int Count
        {
            get { return GetEnumeratorImpl().Count; }
        }

        public StyleTag this[int index]
        {
            get { return GetEnumeratorImpl()[index]; }
        }

        public int IndexOf(string value)
        {
            return _data.IndexOf(value);
        }

        public string[] AsArray()
        {
            return _data.ToArray();
        }

        private Enumerator GetEnumeratorImpl()
        {
            return _enumerator ?? (_enumerator = new Enumerator(_data));
        }

        /// <summary>
        /// Walks the shared object by index instead of calling its MoveNext. This way several
        /// foreach loops can run at once without moving each other's position.
        /// </summary>
        public IEnumerator<StyleTag> GetEnumerator()
        {
            var shared = GetEnumeratorImpl();
            for (int i = 0; i < shared.Count; i++)
                yield return shared[i];
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public bool Add(StyleTag tag)
        {
            if (_data.Contains(tag.Value))
                return false;

            _data.Add(tag.Value);
            return true;
        }

        public bool Remove(StyleTag tag)
        {
            return _data.Remove(tag.Value);
        }

        public bool Contains(StyleTag tag)
        {
            return _data.Contains(tag.Value);
        }

        public class Enumerator : IEnumerator<StyleTag>
        {
            private readonly List<string> _data;
            /// <summary>
            /// Maps each name to its single StyleTag instance. An entry stays even after its name
            /// is removed from _data.
            /// </summary>
            private readonly Dictionary<string, StyleTag> _cache;

            private int _current;

            public Enumerator(List<string> data)
            {
                _data = data;
                _cache = new Dictionary<string, StyleTag>(_data.Count);
                _current = -1;
            }

            public void Dispose()
            {
                // Dispose rewinds the position, so the enumerator can be used again.
                _current = -1;
            }

            public void Reset()
            {
            }

            /// <summary>
            /// An empty list reports no items at once. Otherwise each call advances one step, so
            /// with 2 names it returns true, true, then false.
            /// </summary>
            public bool MoveNext()
            {
                if (_data.Count == 0)
                    return false;

                return ++_current < _data.Count;
            }

            public StyleTag Current
            {
                get { return this[_current]; }
            }

            object IEnumerator.Current
            {
                get { return Current; }
            }

            public int Count
            {
                get { return _data.Count; }
            }

            public StyleTag this[int index]
            {
                get
                {
                    string v = _data[index];
                    if (_cache.ContainsKey(v))
                        return _cache[v];

                    var res = new StyleTag(v);
                    _cache.Add(v, res);

                    return res;
                }
            }
        }
    }
}
