/*
 * Keeps loaders in two places that are updated together: a dictionary for lookup by name, and a
 * list whose order callers control through Add (back) and AddToFront (front). Front returns the
 * head of that list and Count counts list entries.
 */
using System.Collections.Generic;

namespace Sh.ResourceLoading.LoaderFromServer
{
    class SingleResourceLoaderCollection
    {
        private readonly Dictionary<string, SingleResourceLoader> _nameToValue = new Dictionary<string, SingleResourceLoader>();
        private readonly List<SingleResourceLoader> _ordered = new List<SingleResourceLoader>();

        public SingleResourceLoaderCollection()
        {

        }

        public void Add(SingleResourceLoader loader)
        {
            // The dictionary entry for a name is overwritten, but the list still gains an entry.
            // Adding two loaders with the same name leaves both in the list and one in the
            // dictionary.
            _nameToValue[loader.GetName()] = loader;
            _ordered.Add(loader);
        }

        public void AddToFront(SingleResourceLoader loader)
        {
            _nameToValue[loader.GetName()] = loader;
            _ordered.Insert(0, loader);
        }

        /// <summary>
        /// Membership is checked by the loader's name only. A different loader object that shares
        /// the name passes the check and is removed from the dictionary.
        /// </summary>
        public void TryRemove(SingleResourceLoader loader)
        {
            if (Contains(loader))
            {
                Remove(loader);
            }
        }
        
        public void Remove(SingleResourceLoader loader)
        {
            _nameToValue.Remove(loader.GetName());
            _ordered.Remove(loader);
        }

        private bool Contains(SingleResourceLoader loader)
        {
            return Contains(loader.GetName());
        }
        
        public bool Contains(string name)
        {
            return _nameToValue.ContainsKey(name);
        }

        public SingleResourceLoader Get(string name)
        {
            // Throws KeyNotFoundException for an unknown name, so callers check Contains first.
            return _nameToValue[name];
        }

        public int Count()
        {
            return _ordered.Count;
        }

        public SingleResourceLoader Front()
        {
            // Throws ArgumentOutOfRangeException when the list is empty. Check Count first.
            return _ordered[0];
        }
    }
}
