/*
 * News entry for the clan war chest of the previous distribution period. It is built from a chest,
 * a period start time and a clan id rather than a notification. The period and clan id form both
 * the read-flag key and the reception time. It has no rewards of its own. Whether the chest's
 * rewards have been distributed is read live from the clan resource manager, and the entry expires
 * once that manager reports no previous-period reward.
 */
using System;
using System.Collections.Generic;
using Sh.Clans.ClanResource;
using Sh.ResourceLoading.Icons;
using Sh.Settings;
using Sh.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.News.CustomNews
{
    public class ClanWarChestNewsMessage : CustomNewsMessage
    {
        private readonly int _distributePeriodStartTime;

        private readonly int _clanId;

        private readonly ClanResourceRewardChest _chest;

        public ClanWarChestNewsMessage(ClanResourceRewardChest chest, int distributePeriodStartTime, int clanId)
        {
            _chest = chest;
            _clanId = clanId;
            _distributePeriodStartTime = distributePeriodStartTime;
            RewardWasClaimed = false;
            // The key uses _distributePeriodStartTime and _clanId, so this load must follow their
            // assignment.
            WasRead = SharedData.AccountDependent.LoadBool(WasReadSharedDataKey, false);
        }

        public override string LocalizedHeader => Localization.Get("LID.ClanWarChest.Header");

        public string LocalizedSubHeader => Localization.Get("LID.ClanWarChest.SubHeader", Localization.Get(_chest.GetNameLid()));

        public override string LocalizedText => Localization.Get("LID.ClanWarChest.Text");

        public override string Image => "newsMailClanWars";

        /// <summary>
        /// A new empty list is returned on every call.
        /// </summary>
        public override IList<Reward> Rewards => new List<Reward>();

        /// <summary>
        /// A new period or a different clan produces a new key, so the entry starts unread again.
        /// </summary>
        private string WasReadSharedDataKey => "ClanWarChest.WasReadSharedDataKey_" + _distributePeriodStartTime + "_" + _clanId;

        public override void SetWasRead()
        {
            // The write is skipped when the flag is already set.
            if (!WasRead)
            {
                SharedData.AccountDependent.SaveBool(WasReadSharedDataKey, true);
            }
            WasRead = true;
        }

        public override void CollectRewards()
        {
            // do nothing
        }

        public override int ReceptionTime => _distributePeriodStartTime;

        public override Type GetMessageType()
        {
            return typeof(ClanWarChestNewsMessageContent);
        }

        public bool AllRewardsWasDistributed()
        {
            var clanResourceManager = Main.Instance.Session.ClanManager.GetClanResourceManager();
            // True when there is no previous-period reward, or when one exists but nothing is left
            // undistributed. It is false only if a reward exists with an undistributed part.
            return !clanResourceManager.HasPreviousPeriodReward() || !clanResourceManager.HasUndistributedRewardsForPreviousPeriod();
        }

        public override bool IsExpired()
        {
            var clanResourceManager = Main.Instance.Session.ClanManager.GetClanResourceManager();
            return !clanResourceManager.HasPreviousPeriodReward();
        }

        public int GetClanId()
        {
            return _clanId;
        }

        public override void OnRemove()
        {
            // Deletes the same key that the constructor and SetWasRead use.
            SharedData.AccountDependent.Delete(WasReadSharedDataKey);
        }
    }
}
