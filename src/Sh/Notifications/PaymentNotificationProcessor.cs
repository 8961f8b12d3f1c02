/*
 * Passes every notification it receives straight to PaymentCommand.Process without any checks.
 */
using Sh.ServerInteraction;

namespace Sh.Notifications
{
    public class PaymentNotificationProcessor : INotificationProcessor
    {
        public void Process(Notification notification)
        {
            PaymentCommand.Process(notification);
        }

        public void Dispose()
        {
        }
    }
}
