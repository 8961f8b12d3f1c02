/*
 * Caches GUI prefabs loaded from Resources by path, each entry flagged as mandatory or not.
 * GetPrefab fills the cache lazily with non-mandatory entries, PreloadGuiForLocation rebuilds it
 * around a location's list of paths marked mandatory, and UnloadUnusedResources drops each entry
 * that is not mandatory. Both bulk operations log the cache contents before and after.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Sh.Utils.Log;
using UnityEngine;

namespace Sh.UI
{
    public class GuiFactoryPrefabLoader
    {
        /// <summary>
        /// Cache entry pairing a prefab with whether it must survive UnloadUnusedResources.
        /// </summary>
        private class PreloadedPrefab
        {
            public readonly GameObject Prefab;
            public bool IsMandatory { get; private set; }

            public PreloadedPrefab(GameObject prefab, bool mandatory)
            {
                this.Prefab = prefab;
                this.IsMandatory = mandatory;
            }

            public void SetMandatory(bool value)
            {
                this.IsMandatory = value;
            }
        }

        private readonly Dictionary<string, PreloadedPrefab> _prefabsCache = new Dictionary<string, PreloadedPrefab>();

        /// <summary> Load prefab from cache (first in cache, second in resources) </summary>
        public GameObject GetPrefab(string path)
        {
            PreloadedPrefab p;
            if (_prefabsCache.TryGetValue(path, out p))
            {
                return p.Prefab;
            }

            GameObject prefab = this.GetPrefabFromResources(path);
            // A path Resources cannot find is cached with a null prefab, so later calls return
            // null without trying to load again.
            _prefabsCache[path] = new PreloadedPrefab(prefab, false);
            return prefab;
        }

        private GameObject GetPrefabFromResources(string path)
        {
            return (GameObject)Resources.Load(path);
        }

        /// <summary> Remove all references to unused gui prefabs from cache </summary>
        public void UnloadUnusedResources()
        {
            this.DebugLogState("UnloadUnusedResources.Before");
            // Matching entries are copied to a list first because removing from the dictionary
            // while enumerating it would throw.
            var preloadedPrefabs = _prefabsCache.Where(((pair, i) => !pair.Value.IsMandatory)).ToList();
            foreach (var prefab in preloadedPrefabs)
            {
                _prefabsCache.Remove(prefab.Key);
            }
            this.DebugLogState("UnloadUnusedResources.After");
        }

        /// <summary> Load gui prefabs which will be used for specific location from resources </summary>
        public void PreloadGuiForLocation(List<string> pathsToPreload)
        {
            this.DebugLogState("PreloadGuiForLocation.Before");
            var nonNeededPaths = new List<string>();
            // Mutates the caller's list: paths already cached are removed from it and marked
            // mandatory, so only the rest are loaded below; List.Remove drops only the first
            // occurrence, so a path listed twice is still loaded again.
            foreach (var path in _prefabsCache)
            {
                if (!pathsToPreload.Contains(path.Key))
                {
                    nonNeededPaths.Add(path.Key);
                    continue;
                }
                pathsToPreload.Remove(path.Key);
                path.Value.SetMandatory(true);
            }
            
            //удаляем из кэша все ненужные пути: тех форм, кторые еще были загружены, но совсем не нужны в закэшах
            foreach (var nonNeededPath in nonNeededPaths)
            {
                // Cached paths absent from the list are removed even if they were mandatory;
                // removal waits until here because the dictionary cannot change during the loop
                // above.
                _prefabsCache.Remove(nonNeededPath);
            }

            foreach (var path in pathsToPreload)
            {
                // A failed load is reported without rethrowing, leaving that path uncached while
                // the remaining paths continue.
                try
                {
                    GameObject prefab = this.GetPrefabFromResources(path);
                    _prefabsCache[path] = new PreloadedPrefab(prefab, mandatory: true);
                }
                catch (Exception e)
                {
                    ErrorHandler.SilentReportException("GuiFactoryPrefabLoader.CannotPreload prefab " + path, e);
                }
            }
            this.DebugLogState("PreloadGuiForLocation.After");
        }

        private void DebugLogState(string header)
        {
            var s = new StringBuilder();
            s.Append("GuiFactoryPrefabLoader.").Append(header).AppendLine();
            foreach (var x in _prefabsCache)
            {
                s.Append(x.Key).Append(" ").Append(x.Value.IsMandatory).AppendLine();
            }
            Sh.Utils.Log.Logger.Log("" + s);
        }
    }
}
