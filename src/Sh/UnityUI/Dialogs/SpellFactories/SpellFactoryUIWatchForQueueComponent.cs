/*
 * Refreshes a price label every frame with the diamonds needed to force production at one queue
 * index. It hides the tooltip on the same object when the room or label is missing, when the room
 * has no production, or when an item leaves the queue. Init subscribes to the room's QueueChanged
 * event, and ClearRoom unsubscribes on re-init and on destroy.
 */
namespace Sh.UnityUI.Dialogs.SpellFactories
{
    using Sh.Rooms.SpellFactory;
    using UnityEngine;
    using UnityEngine.UI;

    public class SpellfactoryUIWatchForQueueComponent : MonoBehaviour
    {
        private SpellFactoryRoom _room;
        private Text _priceLabel;
        private int _indexInQueue;

        /// <summary>
        /// ClearRoom runs first so that re-initialising does not leave the handler attached to the
        /// previous room.
        /// </summary>
        public void Init(SpellFactoryRoom room, Text priceLabel, int indexInQueue)
        {
            ClearRoom();

            _room = room;
            _room.QueueChanged += OnQueueChanged;
            _indexInQueue = indexInQueue;
            _priceLabel = priceLabel;
        }

        protected void OnDestroy()
        {
            ClearRoom();
        }

        protected void Update()
        {
            if (_room == null || _priceLabel == null || !_room.HasProduction())
            {
                AutoClose();
                return;
            }

            _priceLabel.text = StringUtils.FormatInt(_room.GetDiamondsToForceProduction(_indexInQueue));
        }

        private void AutoClose()
        {
            SpellFactoryContextTooltip tt = GetComponent<SpellFactoryContextTooltip>();

            if (tt != null)
            {
                tt.Hide();
            }
        }

        /// <summary>
        /// Only removals close the tooltip; additions and the index are ignored.
        /// </summary>
        private void OnQueueChanged(bool added, int index)
        {
            if (!added)
            {
                AutoClose();
            }
        }

        private void ClearRoom()
        {
            if (_room != null)
            {
                _room.QueueChanged -= OnQueueChanged;
                _room = null;
            }
        }

        private void RoomHandler()
        {
            AutoClose();
        }
    }
}
