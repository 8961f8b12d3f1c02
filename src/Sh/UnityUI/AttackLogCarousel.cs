/*
 * Shows battle history entries in a carousel of AttackLogPanel items and hands each restored panel
 * the dialog's three replay callbacks. Init stores those callbacks before the base initialisation
 * runs, so they are already set when panels are prepared.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Sh.ServerInteraction;

namespace Sh.UnityUI
{
    public class AttackLogCarousel : BaseCarousel<BattleHistoryResponse.Types.HistoryEntry, AttackLogPanel>
    {
        private AttackLogDialog.WaitForResponseDelegate _onReplayButtonClicked;
        private AttackLogDialog.ReplayErrorDelegate _onReplayError;
        private AttackLogDialog.IsResponseWaitingDelegate _checkWaitingForReplayResponse;

        public void Init(IList<BattleHistoryResponse.Types.HistoryEntry> data, AttackLogDialog.WaitForResponseDelegate onReplayButtonClicked, AttackLogDialog.ReplayErrorDelegate onReplayError, AttackLogDialog.IsResponseWaitingDelegate checkWaitingForReplayResponse)
        {
            _onReplayButtonClicked = onReplayButtonClicked;
            _onReplayError = onReplayError;
            _checkWaitingForReplayResponse = checkWaitingForReplayResponse;
            // Registers IndexOf so the carousel finds entries by object reference, not by value
            // equality.
            Carousel.SetCustomIndexer(IndexOf);

            base.Init(data, null);
        }

        /// <summary>
        /// Scans the list and returns the position of this exact entry object, or -1 if that
        /// instance is not there; an equal but separate copy also gives -1.
        /// </summary>
        private int IndexOf(BattleHistoryResponse.Types.HistoryEntry entry)
        {
            IList<BattleHistoryResponse.Types.HistoryEntry> dataList = Carousel.GetDataList();
            for (int i = 0; i < dataList.Count; i++)
            {
                if (ReferenceEquals(dataList[i], entry))
                {
                    return i;
                }
            }
            return -1;
        }
        	
        protected override void PrepareRestoredElement(CarouselItem<BattleHistoryResponse.Types.HistoryEntry> element)
        {
            AttackLogPanel panel = (AttackLogPanel) element;

            // Each time a panel is restored, it gets the same three handlers that Init stored.
            panel.SetReplayHandlers(_onReplayButtonClicked, _onReplayError, _checkWaitingForReplayResponse);
        }
    }
}
