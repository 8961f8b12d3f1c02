/*
 * Supplies a CarouselScrollRect with elements built on demand from a list of factory delegates,
 * one per data index. Awake plugs this component's methods into the scroll rect's callbacks.
 * Created elements are cached by index and returned again on later requests. They are destroyed
 * only during StoreInvisible, which raises a flag for the length of the scroll rect's own
 * StoreInvisible call. When the scroll rect is reversed, indices are mirrored before they are
 * passed on.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Sh.Utils.Log;
using System;

namespace Sh.UnityUI
{
    [DisallowMultipleComponent]
    public class LazyScrollRect : MonoBehaviour
    {
        #region Inspector fields

        [SerializeField]
        private CarouselScrollRect _scroll;

        #endregion Inspector fields

        #region Public methods

        public delegate MonoBehaviour InstantiateAndInitElement();
        public void SetFactoryMethods(IEnumerable<InstantiateAndInitElement> factoryMethods)
        {
            // Copies the sequence, so later changes to the caller's collection have no effect. The
            // list's count also becomes the scroll rect's total element count.
            _factoryMethods = factoryMethods.ToList();
        }

        public void StoreInvisible()
        {
            // The flag makes IsStoreElementNeeded and StoreElement act only inside this call; at
            // any other time store requests are ignored and elements stay alive.
            _isStoreInvisibleNow = true;
            _scroll.StoreInvisible();
            _isStoreInvisibleNow = false;
        }

        public bool IsElementVisible(int index)
        {
            return _scroll.IsElementVisible(GetCorrectIndex(index), false);
        }

        public void SmoothScrollToIndex(int index)
        {
            _scroll.SmoothScrollToIndex(GetCorrectIndex(index));
        }

        public void ScrollToIndex(int index)
        {
            _scroll.ScrollToIndex(GetCorrectIndex(index), true);
        }

        public Vector2 GetPosition()
        {
            return _scroll.content.anchoredPosition;
        }

        public void SetPosition(Vector2 position)
        {
            _scroll.content.anchoredPosition = position;
        }

        #endregion Public methods

        #region Unity lifecycle

        protected void Awake()
        {
            _scroll.DisableDragCounterForce();
            // _factoryMethods starts empty, so the reported total is 0 until SetFactoryMethods is
            // called.
            _scroll.RestoreOrCreateElement = RestoreOrCreateElement;
            _scroll.IsStoreElementNeeded = IsStoreElementNeeded;
            _scroll.StoreElement = StoreElement;
            _scroll.InitElement = InitElement;
            _scroll.GetDataIndexOfElement = GetIndexOfElement;
            _scroll.GetTotalDataElementsCount = GetTotalElementCount;
        }

        #endregion Unity lifecycle

        #region CarouselScrollRect implementation

        private MonoBehaviour RestoreOrCreateElement(int index)
        {
            // Linear search over the cache. An uncached index calls its factory once and caches
            // the result; an index outside the factory list throws.
            foreach(var element in _elements)
            {
                if(index == element.Index)
                {
                    return element.Element;
                }
            }
            var instantiateAndInitElement = _factoryMethods[index];
            var baseElement = instantiateAndInitElement();
            _elements.Add(new ScrollElement(index, baseElement));
            return baseElement;
        }

        private bool IsStoreElementNeeded()
        {
            return _isStoreInvisibleNow;
        }

        private void StoreElement(Transform elementTransform)
        {
            if (!_isStoreInvisibleNow)
            {
                return;
            }
            // Matched by transform reference; a transform not created here is logged and left in
            // place.
            var scrollElement = _elements.FirstOrDefault(x => ReferenceEquals(x.Element.transform, elementTransform));
            if(scrollElement == null)
            {               
                Logger.Error("Wrong store candidate!");
                return;
            }
            _elements.Remove(scrollElement);
            // Detached before Destroy because Unity destroys objects only at the end of the frame,
            // and until then the object would remain a child of the content.
            elementTransform.SetParent(null);
            Destroy(elementTransform.gameObject);
        }

        /// <summary>
        /// Does nothing; any set-up must already be done by the factory delegate.
        /// </summary>
        private void InitElement(Transform elementTransform, int index)
        {

        }
        private int GetIndexOfElement(Transform elementTransform)
        {
            var element = _elements.FirstOrDefault(e => e.Element.transform == elementTransform);
            // A transform that is not in the cache reports index 0.
            return element == null ? 0 : GetCorrectIndex(element.Index);
        }

        private int GetTotalElementCount()
        {
            return _factoryMethods.Count;
        }

        #endregion CarouselScrollRect implementation

        #region Private methods

        private int GetCorrectIndex(int rawIndex)
        {
            // Mirrors the index when reversed, e.g. with 5 factories, index 1 maps to 5 - 1 - 1 =
            // 3.
            return _scroll.IsReverse() ? (_factoryMethods.Count - rawIndex - 1) : rawIndex;
        }

        private class ScrollElement
        {
            private readonly int _index;
            private readonly MonoBehaviour _element;

            public ScrollElement(int index, MonoBehaviour element)
            {
                _index = index;
                _element = element;
            }

            public int Index { get { return _index; } }
            public MonoBehaviour Element { get { return _element; } }

            /// <summary>
            /// Identity is the index alone, so List.Remove in StoreElement drops the first entry
            /// with that index. RestoreOrCreateElement keeps at most one entry per index.
            /// </summary>
            public override int GetHashCode()
            {
                return _index;
            }

            public override bool Equals(object obj)
            {
                ScrollElement element = obj as ScrollElement;
                return (element != null) && _index == element._index;
            }
        }

        #endregion Private methods

        #region Private fields

        private bool _isStoreInvisibleNow = false;
        private List<InstantiateAndInitElement> _factoryMethods = new List<InstantiateAndInitElement>();
        private readonly List<ScrollElement> _elements = new List<ScrollElement>();

        #endregion Private fields
    }
}
