/*
 * Defines the data side of a gem drag slot: each item reports its count, reacts to clicks on its
 * view and is told when a drag begins and ends. The generic subclass turns those notifications,
 * and the use and remove clicks, into events that carry the concrete item.
 */
using System;

namespace Sh.UnityUI.Dialogs.Gemstones
{
    public abstract class GemDragItemData
    {
        internal abstract int Count();
        
        internal abstract void OnClick(GemDragItemView dragItem);

        public abstract void BeginDrag();

        public abstract void EndDrag();
    }

    public abstract class GemDragItemDataWithEvents<TDataType> : GemDragItemData
        where TDataType : GemDragItemData
    {
        public event Action<TDataType> OnSelect;
        
        public event Action<TDataType> OnRemove;
        
        public event Action<TDataType> OnBeginDrag;
        
        public event Action<TDataType> OnEndDrag;
        
        internal void OnUseClick()
        {
            // Subclasses pass themselves as TDataType, so the cast yields this same instance.
            OnSelect?.Invoke(this as TDataType);
        }
        
        internal void OnRemoveClick()
        {
            OnRemove?.Invoke(this as TDataType);
        }

        public override void BeginDrag()
        {
            OnBeginDrag?.Invoke(this as TDataType);
        }

        public override void EndDrag()
        {
            OnEndDrag?.Invoke(this as TDataType);
        }
    }
}
