/*
 * Handles refund warnings and payment refunds together. Warnings pass through an our-location
 * wrapper and are collected. A payment refund only sets a flag, and only while the player is on
 * their own normal location. Both start one shared coroutine, which waits a frame, applies all but
 * the last warning, and shows a warning dialog for the last one. If only refunds arrived, it marks
 * an open dialog for reload or offers a scene reload. Collected state is reset at the end of a
 * run.
 */
using System.Collections;
using System.Collections.Generic;
using Sh.ServerInteraction;
using Sh.UI;
using Sh.UnityUI.Dialogs.Refunds;
using Sh.Utils.Log;
using UnityEngine;

namespace Sh.Notifications
{
    public class PaymentRefundsProcessor : INotificationProcessor
    {
        /// <summary>
        /// Warnings collected since the last coroutine run; they are sorted and consumed together.
        /// </summary>
        private readonly List<Notification> _warningNotifications = new List<Notification>();
        private readonly NotificationsManager _manager;

        /// <summary>
        /// Non-null while a run is pending or active, so further notifications join that run
        /// instead of starting another.
        /// </summary>
        private IEnumerator _coroutine;
        private bool _hasRefundNotifications;
        private readonly INotificationProcessor _innerOnOurLocationProcessor;
        
        public PaymentRefundsProcessor(NotificationsManager manager)
        {
            // ProxyProcessor lets the on-location wrapper call this class's private warning
            // handler.
            _innerOnOurLocationProcessor = new OnLocationNotificationProcessor(
                new ProxyProcessor(ProcessWarningOnOurLocation), true);
            _manager = manager;
        }

        public void Process(Notification notification)
        {
            switch (notification.Type)
            {
                case Notification.Types.NotificationType.REFUND_WARNING:
                    _innerOnOurLocationProcessor.Process(notification);
                break;

                case Notification.Types.NotificationType.PAYMENT_REFUND:
                    // Refunds that arrive away from the player's own location are neither queued
                    // nor recorded.
                    if (Game.IsOurNormalLocation())
                    {
                        _hasRefundNotifications = true;
                        StartCoroutine();
                    }
                break;
                
                default:
                    Utils.Log.Logger.Error("PaymentRefundsProcessor.Process wrong type");
                break;
            }
        }

        private void ProcessWarningOnOurLocation(Notification notification)
        {
            _warningNotifications.Add(notification);
            StartCoroutine();
        }

        private void StartCoroutine()
        {
            if (_coroutine != null)
            {
                return;
            }

            _coroutine = CoroutinedProcess();
            Main.Instance.StartCoroutine(_coroutine);
        }

        private void StopCoroutine()
        {
            if (_coroutine == null)
            {
                return;
            }
            Main.Instance.StopCoroutine(_coroutine);
            _coroutine = null;
        }

        private IEnumerator CoroutinedProcess()
        {
            // Waits one frame so notifications arriving in the same frame are handled in one
            // batch.
            yield return null;
            if (!ServerConnector.Instance.IsOnline())
            {
                yield break;
            }
            // Ascending by RefundsCount, then by Id. For example, (count 2, Id 9), (5, 7), (5, 3)
            // sorts to Id 9, Id 3, Id 7, so Id 7 is the one shown.
            _warningNotifications.Sort(SortWarningNotifications);

            // Every warning except the last sorted one is applied immediately and never shown.
            for (var i = 0; i < _warningNotifications.Count-1; i++)
            {
                _manager.Apply(_warningNotifications[i].Id);
            }

            var lastWarningNotification = _warningNotifications.Count > 0
                ? _warningNotifications[_warningNotifications.Count - 1]
                : null;

            if (lastWarningNotification != null)
            {
                // If a warning dialog is already open, its reload flag is saved and the dialog is
                // closed, so the new dialog keeps the reload requirement.
                bool currentDialogShouldReload = false;
                Main.Instance.GuiManager.TryPerformActionOnActiveDialog<RefundWarningDialog>(dialog =>
                {
                    currentDialogShouldReload = dialog.ShouldReload;
                    dialog.ApplyAndHide();
                });

                Main.Instance.GuiManager.ShowDialog<RefundWarningDialog>()
                    .Init(
                        lastWarningNotification.GetExtension<RefundWarningNotification>(RefundWarningNotification.Ext),
                        lastWarningNotification.Id,
                        _hasRefundNotifications || currentDialogShouldReload);
            }
            else if (_hasRefundNotifications)
            {
                // With refunds but no warnings, an open warning dialog is marked to reload instead
                // of a second prompt being shown.
                var isRefundWarningDialogShown = Main.Instance.GuiManager.TryPerformActionOnActiveDialog<RefundWarningDialog>(dialog => dialog.SetShouldReload());
                if (!isRefundWarningDialogShown)
                {
                    GuiFactory.ShowMessage(Localization.Get("LID.Attention"), Localization.Get("LID.RefundWindow.Description"), Localization.Get("LID.Ok"), () =>
                    {
                        // Pressing OK forces authorization on the next start and reloads the scene
                        // with the refund reason.
                        AuthorizeTask.SetForcedAuthorizationNextTime();
                        Main.Instance.SceneController.Reload(ReloadReason.Refund);
                    }, false);
                }
            }

            // Clearing state and nulling the coroutine lets the next notification start a fresh
            // run.
            _warningNotifications.Clear();
            _hasRefundNotifications = false;
            _coroutine = null;
        }

        /// <summary>
        /// Comparator for List.Sort: 1 puts a after b, -1 puts it before, and 0 only when both
        /// count and Id are equal.
        /// </summary>
        private static int SortWarningNotifications(Notification a, Notification b)
        {
            var aRefundNotification = a.GetExtension<RefundWarningNotification>(RefundWarningNotification.Ext);
            var bRefundNotification = b.GetExtension<RefundWarningNotification>(RefundWarningNotification.Ext);
            if (aRefundNotification.RefundsCount != bRefundNotification.RefundsCount)
            {
                return aRefundNotification.RefundsCount > bRefundNotification.RefundsCount ? 1 : -1;
            }
            if (a.Id != b.Id)
            {
                return a.Id > b.Id ? 1 : -1;
            }
            return 0;
        }

        /// <summary>
        /// Unsubscribes the inner location wrapper and stops any pending run.
        /// </summary>
        public void Dispose()
        {
            _innerOnOurLocationProcessor.Dispose();
            StopCoroutine();
        }

        /// <summary>
        /// Adapts a delegate to the processor interface so a private method can be wrapped by
        /// OnLocationNotificationProcessor.
        /// </summary>
        private class ProxyProcessor : INotificationProcessor
        {
            private readonly System.Action<Notification> _target;

            public ProxyProcessor(System.Action<Notification> target)
            {
                _target = target;
            }

            public void Process(Notification notification)
            {
                _target.Invoke(notification);
            }

            public void Dispose()
            {
            }
        }
    }
}
