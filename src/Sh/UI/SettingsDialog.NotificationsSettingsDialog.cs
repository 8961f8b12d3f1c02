/*
 * Builds one toggle per push notification type listed in settings and keeps the player's choices
 * in a local set of disabled types until the dialog closes. Start copies the manager's disabled
 * set and creates the rows. It skips entries flagged as hidden and keeps only the first entry of
 * each group. Toggling a row updates the local set for that type or for its whole group. Hide
 * compares the two sets and, only if they differ, hands the local set to the manager and sends the
 * list to the server before closing.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.Data;
using Sh.Settings;
using Sh.ServerInteraction;
using Sh.UnityUI;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UI
{
    public class NotificationsSettingsDialog : BaseDialog
    {
        [SerializeField] private GameObject _notificationTogglePrefab;
        [SerializeField] private Transform _content;
        
        /// <summary>
        /// Working copy changed by the toggles; it replaces the manager's set only in Hide, so
        /// nothing takes effect while the dialog is open.
        /// </summary>
        private HashSet<PushNotificationType> _disabledNotifications;

        private void Start()
        {
            _disabledNotifications = new HashSet<PushNotificationType>(PushNotificationsManager.DisabledNotifications);
            
            var notificationGroupIds = new HashSet<int>();

            foreach (var notification in DataHelper.PushNotifications.All())
            {
                if (notification.HasHideInSettings && notification.HideInSettings)
                    continue;

                if (notification.HasGroupId)
                {
                    // Later members of an already shown group get no row; the first member's row
                    // switches the whole group.
                    if (notificationGroupIds.Contains(notification.GroupId))
                        continue;

                    notificationGroupIds.Add(notification.GroupId);
                }

                var type = notification.Type;
                var item = Instantiate(_notificationTogglePrefab);
                
                var toggle = item.GetComponent<Toggle>();
                toggle.isOn = !PushNotificationsManager.DisabledNotifications.Contains(type);

                // type is a new local on each pass, so each listener captures its own notification
                // type.
                toggle.onValueChanged.AddListener(value => { OnItemClicked(type, value); });
                
                item.GetComponent<NotificationToggleItem>().Init(Localization.Get(!string.IsNullOrEmpty(notification.TitleInSettings) ? notification.TitleInSettings : notification.Title));
                
                item.transform.SetParent(_content, false);
            }
        }

        public void OnItemClicked(PushNotificationType type, bool itemEnabled)
        {
            var notification = DataHelper.PushNotifications.Get(type);
            if (notification == null)
                return;

            if (!notification.HasGroupId)
                SwitchNotificationState(type, itemEnabled);
            else
            {
                foreach (var n in DataHelper.PushNotifications.All())
                {
                    if (!n.HasGroupId || n.GroupId != notification.GroupId)
                        continue;

                    SwitchNotificationState(n.Type, itemEnabled);
                }
            }
        }

        private void SwitchNotificationState(PushNotificationType type, bool itemEnabled)
        {
            if (itemEnabled)
                _disabledNotifications.Remove(type);
            else
                _disabledNotifications.Add(type);
        }

        public override void Hide(bool immediate = false)
        {
            // Different sizes prove a change. With equal sizes, a change shows as a local element
            // missing from the manager's set, e.g. {A} against {B}.
            var changed = PushNotificationsManager.DisabledNotifications.Count != _disabledNotifications.Count;

            if (!changed)
                changed = _disabledNotifications.Any(item => !PushNotificationsManager.DisabledNotifications.Contains(item));

            if (changed)
            {
                // The list is built before the set is handed to the manager, so the command gets
                // the enum values as ints.
                var disabled = _disabledNotifications.Cast<int>().ToList();
                PushNotificationsManager.DisabledNotifications = _disabledNotifications;
                PushNotificationSettingsCommand.Send(disabled, PushNotificationsManager.IosPermissionGranted);
            }
            
            base.Hide(immediate);
        }
    }
}
