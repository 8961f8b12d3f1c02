/*
 * Keeps three reusable sets of battle UI objects. Popup items and health bars are handed out
 * through an anchored UI wrapper, and text-on-unit content as its component. Init must run before
 * any Get, because the inner pools receive their factory and parent canvas there. Callers take
 * objects with the Get methods and pass the GameObject back to the matching Release method; Clear
 * empties all three pools.
 */
using System;
using System.Collections.Generic;
using Sh.Units;
using Sh.UnityUI;
using Sh.UnityUI.LocationObjectsElements;
using Sh.UnityUI.ProgressBars;
using Sh.UI;
using UnityEngine;

namespace Sh.Battle.View
{
    public class BattleUiEffectsPool
    {
        /// <summary>
        /// Popup items and health bars come from the GUI factory as anchored objects, so they use
        /// the wrapper-tracking pool below rather than a loaded prefab.
        /// </summary>
        private readonly AnchoredUiObjectPool<UnitBattlePopupItem> _battlePopupPool = new AnchoredUiObjectPool<UnitBattlePopupItem>();
        private readonly AnchoredUiObjectPool<BaseProgressBar> _healthBarPool = new AnchoredUiObjectPool<BaseProgressBar>();

        private readonly UnitBattlePopupContentPool<TextOnUnitContent> _textOnUnitPool = new UnitBattlePopupContentPool<TextOnUnitContent>();

        public void Init()
        {
            _healthBarPool.Init(10, "HealthBar");
            _battlePopupPool.Init(10, "UnitBattlePopupItem");
            _textOnUnitPool.Init(10, "TextOnUnitContent");
        }

        public AnchoredUiObjectWithComponent<UnitBattlePopupItem> GetPopupItem()
        {
            return _battlePopupPool.Get();
        }

        public AnchoredUiObjectWithComponent<BaseProgressBar> GetHealthBar()
        {
            return _healthBarPool.Get();
        }

        public TextOnUnitContent GetTextOnUnit()
        {
            return _textOnUnitPool.Get();
        }

        public void ReleasePopupItem(GameObject go)
        {
            // The record set by the popup's last Init releases its content first, so a reused
            // popup does not carry the previous content.
            go.GetComponent<UnitBattlePopupItem>().ReleaseContents();
            _battlePopupPool.Release(go);
        }

        public void ReleaseHealthBar(GameObject go)
        {
            _healthBarPool.Release(go);
        }

        public void ReleaseTextOnUnit(GameObject go)
        {
            _textOnUnitPool.Release(go);
        }

        public void Clear()
        {
            _healthBarPool.Clear();
            _battlePopupPool.Clear();
            _textOnUnitPool.Clear();
        }

        /// <summary>
        /// Pools instances of a prefab loaded from the Gui components resource folder; Get returns
        /// the T component of a pooled object rather than a wrapper.
        /// </summary>
        private class UnitBattlePopupContentPool<T>
            where T : MonoBehaviour
        {
            private GameObject _prefab;
            private readonly GameObjectPool _pool = new GameObjectPool();

            public void Init(int preloadCount, string prefabName)
            {
                // The prefab must be loaded before the pool can call Create, which instantiates
                // it.
                _prefab = (GameObject)Resources.Load("Prefabs/Gui/Components/" + prefabName);
                _pool.Init(Create, preloadCount, prefabName, UIUtils.LocationUICanvas.transform);
            }

            private GameObject Create()
            {
                return UnityEngine.Object.Instantiate(_prefab);
            }

            public T Get()
            {
                return _pool.Get().GetComponent<T>();
            }

            public void Release(GameObject go)
            {
                _pool.Release(go);
            }

            public void Clear()
            {
                _pool.Clear();
            }
        }

        /// <summary>
        /// Pools objects made by the GUI factory and remembers each created GameObject's wrapper,
        /// because the inner pool deals only in GameObjects.
        /// </summary>
        private class AnchoredUiObjectPool<T>
            where T : MonoBehaviour
        {
            private readonly GameObjectPool _pool = new GameObjectPool();
            private readonly Dictionary<GameObject, AnchoredUiObjectWithComponent<T>> _objMap = new Dictionary<GameObject, AnchoredUiObjectWithComponent<T>>();

            public void Init(int preloadCount, string prefabName)
            {
                _pool.Init(Create, preloadCount, prefabName, UIUtils.LocationUICanvas.transform);
            }

            private GameObject Create()
            {
                AnchoredUiObjectWithComponent<T> uiObject = Main.Instance.GuiFactory.CreateAnchoredUiObject<T>();
                var go = uiObject.GetComponent().gameObject;
                // Every object the pool creates is recorded here, which is what lets Get map a
                // pooled GameObject back to its wrapper; a GameObject that Create did not make has
                // no entry, and the indexer in Get throws.
                _objMap.Add(go, uiObject);
                return go;
            }

            public AnchoredUiObjectWithComponent<T> Get()
            {
                return _objMap[_pool.Get()];
            }

            public void Release(GameObject go)
            {
                _pool.Release(go);
            }

            public void Clear()
            {
                _pool.Clear();
                // Cleared together with the pool so no wrappers outlive it.
                _objMap.Clear();
            }
        }
    }
}
