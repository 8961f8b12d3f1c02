/*
 * Hosts one gem-room item in a slot and makes it draggable. Init picks one of five lazily created
 * child views from the runtime type of the data, hides the others and decides whether dragging is
 * allowed. CreateDraggedItem takes the copy the base class produces, sizes it, points the copy's
 * view properties at its own children and lets the current view initialise it with the same data.
 * The drag start and end sounds depend on a flag set when that copy is made. When the drag
 * finishes, the current view's data is told the drag ended, and clicks are passed on to the
 * current view.
 */
using Sh.Audio;
using Sh.UnityUI.Dialogs.Gemstones.Tooltip;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Gemstones
{
    public class GemDragItem : DragItemBase
    {
        /// <summary>
        /// Each view's Type() returns one of these values; None means no view is currently shown.
        /// </summary>
        public enum GemDragItemType
        {
            None,
            Gemstone,
            GemDust,
            GemScroll,
            Equipment,
            CraftPiece
        }
        [SerializeField]
        private GemstoneView _gemstoneViewPrefab;
        [SerializeField]
        private GemDustView _gemDustViewPrefab;
        [SerializeField]
        private GemScrollView _gemScrollViewPrefab;
        [SerializeField]
        private EquipmentView _equipmentViewPrefab;
        [SerializeField]
        private GemCraftPieceView _gemCraftPieceViewPrefab;

        /// <summary>
        /// Parent under which the view prefabs are instantiated.
        /// </summary>
        [SerializeField]
        private Transform _root;
        
        /// <summary>
        /// Slot-level switch: dragging is enabled only when both this field and the current view's
        /// IsDraggable are true.
        /// </summary>
        [SerializeField]
        private bool _isDraggable;
        
        private GemDragItemView _currentView;
        
        /// <summary>
        /// Set in CreateDraggedItem and cleared in OnEndDrag; it gates both drag sounds.
        /// </summary>
        private bool _copiedOnDrag;

        /// <summary>
        /// Each view property caches at most one instance per item type, created on first use and
        /// reused afterwards.
        /// </summary>
        public EquipmentView EquipmentView { get; private set; }

        public GemstoneView GemstoneView { get; private set; }

        public GemDustView GemDustView { get; private set; }

        public GemScrollView GemScrollView { get; private set; }
        
        public GemCraftPieceView GemCraftPieceView { get; private set; }

        public GemDragItemType Type => _currentView != null ? _currentView.Type() : GemDragItemType.None;

        /// <summary>
        /// With no data and no view, InitView only runs Reset and turns dragging off, so every view
        /// ends up hidden.
        /// </summary>
        public void Clear()
        {
            InitView(null, null);
        }
        
        public void Init(GemDragItemData data)
        {
            GemDragItemView view = GetViewForData(data);
            InitView(data, view);
        }

        /// <summary>
        /// Reset hides every cached view first, so only the chosen view is visible afterwards. A
        /// view without data stays hidden, and the slot becomes non-draggable.
        /// </summary>
        private void InitView(GemDragItemData data, GemDragItemView view)
        {
            Reset();
            _currentView = view;
            if (_currentView != null && data != null)
            {
                _currentView.Init(data);
                _currentView.gameObject.SetActive(true);
                // Example: a slot with _isDraggable true that shows a dust item whose state
                // checker refuses use ends up non-draggable.
                _draggable = _isDraggable && _currentView.IsDraggable();
                return;
            }
            if (_currentView != null)
            {
                _currentView.gameObject.SetActive(false);
            }
            _draggable = false;
        }

        private void Reset()
        {
            // Clearing the drop action stops a reused slot from keeping the handler that was set
            // for its previous item.
            SetDropAction(null);
            
            if (GemstoneView != null)
            {
                GemstoneView.gameObject.SetActive(false);
            }
            
            if (GemDustView != null)
            {
                GemDustView.gameObject.SetActive(false);
            }
            
            if (GemScrollView != null)
            {
                GemScrollView.gameObject.SetActive(false);
            }

            if (GemCraftPieceView != null)
            {
                GemCraftPieceView.gameObject.SetActive(false);
            }
            
            if (EquipmentView != null)
            {
                EquipmentView.gameObject.SetActive(false);
            }
        }
        
        /// <summary>
        /// The type tests are independent, so the view for the last matching type wins. Null data,
        /// or a type not listed, yields null, which InitView treats the same as Clear.
        /// </summary>
        private GemDragItemView GetViewForData(GemDragItemData data)
        {
            GemDragItemView itemView = null;
            if (data is GemstoneData)
            {
                if (GemstoneView == null)
                {
                    GemstoneView = Instantiate(_gemstoneViewPrefab);
                    // Passing false keeps the prefab's local position, rotation and scale relative
                    // to _root instead of preserving its world placement.
                    GemstoneView.transform.SetParent(_root, false);
                }
                itemView = GemstoneView;
            }

            if (data is GemDustData)
            {
                if (GemDustView == null)
                {
                    GemDustView = Instantiate(_gemDustViewPrefab);
                    GemDustView.transform.SetParent(_root, false);
                }
                itemView = GemDustView;
            }

            if (data is GemScrollData)
            {
                if (GemScrollView == null)
                {
                    GemScrollView = Instantiate(_gemScrollViewPrefab);
                    GemScrollView.transform.SetParent(_root, false);
                }
                itemView = GemScrollView;
            }
            
            if (data is EquipmentData)
            {
                if (EquipmentView == null)
                {
                    EquipmentView = Instantiate(_equipmentViewPrefab);
                    EquipmentView.transform.SetParent(_root, false);
                }
                itemView = EquipmentView;
            }

            if (data is GemCraftPieceData)
            {
                if (GemCraftPieceView == null)
                {
                    GemCraftPieceView = Instantiate(_gemCraftPieceViewPrefab);
                    GemCraftPieceView.transform.SetParent(_root, false);
                }
                itemView = GemCraftPieceView;
            }

            return itemView;
        }



        /// <summary>
        /// The start sound plays only if CreateDraggedItem has produced a copy for this drag.
        /// </summary>
        public override void OnBeginDrag(PointerEventData eventData)
        {
            base.OnBeginDrag(eventData);
            if (_copiedOnDrag)
                Main.Instance.Audio.PlaySound(SoundIds.UI_DropItem_Start);
        }

        public override void OnEndDrag(PointerEventData eventData)
        {
            base.OnEndDrag(eventData);
            if (_copiedOnDrag)
            {
                Main.Instance.Audio.PlaySound(SoundIds.UI_DropItem_End);
                // Resetting the flag here means the next drag plays sounds only if it creates its
                // own copy.
                _copiedOnDrag = false;
            }
        }

        /// <summary>
        /// After the base handling, the current view's data receives EndDrag, which raises its
        /// OnEndDrag event.
        /// </summary>
        protected override void DragDone(bool dragSuccess)
        {
            base.DragDone(dragSuccess);
            
            if (_currentView != null)
            {
                _currentView.OnEndDrag();
            }
        }

        protected override void CreateDraggedItem(Vector2 position)
        {
            base.CreateDraggedItem(position);
            // The flag is set before the null check, so it is true even when no copy was produced.
            _copiedOnDrag = true;
            LayoutElement layout = GetComponent<LayoutElement>();

            if (_draggedItem == null)
            {
                return;
            }
            
            // The sizing reads this slot's LayoutElement, so the slot is expected to carry one.
            _draggedItem.GetComponent<RectTransform>().sizeDelta =
                new Vector2(layout.preferredWidth, layout.preferredHeight);
            
            GemDragItem dragItem = _draggedItem.GetComponent<GemDragItem>();
            // Pointing the copy's view properties at its own child views lets the copy's Reset
            // hide them and its GetViewForData reuse them instead of instantiating new prefabs.
            dragItem.GemstoneView = _draggedItem.GetComponentInChildren<GemstoneView>();
            dragItem.GemDustView = _draggedItem.GetComponentInChildren<GemDustView>();
            dragItem.GemScrollView = _draggedItem.GetComponentInChildren<GemScrollView>();
            dragItem.GemCraftPieceView = _draggedItem.GetComponentInChildren<GemCraftPieceView>();
            dragItem.EquipmentView = _draggedItem.GetComponentInChildren<EquipmentView>();
            // The current view raises its data's BeginDrag, then initialises the copy with the
            // same data and hides the copy's count badge.
            _currentView.OnBeginDrag(dragItem);
        }

        /// <summary>
        /// Does nothing when the slot is empty.
        /// </summary>
        public void OnClick()
        {
            if (_currentView != null)
            {
                _currentView.OnClick();
            }
        }
    }
}
