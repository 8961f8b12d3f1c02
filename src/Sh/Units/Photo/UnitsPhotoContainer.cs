/*
 * Each Get overload turns a unit source into a cache key (visual state plus facing) and a factory
 * that yields a GameObject to photograph. GetInternal photographs only on a cache miss and returns
 * a shared reference-counted photo after adding a reference. Callers hand that reference back with
 * Release. After every Get, and whenever a count drops to zero, ClearUnused disposes the least
 * recently used unreferenced photos beyond 50. LockCache and UnlockCache suspend clearing, and
 * ResetCache disposes every unreferenced photo. MOB units with a configured icon get that icon and
 * bypass the cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.Animations;
using Sh.ServerInteraction;
using Sh.Utils.Log;
using UnityEngine;

namespace Sh.Units.Photo
{
    // Caches the rendered portraits. Uses lazy clearing to preserve some of the photos that are
    // no longer used 
    public class UnitsPhotoContainer
    {
        /// <summary>
        /// Used stamps the time and adds a reference. It runs on every Get, hit or miss, so a new
        /// photo starts at count one.
        /// </summary>
        private class CacheElement
        {
            public readonly RefernceCountingUnitPhoto Photo;

            public CacheElement(RefernceCountingUnitPhoto photo)
            {
                Photo = photo;
            }

            public long LastUsedTimestamp { get; private set; }

            public void Used()
            {
                LastUsedTimestamp = GameTime.MillisecondsFromStart;
                Photo.IncreaseReferenceCount();
            }
        }

        /// <summary>
        /// Key and timestamp are copied out so entries can be sorted, then removed from the
        /// dictionary outside its enumeration.
        /// </summary>
        private struct ClearHelperElement
        {
            public UnitVisualId VisualId;
            public long LastUsedTimestamp;
        }

        private static UnitsPhotoContainer _instance;
        public static UnitsPhotoContainer Instance => _instance ?? (_instance = new UnitsPhotoContainer());

        private readonly Dictionary<UnitVisualId, CacheElement> _cache = new Dictionary<UnitVisualId, CacheElement>();
        private readonly List<ClearHelperElement> _clearHelperList = new List<ClearHelperElement>();

        private const int MaxUnusedCacheLength = 50;
        
        /// <summary>
        /// Nesting count: each LockCache needs one UnlockCache. Any value above zero makes
        /// ClearUnused return at once.
        /// </summary>
        private int _cacheLockedCount;


        /// <summary>
        /// Photographs the live unit itself. DestroyUnit is not set, so Photo afterwards restores
        /// the unit's position, pose and layer.
        /// </summary>
        public IUnitPhotoResult Get(Unit unit, UnitPhotoSettings settings)
        {
            UnitVisualId visualId = new UnitVisualId(
                SkeletonVisualState.CreateFromUnit(unit, settings.ShowWeapon),
                settings.Direction == DirectionType.LEFT
            );
            
            Func<GameObject> getUnitFunction = () => unit.gameObject;
            
            return GetInternal(visualId, getUnitFunction, settings);
        }

        /// <summary>
        /// DestroyUnit changes this method's copy of settings, and both the factory closure and
        /// GetInternal see that copy. The temporary unit, built only on a cache miss, is therefore
        /// destroyed after the photo.
        /// </summary>
        public IUnitPhotoResult Get(Battle.BattleUnit unit, UnitPhotoSettings settings)
        {
            IUnitPhotoResult mobIcon = TryGetMobIcon(unit.GetData());
            if (mobIcon != null)
                return mobIcon;

            Func<GameObject> getUnitFunction = () => Battle.Visualizers.UnitCreateVisualizer.CreateUnit(
                0,
                unit.GetData(),
                new List<BattleObject.Types.ObjectAbility>(),
                unit.Side, settings.ShowWeapon,
                false, false, false).gameObject;
            
            settings.DestroyUnit();

            UnitVisualId visualId = new UnitVisualId(
                unit.CreateVisualState(settings.ShowWeapon),
                settings.Direction == DirectionType.LEFT
            );

            return GetInternal(visualId, getUnitFunction, settings);
        }
        
        public IUnitPhotoResult Get(BattleObject battleObject, UnitPhotoSettings settings)
        {
            IUnitPhotoResult mobIcon = TryGetMobIcon(battleObject.Unit);
            if (mobIcon != null)
                return mobIcon;
            
            settings.DestroyUnit();

            UnitVisualId visualId = new UnitVisualId(
                SkeletonVisualState.CreateFromBattleUnitData(battleObject.Unit, settings.ShowWeapon),
                settings.Direction == DirectionType.LEFT
            );
            
            Func<GameObject> getUnitFunction = () => 
                Battle.Visualizers.UnitCreateVisualizer.CreateUnit(battleObject.Id, battleObject.Unit,
                    battleObject.AbilitiesList,
                    BattleObject.Types.Side.NO_SIDE,
                    settings.ShowWeapon, 
                    false,
                    false,
                    false
                ).gameObject;
            
            return GetInternal(visualId, getUnitFunction, settings);
        }
        
        public IUnitPhotoResult Get(BattleUnit battleUnit, UnitPhotoSettings settings)
        {
            IUnitPhotoResult mobIcon = TryGetMobIcon(battleUnit);
            if (mobIcon != null)
                return mobIcon;
            
            settings.DestroyUnit();
            
            UnitVisualId visualId = new UnitVisualId(
                SkeletonVisualState.CreateFromBattleUnitData(battleUnit, settings.ShowWeapon),
                settings.Direction == DirectionType.LEFT
            );
            
            Func<GameObject> getUnitFunction = () => 
                Battle.Visualizers.UnitCreateVisualizer.CreateUnit(battleUnit.SourceId, battleUnit, new List<BattleObject.Types.ObjectAbility>(),
                    BattleObject.Types.Side.NO_SIDE, 
                    settings.ShowWeapon, 
                    false,
                    false,
                    false
                    ).gameObject;
            
            return GetInternal(visualId, getUnitFunction, settings);
        }
        
        /// <summary>
        /// Returns an icon only for MOB units whose settings name a non-empty icon that resolves to
        /// a sprite. Otherwise it returns null, and the caller goes on to a rendered photo.
        /// </summary>
        private static IUnitPhotoResult TryGetMobIcon(BattleUnit battleUnit)
        {
            if (battleUnit.Type != BattleUnit.Types.Type.MOB)
                return null;

            Sh.Settings.MobSettings mobSettings = DataHelper.GetMobSettings(battleUnit.SourceId);
            if (mobSettings == null || string.IsNullOrEmpty(mobSettings.Icon))
                return null;

            Sprite sprite = Main.Instance.ResourcesManager.Icons.Get(mobSettings.Icon);
            return sprite == null ? null : new IconPhotoResult(sprite);
        }
        
        public IUnitPhotoResult Get(UnitEntry unit, UnitPhotoSettings settings)
        {
            return GetForUnitVisualState(
                () => SkeletonVisualState.CreateFromUnitEntry(unit, settings.ShowWeapon),
                settings
            );
        }

        public IUnitPhotoResult Get(UnitViewEntry unit, UnitPhotoSettings settings)
        {
            return GetForUnitVisualState(
                () => SkeletonVisualState.CreateFromSkeletonAndEquipments(
                    AnimationUtils.GetSkeletonModelName(unit.Sex),
                    unit.SlotEquipmentsList.Select(s => new EquipmentViewData(s.EquipmentId, s.TierId)).ToList(),
                    unit.BaseEquipmentsList.Select(b => new EquipmentViewData(b.EquipmentId, b.TierId)).ToList(),
                    settings.ShowWeapon
                ),
                settings
            );
        }

        /// <summary>
        /// The visual state is built once, before the lookup, because the key needs it. The factory
        /// reuses it for a new Photographable object, which is destroyed after the photo since
        /// DestroyUnit was set.
        /// </summary>
        private IUnitPhotoResult GetForUnitVisualState(
            Func<SkeletonVisualState> visualStateCreator,
            UnitPhotoSettings settings
        )
        {
            settings.DestroyUnit();

            SkeletonVisualState visualState = visualStateCreator.Invoke();

            UnitVisualId visualId = new UnitVisualId(visualState, settings.Direction == DirectionType.LEFT);

            Func<GameObject> getUnit = () =>
            {
                var go = new GameObject("UnitEnry_Photo");
                var photographable = go.AddComponent<Photographable>();
                photographable.Init(visualState);
                return go;
            };

            return GetInternal(visualId, getUnit, settings);
        }

        /// <summary>
        /// On a miss the factory runs and Photo renders at once. The result is wrapped with
        /// OnNoReferences as its zero-count callback and stored under the key. A hit returns that
        /// same shared object.
        /// </summary>
        private IUnitPhotoResult GetInternal(
            UnitVisualId visualId,
            Func<GameObject> getUnitFunction,
            UnitPhotoSettings settings
            )
        {
            CacheElement cacheElement = GetFromCache(visualId);
            if (cacheElement == null)
            {
                GameObject visualUnit = getUnitFunction();
                RefernceCountingUnitPhoto photo = new RefernceCountingUnitPhoto(
                    UnitPhotographer.Photo(visualUnit, settings),
                    OnNoReferences
                );
                cacheElement = new CacheElement(photo);
                _cache[visualId] = cacheElement;
            }

            cacheElement.Used();

            // This runs after Used, so the photo being returned has a reference and is not
            // disposed by this pass.
            ClearUnused(preserveUnusedPhotos: true);

            return cacheElement.Photo;
        }

        private CacheElement GetFromCache(UnitVisualId visualId)
        {
            return _cache.ContainsKey(visualId) ? _cache[visualId] : null;
        }

        private void OnNoReferences()
        {
            ClearUnused(preserveUnusedPhotos: true);
        }

        /// <summary>
        /// Collects entries whose count is zero or less and sorts them oldest first by last use. It
        /// disposes all of them when preserveUnusedPhotos is false, otherwise only those beyond
        /// MaxUnusedCacheLength. For example, 53 unreferenced photos with preservation lose the 3
        /// least recently used.
        /// </summary>
        private void ClearUnused(bool preserveUnusedPhotos)
        {
            if (_cacheLockedCount > 0)
            {
                return;
            }

            _clearHelperList.Clear();

            foreach (var kvp in _cache)
            {
                if (kvp.Value.Photo.HasReferences()) 
                    continue;
                
                ClearHelperElement el;
                el.LastUsedTimestamp = kvp.Value.LastUsedTimestamp;
                el.VisualId = kvp.Key;
                _clearHelperList.Add(el);
            }
            _clearHelperList.Sort((a, b) => (int) (a.LastUsedTimestamp - b.LastUsedTimestamp));
            int photosToDispose = preserveUnusedPhotos
                ? Math.Max(0, _clearHelperList.Count - MaxUnusedCacheLength)
                : _clearHelperList.Count;
            for(int i = 0; i < photosToDispose; i++)
            {
                // Dispose releases the underlying texture. Removing the key means a later Get for
                // it renders again.
                _cache[_clearHelperList[i].VisualId].Photo.Dispose();
                _cache.Remove(_clearHelperList[i].VisualId);
            }
        }

        /// <summary>
        /// Also drops any outstanding locks before disposing every unreferenced photo; referenced
        /// photos stay cached.
        /// </summary>
        public void ResetCache()
        {
            _cacheLockedCount = 0;
            ClearUnused(preserveUnusedPhotos: false);
        }

        public void LockCache()
        {
            _cacheLockedCount++;
        }

        public void UnlockCache()
        {
            _cacheLockedCount--;
            // Clearing skipped while locked happens here. It still does nothing if other locks
            // remain.
            ClearUnused(preserveUnusedPhotos: true);
        }

        // ReSharper disable once UnusedMember.Local
        private void PrintCache()
        {
        }
    }
}
