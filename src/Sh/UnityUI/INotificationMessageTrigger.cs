/*
 * Pairs a storage id string with the notification message it supplies.
 */
namespace Sh.UnityUI
{
    public interface INotificationMessageTrigger
    {
        string GetNotificationMessageStorageId();
        INotificationMessage GetNotificationMessage();
    }
}
