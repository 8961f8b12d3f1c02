using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Sh.UnityUI
{
    /// <summary>
    /// A UI item that can be dragged onto other drag items. While dragging, a dragged object (a
    /// copy of this item unless GetDraggedObject says otherwise) follows the pointer; on release
    /// the items under it are tried nearest first, and the first one that accepts the drop
    /// (IsItemDragDoneSuccess and a drop action returning true) ends the drag successfully.
    /// </summary>
    public abstract class DragItemBase : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public enum Restriction
        {
            None,
            Horizontal,
            Vertical,
        }

        [SerializeField] protected Restriction _restriction;
        [SerializeField] protected bool _draggable = true;
        /// <summary>
        /// Scale of the dragged copy relative to this item.
        /// </summary>
        [SerializeField] protected float _scaleValue = 1.0f;

        /// <summary>
        /// Time of the press that may start a drag; -1 when not pressed.
        /// </summary>
        protected float _pressedTime = -1;
        protected bool _dragging;
        protected DragItemBase _draggedItem;
        /// <summary>
        /// On a dragged copy: the item it was copied from.
        /// </summary>
        protected DragItemBase _original;
        protected Vector3 _dragBeginOffset;

        private Func<DragItemBase, DragItemBase, bool> _dropAction;

        public DragItemBase DraggedItem
        {
            get { return _draggedItem; }
        }

        public RectTransform RectTransform
        {
            get { return GetComponent<RectTransform>(); }
        }

        protected virtual void Awake()
        {
        }

        /// <summary>
        /// The action gets (dragged item, item dropped on) and returns whether it took the drop.
        /// </summary>
        public void SetDropAction(Func<DragItemBase, DragItemBase, bool> action)
        {
            _dropAction = action;
        }

        public void SetDraggable(bool value)
        {
            _draggable = value;
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            _pressedTime = Time.time;
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
            _pressedTime = -1;
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (!_draggable)
            {
                return;
            }

            _dragging = true;
            CreateDraggedItem(eventData.position);
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (_dragging && _draggedItem != null)
            {
                _draggedItem.CorrectPosition(eventData.position);
            }
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
            if (!_dragging || _draggedItem == null)
            {
                _dragging = false;
                return;
            }

            bool success = false;
            List<DragItemBase> targetItems = DragItemCore.GetTargetItems(this);
            SortTargetItems(targetItems, _draggedItem);
            foreach (DragItemBase target in targetItems)
            {
                if (!IsItemDragDoneSuccess(target))
                {
                    continue;
                }

                if ((_dropAction != null && _dropAction(this, target)) || (target._dropAction != null && target._dropAction(this, target)))
                {
                    success = true;
                    break;
                }
            }

            DragDone(success);
        }

        public bool IsDragStarted()
        {
            return _dragging && _draggedItem != null;
        }

        /// <summary>
        /// The object that follows the pointer: by default a copy of this item over everything
        /// else under the same root.
        /// </summary>
        protected virtual DragItemBase GetDraggedObject()
        {
            DragItemBase copy = Instantiate(this, transform.root, true);
            copy._original = this;
            copy._draggable = false;
            copy.transform.SetAsLastSibling();
            return copy;
        }

        protected virtual void CreateDraggedItem(Vector2 position)
        {
            if (_draggedItem != null)
            {
                return;
            }

            _draggedItem = GetDraggedObject();
            _draggedItem.transform.position = transform.position;
            _draggedItem.transform.localScale = transform.localScale * _scaleValue;
            _dragBeginOffset = (Vector3)position - transform.position;
            _draggedItem._dragBeginOffset = _dragBeginOffset;
            _draggedItem._restriction = _restriction;
        }

        /// <summary>
        /// Moves this (dragged) item after the pointer, keeping the offset of the first touch and
        /// the axis restriction.
        /// </summary>
        public virtual void CorrectPosition(Vector2 position)
        {
            Vector3 newPosition = (Vector3)position - _dragBeginOffset;
            Vector3 current = transform.position;
            if (_restriction == Restriction.Horizontal)
            {
                newPosition.y = current.y;
            }

            if (_restriction == Restriction.Vertical)
            {
                newPosition.x = current.x;
            }

            newPosition.z = current.z;
            transform.position = newPosition;
        }

        protected virtual bool IsItemDragDoneSuccess(DragItemBase item)
        {
            return item != null && item != this && item != _draggedItem && item.isActiveAndEnabled;
        }

        protected virtual void SortTargetItems(List<DragItemBase> targetItems, DragItemBase draggedItem)
        {
            SortTargetItemsByNearest(targetItems);
        }

        protected void SortTargetItemsByNearest(List<DragItemBase> targetItems)
        {
            Vector3 position = _draggedItem != null ? _draggedItem.transform.position : transform.position;
            targetItems.Sort((a, b) => Vector3.Distance(a.transform.position, position).CompareTo(Vector3.Distance(b.transform.position, position)));
        }

        /// <summary>
        /// Ends the drag: a dragged copy is destroyed, the item itself stays.
        /// </summary>
        protected virtual void DragDone(bool dragSuccess)
        {
            if (_draggedItem != null && _draggedItem != this)
            {
                Destroy(_draggedItem.gameObject);
            }

            _draggedItem = null;
            _dragging = false;
            _pressedTime = -1;
        }
    }
}
