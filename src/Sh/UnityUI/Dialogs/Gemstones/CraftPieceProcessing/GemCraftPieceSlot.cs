using System;
using UnityEngine;

namespace Sh.UnityUI.Dialogs.Gemstones.CraftPieceProcessing
{
    /// <summary>
    /// A slot of the diffusion panel: takes a craft piece dragged onto it and shows the pieces put
    /// into it.
    /// </summary>
    public class GemCraftPieceSlot : DragItemBase
    {
        [SerializeField] private GemDragItem _item;

        public event Action<GemCraftPieceData> OnDropCraftPiece;

        public GemCraftPieceData Data { get; private set; }

        private void Start()
        {
            SetDropAction(DropCraftPieceInSlot);
        }

        public void SetCraftPiece(GemCraftPieceData data)
        {
            Data = data;
            _item.gameObject.SetActive(true);
            _item.Init(data);
        }

        public void Clear()
        {
            Data = null;
            _item.Clear();
        }

        /// <summary>
        /// Redraws the shown pieces after their count changed.
        /// </summary>
        public void UpdateCount()
        {
            if (Data != null)
            {
                _item.Init(Data);
            }
        }

        private bool DropCraftPieceInSlot(DragItemBase dragged, DragItemBase target)
        {
            var item = dragged as GemDragItem;
            if (target != this || item == null || item.Type != GemDragItem.GemDragItemType.CraftPiece || OnDropCraftPiece == null)
            {
                return false;
            }

            OnDropCraftPiece(item.GemCraftPieceView.GemCraftPieceData);
            return true;
        }
    }
}
