/*
 * Builds a recycling scroll list in two layers. BaseCarousel is the component side: in Awake it
 * creates a Carousel<TData> bound to its scroll rect and keeps a pool of unused item views.
 * Carousel registers callbacks on the CarouselScrollRect, so the rect asks it for the element
 * count, for new or reused views, to rebind views, to store views that left the screen, and for
 * the data index of a view. Views are CarouselItem<TData> components. Pooled views are reused
 * newest-first before any new prefab instance is made. Init calls that arrive before Awake are
 * deferred, and indices are mirrored when the scroll rect is reversed.
 */
namespace Sh.UnityUI
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Sh.Utils;
    using UnityEngine;
    using Logger = Sh.Utils.Log.Logger;

    /// <summary>
    /// Marker with no data, allowed only on methods.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class CalledFromUnity: Attribute
    {
    }

    /// <summary>
    /// Gives CanScrollDown to callers that do not know the data type.
    /// </summary>
    public abstract class BaseCarouselWithoutData : CarouselScrollRectOwner
    {
        public abstract bool CanScrollDown();
    }

    [DisallowMultipleComponent]
    public abstract class BaseCarousel<TData, TPrefab> : BaseCarouselWithoutData where TData : class where TPrefab : CarouselItem<TData>

    {
        [NonSerialized]
        protected Carousel<TData> Carousel;
        [SerializeField]
        protected TPrefab ItemPrefab;

        /// <summary>
        /// Views handed back by the scroll rect, already deactivated, waiting to be rebound by
        /// RestoreElement.
        /// </summary>
        private readonly List<CarouselItem<TData>> UnusedItems = new List<CarouselItem<TData>>();

        /// <summary>
        /// Init arguments received before Awake created the carousel; Awake replays them and then
        /// clears them.
        /// </summary>
        private IList<TData> _waitForAwakeDataList;
        private TData _waitForAwakeData;

        /// <summary>
        /// Only a non-null deferred list triggers the replay.
        /// </summary>
        protected void Awake()
        {
            Carousel = new Carousel<TData>(GetCarouselScrollRect(),
                                           StoreElement,
                                           RestoreElement,
                                           OnElementViewed);

            if (_waitForAwakeDataList != null)
            {
                Init(_waitForAwakeDataList, _waitForAwakeData);
                _waitForAwakeDataList = null;
                _waitForAwakeData = null;
            }
        }

        /// <summary>
        /// True only when there is data and the last element is not visible. For example, 10 items
        /// with item 9 off-screen gives true. An empty list, or no carousel yet, gives false.
        /// </summary>
        public override bool CanScrollDown()
        {
            if (Carousel == null || GetDataList() == null)
            {
                return false;
            }

            return GetDataList().Count != 0 && !IsElementVisible(GetDataList()[GetDataList().Count - 1]);
        }

        /// <summary>
        /// A null element scrolls to index 0. The class constraint on TData is what allows null to
        /// mean no element.
        /// </summary>
        public virtual void Init(IList<TData> data, TData scrollToThisElement = null)
        {
            if (Carousel == null)
            {
                _waitForAwakeDataList = data;
                _waitForAwakeData = scrollToThisElement;
                return;
            }

            var index = scrollToThisElement != null ? data.IndexOf(scrollToThisElement) : 0;
            Carousel.Init(data, index);
        }
        
        public bool IsInitializeComplete()
        {
            return Carousel != null && Carousel.IsInitializeComplete();
        }

        /// <summary>
        /// Requires Awake to have run, since Carousel is dereferenced without a check.
        /// </summary>
        public IList<TData> GetDataList()
        {
            return Carousel.GetDataList();
        }

        public IList<TPrefab> GetVisibleItems()
        {
            return Carousel.GetVisibleItems<TPrefab>();
        }

        /// <summary>
        /// Null data, or data not in the list, gives false before any index is computed.
        /// </summary>
        public bool IsElementVisible(TData data, bool full = false)
        {
            if (data == null || !Carousel.GetDataList().Contains(data))
            {
                return false;
            }

            return Carousel.IsElementVisible(Carousel.GetDataList().IndexOf(data), full);
        }
        
        /// <summary>
        /// Null data means index 0. Data missing from the list gives -1, which Carousel.ScrollTo
        /// turns into a refresh at the remembered position instead of a jump.
        /// </summary>
        public void ScrollTo(TData data, bool force = false)
        {
            var index = data != null ? Carousel.GetDataList().IndexOf(data) : 0;
            Carousel.ScrollTo(index, force);
        }

        public void SmoothScrollTo(TData data)
        {
            var index = data != null ? Carousel.GetDataList().IndexOf(data) : 0;
            Carousel.SmoothScrollTo(index);
        }
        
        public void SmoothScrollTo(TData data, Vector2 maxScrollSpeed)
        {
            var index = data != null ? Carousel.GetDataList().IndexOf(data) : 0;
            Carousel.SmoothScrollTo(index, maxScrollSpeed);
        }
        
        public void SmoothScrollTo(TData data, AnimationCurve verticalSpeedCurve)
        {
            var index = data != null ? Carousel.GetDataList().IndexOf(data) : 0;
            Carousel.SmoothScrollTo(index, verticalSpeedCurve);
        }

        public bool IsSmoothScrollingNow() { return Carousel.IsSmoothScrollingNow(); }
        
        /// <summary>
        /// Uses the first matching element, and does nothing when none matches. The non-smooth path
        /// always forces the jump.
        /// </summary>
        public void ScrollToItem(Func<TData, bool> checkFunction, bool smooth)
        {
            var item = GetDataList().FirstOrDefault(checkFunction);

            if (item == null)
            {
                return;
            }
            
            if (smooth)
            {
                SmoothScrollTo(item);
            }
            else
            {
                ScrollTo(item, true);
            }
        }

        /// <summary>
        /// Reinitialises with an empty list, so the scroll rect then sees zero elements.
        /// </summary>
        public void Clear()
        {
            Init(new List<TData>());
        }
        
        public void Refresh(CarouselRefreshStrategy strategy = CarouselRefreshStrategy.RememberRectIndex)
        {
            Carousel.Refresh(strategy);
        }

        /// <summary>
        /// Before initialization completes, this falls back to Init, so the Awake deferral also
        /// covers this path.
        /// </summary>
        public void RefreshWithNewData(IList<TData> data, CarouselRefreshStrategy strategy = CarouselRefreshStrategy.RememberRectIndex)
        {
            if (!IsInitializeComplete())
            {
                Init(data);
                return;
            }
            
            Carousel.RefreshWithNewData(data, strategy);
        }

        protected virtual void OnElementViewed(TData element)
        {
        }

        protected virtual void StoreElement(CarouselItem<TData> element)
        {
            UnusedItems.Add(element);
        }
        
        protected virtual void PrepareRestoredElement(CarouselItem<TData> element)
        {
        }
        
        /// <summary>
        /// Takes the most recently stored view from the end of the pool, clears it, runs the
        /// PrepareRestoredElement hook, then binds the data. A fresh prefab instance goes through
        /// the same steps except Clear.
        /// </summary>
        protected virtual CarouselItem<TData> RestoreElement(TData data)
        {
            CarouselItem<TData> cle;

            if (UnusedItems.Count > 0)
            {
                cle = UnusedItems[UnusedItems.Count - 1];
                UnusedItems.Remove(cle);
                cle.Clear();
                
                PrepareRestoredElement(cle);
                cle.Init(data);
                
                return cle;
            }

            cle = Instantiate(ItemPrefab);
            PrepareRestoredElement(cle);
            cle.Init(data);
            return cle;
        }

        public void CenterHorizontallyIfContentIsSmall()
        {
            _scroll.CenterHorizontallyIfContentIsSmall();
        }

        public void RestoreHorizontalPivot()
        {
            _scroll.RestoreHorizontalPivot();
        }
    }

    /// <summary>
    /// Data-side adapter between a list and a CarouselScrollRect, translating the rect's callbacks
    /// into data lookups and the owner's store and restore delegates.
    /// </summary>
    public class Carousel<TData>
    {
        public delegate CarouselItem<TData> RestoreElementDelegate(TData data);

        public delegate void StoreElementDelegate(CarouselItem<TData> element);

        public delegate void OnElementViewedDelegate(TData element);

        public delegate int DataIndexer(TData data);

        private readonly CarouselScrollRect      _scroll;
        private          IList<TData>            _data;
        private readonly StoreElementDelegate    _storeElement;
        private readonly RestoreElementDelegate  _restoreElement;
        private readonly OnElementViewedDelegate _onElementViewed;
        /// <summary>
        /// Defaults to IndexOf on the current list. SetCustomIndexer replaces it, and it is used
        /// only when mapping a view back to its index.
        /// </summary>
        private          DataIndexer             _dataIndexer;
        private          Action _onEndDrag;

        /// <summary>
        /// From here on, the scroll rect drives creation, storage and rebinding through the
        /// callbacks assigned below.
        /// </summary>
        public Carousel(CarouselScrollRect scroll,
                         StoreElementDelegate storeElement,
                         RestoreElementDelegate restoreElement,
                         OnElementViewedDelegate elementViewed)
        {
            _scroll = scroll;
            _storeElement = storeElement;
            _restoreElement = restoreElement;
            _onElementViewed = elementViewed;
            _dataIndexer = IndexOf;
            
            _scroll.RestoreOrCreateElement = RestoreOrCreateElement;
            _scroll.IsStoreElementNeeded = IsStoreElementNeeded;
            _scroll.StoreElement = StoreElement;
            _scroll.InitElement = InitElement;
            _scroll.GetDataIndexOfElement = GetIndexOfElement; 
            _scroll.GetTotalDataElementsCount = GetTotalElementCount;
            _scroll.OnScrollDragEnded = OnScrollDragEnded;
        }

        public void SetCustomIndexer(DataIndexer customDataIndexer)
        {
            _dataIndexer = customDataIndexer;
        }

        private void OnScrollDragEnded()
        {
            if (_onEndDrag != null)
            {
                _onEndDrag.Invoke();
            }
        }

        public void SetOnEnddragAction(Action action)
        {
            _onEndDrag = action;
        }

        /// <summary>
        /// The data is assigned before scrolling, because the scroll rect queries the count and the
        /// data through its callbacks while it lays out.
        /// </summary>
        public void Init(IList<TData> data, int scrollToIndex)
        {
            _data = data;
            _scroll.ScrollToIndex(GetCorrectIndex(scrollToIndex), true);
        }
        
        public bool IsInitializeComplete()
        {
            return _data != null;
        }

        public bool IsElementVisible(int index, bool full = false)
        {
            return _scroll.IsElementVisible(GetCorrectIndex(index), full);
        }

        /// <summary>
        /// A negative index, such as one from data not found in the list, refreshes at the
        /// remembered position instead of scrolling.
        /// </summary>
        public void ScrollTo(int index, bool force)
        {
            if (index >= 0)
            {
                _scroll.ScrollToIndex(GetCorrectIndex(index), force);
            }
            else
            {
                _scroll.Refresh(CarouselRefreshStrategy.RememberRectIndex);
            }
        }
        
        public void SmoothScrollTo(int index, AnimationCurve verticalSmoothScrollSpeed)
        {
            _scroll.SetSmoothScrollSpeedCurve(verticalSmoothScrollSpeed);
            _scroll.SmoothScrollToIndex(GetCorrectIndex(index));
        }
        
        public void SmoothScrollTo(int index, Vector2 maxScrollSpeed)
        {
            _scroll.SetMaxSmoothScrollSpeed(maxScrollSpeed);
            _scroll.SmoothScrollToIndex(GetCorrectIndex(index));
        }

        public void SmoothScrollTo(int index)
        {
            _scroll.SmoothScrollToIndex(GetCorrectIndex(index));
        }

        public bool IsSmoothScrollingNow()
        {
            return _scroll.IsSmoothScrollingNow();
        }

        public void Refresh(CarouselRefreshStrategy strategy)
        {
            _scroll.Refresh(strategy);
        }

        public void RefreshWithNewData(IList<TData> data, CarouselRefreshStrategy strategy)
        {
            _data = data;
            _scroll.Refresh(strategy);
        }

        /// <summary>
        /// By default GetComponentsInChildren skips inactive objects, so deactivated views are not
        /// returned.
        /// </summary>
        public IList<T> GetVisibleItems<T>()
        {
            return _scroll.content.GetComponentsInChildren<T>();
        }

        public IList<TData> GetDataList()
        {
            return _data;
        }

        protected void ElementViewed(TData element)
        {
            if (_onElementViewed != null)
            {
                _onElementViewed(element);
            }
        }

        /// <summary>
        /// Logs an error and returns -1 for a null transform or one without an item component.
        /// Otherwise the indexer result is mirrored for reverse order.
        /// </summary>
        private int GetIndexOfElement(Transform elementTransform)
        {
            if (elementTransform == null)
            {
                Logger.Error("elementTransform can't be null!");
                return -1;
            }

            var item = elementTransform.GetComponent<CarouselItem<TData>>();

            if (item == null)
            {
                Logger.Error("elementTransform must contains CarouselItem<TData> component!");
                return -1;
            }
            return GetCorrectIndex(_dataIndexer(item.Data));
        }

        private int IndexOf(TData data)
        {
            return _data.IndexOf(data);
        }

        private int GetTotalElementCount()
        {
            return _data == null ? 0 : _data.Count;
        }

        private TData GetData(int index)
        {
            return _data[GetCorrectIndex(index)];
        }

        /// <summary>
        /// In reverse order the index is mirrored: with 5 items, 0 maps to 4 and 4 maps to 0.
        /// Applying it twice gives back the original index.
        /// </summary>
        private int GetCorrectIndex(int rawIndex)
        {
            return _scroll.IsReverse() ? _data.Count - rawIndex - 1 : rawIndex;
        }

        /// <summary>
        /// Every view that leaves the visible area is handed back for pooling.
        /// </summary>
        private bool IsStoreElementNeeded()
        {
            return true;
        }

        /// <summary>
        /// The view is deactivated before it goes to the owner's pool.
        /// </summary>
        private  void StoreElement(Transform elementTransform)
        {
            elementTransform.gameObject.SetActive(false);

            _storeElement(elementTransform.GetComponent<CarouselItem<TData>>());
        }

        /// <summary>
        /// Resolves the data for the display index, gets a view from the owner, activates it and
        /// reports the element as viewed.
        /// </summary>
        private MonoBehaviour RestoreOrCreateElement(int index)
        {
            var data = GetData(index);
            var item = _restoreElement(data);
            item.gameObject.SetActive(true);
            _onElementViewed(data);
            return item;
        }

        /// <summary>
        /// Rebinds an existing view to another index, clearing the old data before the new data is
        /// applied.
        /// </summary>
        private void InitElement(Transform elementTransform, int index)
        {
            var item = elementTransform.GetComponent<CarouselItem<TData>>();
            var data = GetData(index);

            item.Clear();
            item.Init(data);
        }
    }

    /// <summary>
    /// GetIndexOfElement looks up Data in the list, so Data must return the object passed to Init
    /// for a view to be found.
    /// </summary>
    public abstract class CarouselItem<TData> : MonoBehaviour
    {
        public abstract TData Data { get; protected set; }

        public abstract void Init(TData data);

        public abstract void Clear();
    }
}
