/*
 * News message for a return-to-crusade notification. Its header, text and image come from crusade
 * settings, and its rewards come from the notification extension. The read flag is stored per
 * notification id. CollectRewards grants the rewards once per instance: it shows a message, gives
 * the rewards, applies the notification on the server and marks them claimed. A second call only
 * logs an error.
 */
using System;
using System.Collections.Generic;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UnityUI.Dialogs.News.CustomNews;
using Sh.Utils.Log;

namespace Sh.UnityUI.Dialogs.News
{
    public class BackToCrusadeNewsMessage : NotificationNewsMessage
    {
        private readonly NewsMessage _displaySettings;
        private readonly global::Sh.ServerInteraction.BackToCrusadeNotification _concreteExtension;

        public BackToCrusadeNewsMessage(global::Sh.ServerInteraction.Notification notification, global::Sh.ServerInteraction.BackToCrusadeNotification concreteExtension) : base(notification)
        {
            _concreteExtension = concreteExtension;
            // The claimed flag is not loaded from storage, so each new instance starts unclaimed.
            RewardWasClaimed = false;
            // The key uses GetNotificationId, which works here because the base constructor has
            // already stored the notification.
            WasRead = SharedData.AccountDependent.LoadBool(WasReadSharedDataKey, false);
            _displaySettings = DataHelper.Crusade.GetNewsMessage();
        }

        public override Type GetMessageType()
        {
            return typeof(BackToCrusadeNewsMessageContent);
        }

        public override string LocalizedHeader => Localization.Get(_displaySettings.Title);

        public override string LocalizedText => Localization.Get(_displaySettings.Description);

        public override string Image => _displaySettings.Image;

        public override IList<Reward> Rewards => _concreteExtension.RewardsList;

        public override void SetWasRead()
        {
            WasRead = true;
            SharedData.AccountDependent.SaveBool(WasReadSharedDataKey, true);
        }

        public override void CollectRewards()
        {
            // This guard stops the same instance from granting the rewards twice.
            if (RewardWasClaimed)
            {
                Sh.Utils.Log.Logger.Error("BackToCrusadeNewsMessage.CollectRewards already applied");
                return;
            }

            Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.Crusade.ReturnMessage.RewardReceived"));
            RewardsManager.GiveWithoutCheck(Rewards);
            NotificationCommand.Apply(GetNotificationId());
            // The flag is set only after the grant and server apply have been issued.
            RewardWasClaimed = true;
        }

        private string WasReadSharedDataKey => "BackToCrusadeNewsMessage.WasReadSharedDataKey_" + GetNotificationId();
    }
}
