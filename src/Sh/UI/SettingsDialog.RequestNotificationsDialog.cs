/*
 * Modal prompt asking the player to allow push notifications. Awake loads the bell image and shows
 * it once loaded. OK saves the allowed flag, registers for notifications and sends the metric with
 * value 10. Any other way of closing goes through Hide, which sends value 20.
 */
using Sh.ResourceLoading.Icons;
using Sh.UnityUI;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UI
{
    internal class RequestNotificationsDialog : BaseDialog
    {
        [SerializeField] private Image _princeBellImage;
        [SerializeField] private RawIconLoader _iconLoader;

        public const string NotificationsAllowedKey = "notificationsAllowed";

        public override bool IsModal() => true;

        protected void Awake()
        {
            _iconLoader.Load(_princeBellImage, () => { _princeBellImage.gameObject.SetActive(true); }, "PrinceBell");
        }

        public override void Hide(bool immediate = false)
        {
            Statistics.SendMetric(Statistics.Metric.PushNotificationsPermissions, 1, 0, 20);
            base.Hide(immediate);
        }

        public void OnLaterClick()
        {
            Hide();
        }

        public void OnOkClick()
        {
            SharedData.Common.SaveInt(NotificationsAllowedKey, 1);
            PushNotificationsManager.RegisterForNotifications();
            Statistics.SendMetric(Statistics.Metric.PushNotificationsPermissions, 1, 0, 10);
            // Calling base.Hide bypasses the override, so OK reports only value 10 and not also
            // 20.
            base.Hide();
        }
    }
}
