/*
 * Base class for the per-type views shown in a GemDragItem: Init stores the data, and drag and
 * click events are forwarded to it.
 */
using UnityEngine;

namespace Sh.UnityUI.Dialogs.Gemstones
{
    public abstract class GemDragItemView : MonoBehaviour
    {
        
        protected const float ActiveStateAlpha = 1f;
        
        /// <summary>
        /// Alpha used when the data asks to render transparent; ActiveStateAlpha is used otherwise.
        /// </summary>
        protected const float InactiveStateAlpha = 0.2f;
        
        
        public GemDragItemData Data { get; protected set; }
        
        internal abstract GemDragItem.GemDragItemType Type();
        
        internal virtual void Init(GemDragItemData data)
        {
            Data = data;
        }

        internal virtual void OnBeginDrag(GemDragItem dragItem)
        {
            Data?.BeginDrag();
        }

        internal void OnEndDrag()
        {
            Data?.EndDrag();
        }

        /// <summary>
        /// Unlike the drag hooks, this has no null check, so Init must have run first.
        /// </summary>
        internal void OnClick()
        {
            Data.OnClick(this);
        }

        internal abstract bool IsDraggable();
    }
}
