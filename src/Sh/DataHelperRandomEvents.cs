/*
 * Exposes the random room events of one settings message, either as the full list or as one event
 * found by id.
 */
using System.Collections;
using System.Collections.Generic;
using Sh.Settings;

namespace Sh
{
    public class DataHelperRandomEvents : IDataHelperElement
    {
        private readonly IMessageWrapper<Settings.RandomEvents> _data;

        public DataHelperRandomEvents()
        {
            _data = MessagesReaderFactory.CreateForMessage(RandomEvents.DefaultInstance, 386u);
        }

        public void SetDataReader(LazyCodedInputStreamReader reader)
        {
            _data.SetDataReader(reader);
        }

        public void Clear()
        {
            _data.Clear();
        }

        public IList<RandomEvents.Types.RandomRoomEvent> GetRandomEvents()
        {
            // Each call goes through GetMessage, so the list reflects whatever data the wrapper
            // currently holds.
            return _data.GetMessage().RoomEventsList;
        }

        /// <summary>
        /// Scans RoomEventsList in order; the first event with the id wins, and null means none
        /// matched, so callers must check.
        /// </summary>
        public RandomEvents.Types.RandomRoomEvent GetRandomEvent(int randomEventId)
        {
            var list = _data.GetMessage().RoomEventsList;
            foreach (var item in list)
            {
                if (item.Id == randomEventId)
                {
                    return item;
                }
            }

            return null;
        }
    }
}
