/*
 * Reads the single loss recovery settings message and exposes its IronSource placement id, giving
 * an empty string instead of null when no message is available.
 */
using Sh.Settings;

namespace Sh {
    public class DataHelperLossRecovery : IDataHelperElement {
        private readonly IMessageWrapper<LossRecoverySettings> _data;

        public DataHelperLossRecovery() {
            _data = MessagesReaderFactory.CreateForMessage(LossRecoverySettings.DefaultInstance, 842u);
        }

        public void SetDataReader(LazyCodedInputStreamReader reader) {
            _data.SetDataReader(reader);
        }

        public void Clear() {
            _data.Clear();
        }

        public string GetIronSourcePlacementId() {
            var message = _data.GetMessage();
            return message != null ? message.IronSourcePlacement : string.Empty;
        }
    }
}
