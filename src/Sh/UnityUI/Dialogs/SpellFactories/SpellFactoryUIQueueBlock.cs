/*
 * Lays out a spell factory's production queue as a snake of three-slot rows and keeps the first
 * item's progress and the force-all price up to date. Refresh turns the room's queue into SlotInfo
 * records and fits the slot children to that count. It then fills each slot with its spell or
 * leaves it empty, draws a connector on each row's leftmost slot, and toggles the title, force-all
 * and premium widgets. After that, Update writes progress every frame into child 0, which holds
 * queue index 0. Init supplies the handler that filled slots call on click.
 */
using System;
using System.Collections.Generic;
using Sh.Rooms.SpellFactory;
using Sh.Settings;
using Sh.UI;
using Sh.Utils.Log;
using UnityEngine;
using UnityEngine.UI;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.UnityUI.Dialogs.SpellFactories
{
    public class SpellFactoryUIQueueBlock : MonoBehaviour
    {
        [SerializeField] private SpellFactoryUIQueueSlot _slotPrefab;
        [SerializeField] private Transform _slotsParent;
        [SerializeField] private Text _forceAllPrice;
        [SerializeField] private GameObject _title;
        [SerializeField] private GameObject _forceAllButton;
        [SerializeField] private GameObject _premiumBlockSplitLine;
        [SerializeField] private GameObject _premiumBlock;

        /// <summary>
        /// Assigned only in Refresh; Update and OnForceAllClick read it.
        /// </summary>
        private SpellFactoryRoom _room;
        private ISpellFactoryUISlotHandler _slotHandler;

        /// <summary>
        /// Per-child layout record built before any slot is touched; its position in the list
        /// equals the child index, not the queue index.
        /// </summary>
        private struct SlotInfo
        {
            public Spell Spell;
            /// <summary>
            /// -1 marks a padding cell past the end of the queue.
            /// </summary>
            public int QueueIndex;
            /// <summary>
            /// True only for each row's leftmost child, whose line spans the whole row.
            /// </summary>
            public bool HasLine;
            public SpellFactoryUIQueueLine.CornerType LineEndingLeft;
            public SpellFactoryUIQueueLine.CornerType LineEndingRight;
        }

        public void OnForceAllClick()
        {
            _room.ForceAll();
        }

        public void OnPremiumClick()
        {
            var premiumGoodEntity = DataHelper.Shop.GetPremiumShopGoodEntity();
            if (premiumGoodEntity != null)
            {
                premiumGoodEntity.TryPurchase();
            }
            else
            {
                Logger.Error("Premium good are not found!");
            }
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }

        protected void Update()
        {
            // Nothing to draw when there are no slots or the room is not producing.
            if (_slotsParent.childCount == 0 || !_room.HasProduction())
            {
                return;
            }

            // Child 0 is row 0's left cell, which always maps to queue index 0.
            var topSlot = _slotsParent.GetChild(0).GetComponent<SpellFactoryUIQueueSlot>();
            var fullProductionTime = _room.GetFirstSpellRealFullProductionTime();
            var leftProductionTime = _room.GetRealLeftProductionTime();
            // Fraction elapsed: full 60 and left 15 give (60 - 15) / 60 = 0.75. The cast makes the
            // division floating-point.
            topSlot.SetProgressBarValue((float) (fullProductionTime - leftProductionTime) / fullProductionTime,
                DateUtils.FormatSeconds(leftProductionTime, 2));

            // Rewritten every frame, so the label follows whatever GetForceAllPrice returns as
            // time passes.
            _forceAllPrice.text = _room.GetForceAllPrice().ToString();
        }

        public void Refresh(SpellFactoryRoom room)
        {
            _room = room;
            var queue = room.GetQueue();

            var slotInfos = new List<SlotInfo>();

            // Rows of 3 slots each, forming a snake line
            var rows = (queue.Count + 3 - 1) / 3;
            // Ceiling division: 5 queued items give (5 + 2) / 3 = 2 rows and 6 cells. The cell
            // count is always a multiple of three, and trailing cells become empty padding.
            for (var row = 0; row < rows; row++)
            {
                // Even rows read left to right and odd rows right to left, which forms the snake.
                var isEvenRow = row % 2 == 0;
                var isFirstRow = row == 0;
                var isLastRow = row == rows - 1;

                for (var indexInRow = 0; indexInRow < 3; indexInRow++)
                {
                    var isLeftSlotInRow = indexInRow == 0;
                    // With 5 items, odd row 1 maps indexInRow 0, 1, 2 to queue indices 5, 4, 3;
                    // index 5 is past the end and becomes an empty cell.
                    var queueIndex = row * 3 + (isEvenRow ? indexInRow : 2 - indexInRow);

                    SlotInfo slotInfo;
                    slotInfo.Spell = queueIndex < queue.Count
                        ? DataHelper.Spells.GetSpell(queue[queueIndex])
                        : null;
                    slotInfo.QueueIndex = queueIndex < queue.Count ? queueIndex : -1;

                    slotInfo.HasLine = isLeftSlotInRow;

                    // The first row starts with an arrow on the left. An even row turns a corner
                    // on the right unless it is the last row, where the line ends; with 2 rows,
                    // row 0 gets Arrow and Corner.
                    if (isEvenRow)
                    {
                        slotInfo.LineEndingLeft = isFirstRow
                            ? SpellFactoryUIQueueLine.CornerType.Arrow
                            : SpellFactoryUIQueueLine.CornerType.Nothing;
                        slotInfo.LineEndingRight = isLastRow
                            ? SpellFactoryUIQueueLine.CornerType.End
                            : SpellFactoryUIQueueLine.CornerType.Corner;
                    }
                    else
                    {
                        // Odd rows turn back on the left, or end there when they are last; with 2
                        // rows, row 1 gets End and Nothing.
                        slotInfo.LineEndingLeft = isLastRow
                            ? SpellFactoryUIQueueLine.CornerType.End
                            : SpellFactoryUIQueueLine.CornerType.Corner;
                        slotInfo.LineEndingRight = SpellFactoryUIQueueLine.CornerType.Nothing;
                    }

                    slotInfos.Add(slotInfo);
                }
            }

            // Child i receives slotInfos[i], so the loop below relies on at least slotInfos.Count
            // children.
            _slotsParent.EnsureChildrenCount(_slotPrefab, slotInfos.Count);
            for (var i = 0; i < slotInfos.Count; i++)
            {
                var slotInfo = slotInfos[i];
                var slot = _slotsParent.GetChild(i).GetComponent<SpellFactoryUIQueueSlot>();
                if (slotInfo.Spell == null)
                {
                    slot.InitEmpty();
                }
                else
                {
                    // slotInfo and slot are declared inside the loop, so each click callback
                    // captures its own cell's values. Only queue index 0 shows a progress bar.
                    slot.InitWithSpell(slotInfo.Spell, room, slotInfo.QueueIndex == 0,
                        () => { _slotHandler.ClickOnQueueItem(slotInfo.QueueIndex, slotInfo.Spell, slot.transform); },
                        slotInfo.QueueIndex);
                }

                if (slotInfo.HasLine)
                {
                    slot.ShowLine(slotInfo.LineEndingLeft, slotInfo.LineEndingRight);
                }
                else
                {
                    slot.HideLine();
                }
            }

            bool hasProduction = _slotsParent.childCount > 0 && _room.HasProduction();
            var haveAdditionalSpellProductionSlot =
                Main.Instance.Session.Features.HasFeature(Settings.LocationFeature.Types.FeatureType
                    .ADDITIONAL_SPELL_PRODUCTION_SLOTS);
            _title.SetActive(hasProduction);
            _forceAllButton.SetActive(hasProduction);
            // The split line shows only when the additional-slots feature is absent and there is
            // production. The premium block shows whenever that feature is absent.
            _premiumBlockSplitLine.SetActive(haveAdditionalSpellProductionSlot ? false : hasProduction);
            _premiumBlock.SetActive(!haveAdditionalSpellProductionSlot);

            // Applies progress and price immediately instead of waiting for the next frame.
            Update();
        }

        public void PlayNewItemAnimation(int queueIndex)
        {
            for (int i = 0; i < _slotsParent.childCount; ++i)
            {
                var spellFactoryUISlot = _slotsParent.GetChild(i).GetComponent<SpellFactoryUIQueueSlot>();
                // Empty cells carry -1, so a non-negative queue index only matches filled cells.
                if (spellFactoryUISlot.GetQueueIndex() == queueIndex)
                {
                    spellFactoryUISlot.PlaySelectedAnimation();
                }
            }
        }

        public void Init(ISpellFactoryUISlotHandler slotHandler)
        {
            _slotHandler = slotHandler;
        }
    }
}
