// Stand-in for the game's server (not the real product): the refund warnings in the settings
// package, and a store's refund of a player's payment told to the client after the next location.
using System.Collections.Generic;

namespace Server
{
    public partial class GameServer
    {
        // Settings section (field number of the package): DataHelperRefunds reads tag 690 = field 86.
        private const int RefundSettingsSection = 86;
        // Notification.Types.NotificationType and the RefundWarningNotification extension
        private const int NotificationPaymentRefund = 0;
        private const int NotificationRefundWarning = 1;
        private const int RefundWarningNotificationField = 69;
        public const string FirstRefundCaption = "LID.Refund.First.Caption";

        private readonly Dictionary<int, int> _refundsCount = new Dictionary<int, int>();
        private readonly Dictionary<int, List<WireWriter>> _refundNotices = new Dictionary<int, List<WireWriter>>();

        /// <summary>
        /// RefundSettings: warning levels 1 and the large payer's level 2 (RefundWarningLevel: refund
        /// count 1, caption 2, top text 3, bottom text 4, lines 5).
        /// </summary>
        public static void WriteRefundSettings(WireWriter package)
        {
            package.Message(RefundSettingsSection, new WireWriter()
                    .Message(1, new WireWriter()
                            .Int(1, 1)
                            .String(2, FirstRefundCaption)
                            .String(3, "LID.Refund.First.Top")
                            .String(5, "LID.Refund.First.Line"))
                    .Message(2, new WireWriter()
                            .Int(1, 1)
                            .String(2, "LID.Refund.Large.Caption")
                            .String(3, "LID.Refund.Large.Top")));
        }

        /// <summary>
        /// The store refunded the player's diamond pack: the diamonds go back, and the client is
        /// told (a refund and a warning with the player's refund count) after its next location.
        /// </summary>
        public void RefundPayment(int gameId)
        {
            lock (_lock)
            {
                Player player = null;
                foreach (Player known in _playersByDevice.Values)
                {
                    player = known.GameId == gameId ? known : player;
                }
                GetLocation(player).Add(LocationDiamond, -DiamondPackDiamonds);
                int count;
                _refundsCount.TryGetValue(gameId, out count);
                _refundsCount[gameId] = ++count;

                List<WireWriter> notices;
                if (!_refundNotices.TryGetValue(gameId, out notices))
                {
                    notices = _refundNotices[gameId] = new List<WireWriter>();
                }
                notices.Add(Notice(NotificationPaymentRefund, null));
                notices.Add(Notice(NotificationRefundWarning, new WireWriter().Int(1, count).Bool(2, false)));
            }
        }

        /// <summary>
        /// The refund notices not yet told, each told once (NOTIFICATION responses: id 1, type 2,
        /// operation time 3, the warning's extension).
        /// </summary>
        private List<WireWriter> RefundsAfterLocation(Player player)
        {
            List<WireWriter> notices;
            if (!_refundNotices.TryGetValue(player.GameId, out notices))
            {
                return new List<WireWriter>();
            }
            _refundNotices.Remove(player.GameId);
            return notices;
        }

        private WireWriter Notice(int type, WireWriter warning)
        {
            WireWriter notification = new WireWriter().Int(1, ++_lastNotificationId).Int(2, type).Int(3, Now());
            if (warning != null)
            {
                notification.Message(RefundWarningNotificationField, warning);
            }
            return Header(ResponseNotification, 0).Message(NotificationResponseField, notification);
        }
    }
}
