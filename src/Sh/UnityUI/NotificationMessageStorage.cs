/*
 * Remembers whether each notification trigger has been viewed, backed by account-dependent saved
 * booleans keyed by the trigger's storage id. WasViewed first searches two in-memory lists by id
 * and reads storage only on a miss, then files the trigger into the matching list so later calls
 * skip storage. SetViewed saves true and moves the trigger into the viewed list, and RemoveRecord
 * deletes the saved key and drops the trigger from both lists.
 */
using System.Collections.Generic;
using Sh.UnityUI;

namespace Sh.UnityUI {
    public static class NotificationMessageStorage {
        private static readonly List<INotificationMessageTrigger> TriggeredList = new List<INotificationMessageTrigger>();
        private static readonly List<INotificationMessageTrigger> NotTriggeredList = new List<INotificationMessageTrigger>();

        public static void RemoveRecord(INotificationMessageTrigger trigger) {
            SharedData.AccountDependent.Delete(trigger.GetNotificationMessageStorageId());
            TriggeredList.Remove(trigger);
            NotTriggeredList.Remove(trigger);
        }

        public static bool WasViewed(INotificationMessageTrigger trigger) {
            // The cache is searched by storage id, so a different trigger instance with the same
            // id gets the cached answer.
            for (int index = 0; index < TriggeredList.Count; index++) {
                INotificationMessageTrigger message = TriggeredList[index];
                if (message.GetNotificationMessageStorageId() == trigger.GetNotificationMessageStorageId()) {
                    return true;
                }
            }

            for (int j = 0; j < NotTriggeredList.Count; j++) {
                INotificationMessageTrigger message = NotTriggeredList[j];
                if (message.GetNotificationMessageStorageId() == trigger.GetNotificationMessageStorageId()) {
                    return false;
                }
            }

            // A key that was never saved reads as false, so new notifications count as not viewed.
            var result = SharedData.AccountDependent.LoadBool(trigger.GetNotificationMessageStorageId(), false);
            if (result) TriggeredList.Add(trigger); else NotTriggeredList.Add(trigger);
            return result;
        }

        public static void SetViewed(INotificationMessageTrigger trigger) {
            // Contains matches by instance equality, not by id, so another instance with an
            // already viewed id is saved and added again.
            if (TriggeredList.Contains(trigger)) return;
            SharedData.AccountDependent.SaveBool(trigger.GetNotificationMessageStorageId(), true);
            TriggeredList.Add(trigger);
            NotTriggeredList.Remove(trigger);
        }
    }
}
