/*
 * Reuses GameObjects instead of creating and destroying them. Free objects sit deactivated on a
 * stack under an optional root; handed-out objects are tracked in a list. Get pops a free object
 * or calls the instantiator, and Release moves a tracked object back. Clear destroys every object
 * in both collections. Init must run first, because CreateNew relies on the instantiator.
 */
using System;
using System.Collections.Generic;
using Sh.Utils;
using UnityEngine;
using Log = Sh.Utils.Log;

namespace Sh.Units
{
    public class GameObjectPool
    {
        private readonly List<GameObject> _used = new List<GameObject>();
        private readonly Stack<GameObject> _unused = new Stack<GameObject>();
        private string _name;
        private Transform _root;
        private Func<GameObject> _instantiator;

        /// <summary>
        /// The preload objects are created and parked at once, so the first Gets do not need to
        /// instantiate.
        /// </summary>
        public void Init(Func<GameObject> instantiator, int preloadCount = 0, string name = "N/A", Transform root = null)
        {
            if (instantiator == null)
            {
                throw new ArgumentNullException("instantiator");
            }

            _instantiator = instantiator;
            _name = name;
            _root = root;

            for (int i = 0; i < preloadCount; i++)
            {
                MakeUnused(CreateNew());
            }
        }

        public GameObject Get(bool activate = true)
        {
            GameObject item;
            // An object destroyed while parked compares equal to null after Pop. It is dropped,
            // and a new one is created below.
            if (_unused.Count > 0)
            {
                item = _unused.Pop();
                if (item != null)
                {
                    if (activate)
                    {
                        item.SetActive(true);
                    }

                    _used.Add(item);
                    return item;
                }
            }
            
            item = CreateNew();
            if (activate)
            {
                item.SetActive(true);
            }

            _used.Add(item);
            return item;
        }

        private GameObject CreateNew()
        {
            GameObject item = _instantiator.Invoke();
            if (item == null)
            {
                throw new Exception(string.Format("GameObjectPool({0}): instantiator func failed to instantiate effect", _name));
            }

            return item;
        }

        public void Release(GameObject go)
        {
            // Objects this pool never handed out, or that were already released, are ignored with
            // a warning.
            if (!_used.Contains(go))
            {
                Log.Logger.Warning(string.Format("GameObjectPool({0}): failed to release effect, object doesn't exists", _name));
                return;
            }
            _used.Remove(go);
            // A destroyed object is removed from the used list but not parked, so it can never be
            // handed out again.
            if (go == null)
            {
                Log.Logger.Warning(string.Format("GameObjectPool({0}): object instance was already destroyed, fix it!", _name));
                return;
            }
            MakeUnused(go);
        }

        private void MakeUnused(GameObject go)
        {
            // Parking under _root and deactivating it means a pooled object is inactive until Get
            // activates it, or until the caller does when activate is false.
            go.transform.SetParent(_root);
            go.SetActive(false);
            _unused.Push(go);
        }

        public void Clear()
        {
            foreach (GameObject go in _used)
            {
                if (go != null)
                {
                    GameObject.Destroy(go);
                }
            }
            _used.Clear();
            foreach (GameObject go in _unused)
            {
                if (go != null)
                {
                    GameObject.Destroy(go);
                }
            }
            _unused.Clear();
            _root = null;
        }
    }
}
