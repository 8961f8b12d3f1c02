/*
 * Holds the push notification settings list read from the data stream and returns either the whole
 * list or the first entry of a given type.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.Settings;

namespace Sh
{
    public class DataHelperPushNotification : IDataHelperElement
    {
        private readonly IMessagesCollection<Settings.PushNotification> _data;

        public DataHelperPushNotification()
        {
            _data = MessagesReaderFactory.CreateForRepeated(Settings.PushNotification.DefaultInstance,
                594u);
        }

        public void SetDataReader(LazyCodedInputStreamReader reader)
        {
            _data.SetDataReader(reader);
        }

        public void Clear()
        {
            _data.Clear();
        }

        public Settings.PushNotification Get(PushNotificationType type)
        {
            // Returns null when no entry has the type; when several do, the earliest wins.
            return _data.GetCollection().FirstOrDefault(item => item.Type == type);
        }

        public IList<Settings.PushNotification> All()
        {
            return _data.GetCollection();
        }
    }
}
