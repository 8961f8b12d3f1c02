using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Scripts.UnityUI.Dialogs.AdminMessages;
using Sh.Collections;
using Sh.Collections.Data;
using Sh.CommanderPath;
using Sh.News;
using Sh.Notifications;
using Sh.Quests;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UnityUI.Dialogs.News.TopAwards;
using UnityEngine;
using Xunit;
using NotificationType = Sh.ServerInteraction.Notification.Types.NotificationType;

namespace Sh.Tests
{
    /// <summary>
    /// Quests, achievements, the commander path, collections, news and notifications: the state
    /// the server's messages leave in them and the rules their screens read. The news job runs the
    /// game on the engine stand-in against the server stand-in.
    /// </summary>
    [Xunit.Collection("PlayerLoop")]
    public class ProgressTests
    {
        private static global::Server.GameServer _server;

        /// <summary>A processor of the test's own that counts what reaches it.</summary>
        private sealed class CountingProcessor : INotificationProcessor
        {
            public int Count;
            public void Process(Notification notification) { Count++; }
            public void Dispose() { }
        }

        [Fact]
        public void DailyQuestFromTheServerIsUpdatedInPlaceAndCountsWhenCompleted()
        {
            var manager = new DailyQuestManager();
            int added = 0, changed = 0;
            manager.OnQuestAdded += entry => added++;
            manager.OnQuestProgressChanged += entry => changed++;

            manager.ProcessDailyQuest(new QuestEntry(7, 1, 3, false, null));
            Assert.Equal(0, manager.GetCountQuestsWithAvailableReward());
            manager.ProcessDailyQuest(new QuestEntry(7, 3, 3, true, null));

            Assert.Equal(1, added);
            Assert.Equal(1, changed);
            Assert.Equal(3, manager.QuestEntryList.Single().Progress);
            Assert.Equal(1, manager.GetCountQuestsWithAvailableReward());

            manager.SetProgress(new QuestPointsChestProgress(2, 40));
            Assert.Equal(40, manager.GetCurrentPoints());
        }

        [Fact]
        public void DailyQuestInProgressIsNotClaimedAndAnExpiredOneLeavesTheList()
        {
            Assert.True(StartGame());
            var quests = new QuestsManager();
            int removed = 0;
            quests.DailyQuests.OnQuestRemoved += () => removed++;
            var battles = new QuestEntry(2, 1, 3, false, null);
            quests.OnQuestState(null, null, new[] { battles, new QuestEntry(1, 1, 1, true, null) }, null, 0);

            // Without a chapter both are daily; the unfinished one can't be claimed and stays in progress.
            IQuestInfo info = DailyQuestInfo.Create(battles);
            quests.DailyQuests.ClaimReward(info);
            Assert.Equal(2, quests.DailyQuests.QuestEntryList.Count);
            Assert.Equal(RewardCollectState.InProgress, quests.GetRewardCollectState(info));
            Assert.Equal(1, quests.GetProgress(info));

            // Expired ids leave the daily list with one removal event; a quest without an entry reads as collected.
            quests.OnQuestChanges(new QuestEntry[0], new[] { 2, 99 });
            Assert.Equal(1, quests.DailyQuests.QuestEntryList.Single().Id);
            Assert.Equal(1, removed);
            Assert.Equal(RewardCollectState.Collected, quests.GetRewardCollectState(info));
        }

        [Fact]
        public void AchievementCrownsFollowReachedLimitsAndOnlyOurOwnRewardsCanBeClaimed()
        {
            var achievement = new Settings.Achievement(5, 0, "LID.Short", null, null, new[]
            {
                new Settings.Achievement.Types.LevelInfo(10, "", "LID.L1", null, 1),
                new Settings.Achievement.Types.LevelInfo(20, "", "LID.L2", null, 2),
            });

            var halfway = new AchievementData(achievement, new AchievementEntry(5, 2, 5, 1), true);
            Assert.Equal(1, halfway.GetCompletedLevelCount());
            Assert.False(halfway.CanClaimReward());

            var complete = new AchievementData(achievement, new AchievementEntry(5, 2, 20, 1), true);
            Assert.Equal(2, complete.GetCompletedLevelCount());
            Assert.True(complete.CanClaimReward());
            Assert.Equal(2, complete.GetRewardedLevelInfo().Level);
            Assert.True(complete.IsRewardClaimed(1));

            Assert.False(new AchievementData(achievement, new AchievementEntry(5, 2, 20, 1), false).CanClaimReward());
        }

        [Fact]
        public void CommanderPathNodeOpensForPurchaseOnceEveryParentIsBought()
        {
            var root = new CommanderPathController.CommanderPathNodeWrapper(null, 1);
            var child = new CommanderPathController.CommanderPathNodeWrapper(null, 2);
            root.SetConnections(new[] { child }, new List<CommanderPathController.CommanderPathNodeWrapper>());
            child.SetConnections(new List<CommanderPathController.CommanderPathNodeWrapper>(), new[] { root });

            Assert.True(root.IsAvailableForPurchase);
            Assert.False(child.IsAvailableForPurchase);

            root.SetPurchasedReward(Reward.DefaultInstance);

            Assert.True(root.IsPurchased);
            Assert.False(root.IsAvailableForPurchase);
            Assert.True(child.IsAvailableForPurchase);
        }

        [Fact]
        public void CollectionIsReadyByItsScarcestCardAndCardsArrivingAfterTheStateAreNew()
        {
            var cardA = new CollectionCard(new CollectionCardSettings(1, "LID.A", "card_a", null));
            var cardB = new CollectionCard(new CollectionCardSettings(2, "LID.B", "card_b", null));
            var settingsCollection = new Settings.Collection(10, 100, "LID.C", new[] { 1, 2 });
            var collection = new CardsCollection(settingsCollection, new[] { cardA, cardB }.ToList().AsReadOnly());
            var group = new Collections.Data.CollectionGroup(new Settings.CollectionGroup(5, "LID.G", null, null, new[] { settingsCollection }),
                new[] { collection }.ToList().AsReadOnly(), CollectorPassSettings.DefaultInstance);
            var set = new Collections.Data.CollectionSet(new Settings.CollectionSet(3, null, null, null, null, null),
                new[] { group }.ToList().AsReadOnly(), CollectorPassSettings.DefaultInstance);
            var cards = new CardsHolder();
            var manager = new CollectionSetManager(set, cards, null);

            // Cards held before the server's state are the player's old cards, not new ones.
            cards.AddCards(new[] { new CollectionCardWithCount(cardA, 1, false) }.ToList().AsReadOnly());
            manager.LoadAfterCardsLoaded(new CollectionsEntry(null, new CollectionsEntry.Types.GlobalReward(false, false), false, null, null));
            Assert.False(manager.GetCounters().IsNewCard(cardA));
            Assert.False(manager.IsCollectionReadyToHarvest(10));

            cards.AddCards(new[] { new CollectionCardWithCount(cardA, 1, true), new CollectionCardWithCount(cardB, 1, true) }.ToList().AsReadOnly());

            Assert.Equal(1, manager.GetCollectionReadyToHarvestCount(10));
            Assert.True(manager.GetCounters().IsNewCard(cardA));
            manager.GetCounters().CollectionCardWatched(cardA);
            Assert.False(manager.GetCounters().IsNewCard(cardA));
            Assert.True(manager.GetCounters().IsNewCard(cardB));
            Assert.Same(group, collection.Group);
        }

        [Fact]
        public void NotificationBecomesNewsOnceAndUnknownTypesWaitForTheirProcessor()
        {
            // News reach the session's notices as they arrive.
            Assert.True(StartGame());
            var news = new CustomNewsAggregator();
            var manager = new NotificationsManager(news);

            manager.Process(new Notification(11, NotificationType.TOP_AWARD, 1000));
            manager.Process(new Notification(11, NotificationType.TOP_AWARD, 1000));

            var message = Assert.IsType<TopAwardsNewsMessage>(news.Messages.Single());
            Assert.Equal(1000, message.ReceptionTime);
            Assert.Empty(message.Rewards);
            Assert.True(message.IsValuable());

            // An unknown type is not marked as handled, so the same id is taken once a processor
            // for it is added; a second processor for a type is refused.
            var unknown = (NotificationType) 99;
            var first = new CountingProcessor();
            var second = new CountingProcessor();
            manager.Process(new Notification(12, unknown, 1000));
            manager.AddProcessor(unknown, first);
            manager.AddProcessor(unknown, second);
            manager.Process(new Notification(12, unknown, 1000));
            Assert.Equal(1, first.Count);
            Assert.Equal(0, second.Count);
        }

        [Fact]
        public void AdminMessageExpiresByItsTimeAndStaysValuableWhileItsRewardIsNotTaken()
        {
            var message = new AdminMessage(4, AdminMessage.Types.Category.NEWS, "Title", "Text", "news_image");

            var expired = new NewsState(new AdminMessagesResponse.Types.AdminMessageEntry(message, false, false, null, 0, 100));
            Assert.True(expired.CanExpireByTime);
            Assert.True(expired.IsExpired());
            Assert.False(expired.IsValuable());

            var withReward = new NewsState(new AdminMessagesResponse.Types.AdminMessageEntry(message, true, false, new[] { Reward.DefaultInstance }, null, 100));
            Assert.False(withReward.IsExpired());
            Assert.True(withReward.IsValuable());
            Assert.Equal(AdminMessage.Types.Category.NEWS, withReward.GetCategory());
            Assert.Equal("Title", withReward.LocalizedHeader);
        }

        [Fact]
        public void ServerMailAndNoticeReachTheNewsDialogAndTheMailRewardIsTaken()
        {
            Assert.True(StartGame());
            var news = Game.Instance.Location.News;
            // The server's welcome mail (unread) and its top award notice, which becomes session news.
            Assert.True(RunUntil(() => news.GetNonReadNewsCount() >= 1
                                       && Main.Instance.Session.NewsAggregator.Messages.OfType<TopAwardsNewsMessage>().Any()));
            // The notice popped up as it arrived (it is marked viewed as its pop-up shows).
            TopAwardsNewsMessage award = Main.Instance.Session.NewsAggregator.Messages.OfType<TopAwardsNewsMessage>().First();
            Assert.True(Sh.UnityUI.NotificationMessageStorage.WasViewed(award.GetNotificationMessageTrigger()));

            news.ShowNews();
            Assert.True(Main.Instance.GuiManager.HasDialog<NewsDialog>());
            NewsDialog dialog = null;
            Main.Instance.GuiManager.TryPerformActionOnActiveDialog<NewsDialog>(d => dialog = d);
            NewsItemView mailRow = dialog.GetComponentsInChildren<NewsItemView>(true).Single(row => row.GetState() is NewsState);
            Assert.Contains(dialog.GetComponentsInChildren<NewsItemView>(true), row => row.GetState() is TopAwardsNewsMessage);

            int diamonds = Game.Instance.Location.OurResources.Current.Opt(ResourceType.DIAMOND, 0);
            mailRow.OnClick();
            // The dialog's own message view (the important tab has another one inside its page).
            dialog.GetComponentsInChildren<global::UnityUI.Dialogs.News.OneNewsDynamicContent>(true)
                .Single(content => content.transform.parent == dialog.transform).OnClaimRewardsClick();

            Assert.True(mailRow.GetState().WasRead);
            Assert.True(mailRow.GetState().RewardWasClaimed);
            Assert.Equal(diamonds + 50, Game.Instance.Location.OurResources.Current.Opt(ResourceType.DIAMOND, 0));
            Main.Instance.GuiManager.CloseActiveDialogs();

            // The server gave them too: they come back with the location.
            bool reloaded = false;
            Main.Instance.SceneController.OnGameInitComplete += () => reloaded = true;
            Main.Instance.SceneController.Reload(ReloadReason.Debug);
            Assert.True(RunUntil(() => reloaded, 30f));
            Assert.Equal(diamonds + 50, Game.Instance.Location.OurResources.Current.Opt(ResourceType.DIAMOND, 0));
        }

        [Fact]
        public void QuestDialogOpensAsTheMainScreenOpensItAndRunsFramesOnTheServersQuestState()
        {
            Assert.True(StartGame());
            Main.Instance.GuiManager.ShowDialog<Sh.UnityUI.QuestDialog>();
            int frames = 0;
            Assert.True(RunUntil(() => ++frames >= 10));

            Sh.UnityUI.QuestDialog dialog = null;
            Main.Instance.GuiManager.TryPerformActionOnActiveDialog<Sh.UnityUI.QuestDialog>(d => dialog = d);
            // One dialog: its page control (the one that made its tabs) found it rather than adding another. It opens on
            // the page with a reward to take: the chapter's first, then the daily quests' (open at the settings' throne
            // grade), else the server's current chapter.
            Assert.Single(dialog.GetComponentsInChildren<Sh.UnityUI.QuestDialog>(true));
            Sh.UnityUI.QuestPageControl pages = dialog.GetComponentsInChildren<Sh.UnityUI.QuestPageControl>()
                .Single(control => control.GetComponentInChildren<Sh.UnityUI.QuestPageControlTab>() != null);
            QuestsManager quests = Game.Instance.Location.Quests;
            bool daily = quests.ChapterQuests.GetCountQuestsWithAvailableReward() == 0 && quests.DailyQuests.GetCountQuestsWithAvailableReward() > 0;
            Assert.Equal(daily ? Sh.UnityUI.QuestPageType.DailyQuestPage : Sh.UnityUI.QuestPageType.ChapterQuestPage, pages.GetCurrentPageType());
            Main.Instance.GuiManager.CloseActiveDialogs();
        }

        [Fact]
        public void CompletedDailyQuestIsClaimedFromTheQuestDialogAndItsPointsFillTheChestClaimedThroughTheServer()
        {
            Assert.True(StartGame());
            DailyQuestManager daily = Game.Instance.Location.Quests.DailyQuests;
            // The server's daily quests: entering (done, 10 diamonds and 10 points) and three battles (0 of 3).
            Assert.True(RunUntil(() => daily.QuestEntryList.Count == 2));
            QuestEntry done = daily.QuestEntryList.Single(entry => entry.Completed);
            QuestEntry battles = daily.QuestEntryList.Single(entry => !entry.Completed);
            Assert.Equal(1, daily.GetCountQuestsWithAvailableReward());

            var dialog = Main.Instance.GuiManager.ShowDialog<Sh.UnityUI.QuestDialog>();
            int frames = 0;
            Assert.True(RunUntil(() => ++frames >= 3));
            dialog.OnSelectDailyQuests();
            Assert.Contains(dialog.GetComponentsInChildren<Sh.UnityUI.QuestTask>(true), task => task.QuestInfo != null && task.QuestInfo.GetQuest().Id == done.Id);
            int diamonds = Game.Instance.Location.OurResources.Current.Opt(ResourceType.DIAMOND, 0);
            dialog.OnClickQuest(DailyQuestInfo.Create(done));
            dialog.OnClickClaimReward();

            // The reward is taken at once; the server's quest state (a new list) no longer has the quest.
            Assert.Equal(diamonds + 10, Game.Instance.Location.OurResources.Current.Opt(ResourceType.DIAMOND, 0));
            Assert.True(RunUntil(() => daily.QuestEntryList.Count == 1 && !ReferenceEquals(daily.QuestEntryList[0], battles)));
            Assert.Equal(battles.Id, daily.QuestEntryList.Single().Id);

            // Its points fill the points chest (a wooden chest), which the dialog's button claims; the server's state empties it
            // and the chest, opened by the server, brings its gold.
            Assert.Equal(daily.GetMaxPoints(), daily.GetCurrentPoints());
            Assert.Equal(global::Server.GameServer.WoodenChestId, daily.GetCurrentChestReward().Id);
            Assert.Equal(1, daily.GetCountQuestsWithAvailableReward());
            int gold = Game.Instance.Location.OurResources.Current.Opt(ResourceType.GOLD, 0);
            dialog.OnClickClaimDailyQuestRewards();
            Assert.True(RunUntil(() => daily.GetCurrentPoints() == 0
                                       && Game.Instance.Location.OurResources.Current.Opt(ResourceType.GOLD, 0) == gold + global::Server.GameServer.WoodenChestRewardGold));
            Assert.Equal(0, daily.GetCountQuestsWithAvailableReward());
            Main.Instance.GuiManager.CloseActiveDialogs();
        }

        [Fact]
        public void CommunityAchievementIsReachedFromItsPanelAndItsCrownAndRewardAreTakenThroughTheServer()
        {
            Assert.True(StartGame());
            AchievementsManager achievements = Main.Instance.Session.Achievements;
            // The server's state lists every achievement of the settings, none reached.
            Assert.True(RunUntil(() => achievements.GetAchievement(1) != null && achievements.GetAchievement(2) != null));
            new Sh.UnityUI.ProfileAchievementsData(null, true).OpenAchievementsDialog();
            int frames = 0;
            Assert.True(RunUntil(() => ++frames >= 3));
            Sh.UnityUI.Dialogs.Achievements.AchievementDialog dialog = null;
            Main.Instance.GuiManager.TryPerformActionOnActiveDialog<Sh.UnityUI.Dialogs.Achievements.AchievementDialog>(d => dialog = d);
            var panel = dialog.GetComponentsInChildren<Sh.UnityUI.Dialogs.Achievements.AchievementPanel>(true).Single(p => p.Data != null && p.Data.Id == 1);
            var crown = panel.GetComponentsInChildren<Sh.UnityUI.Dialogs.Achievements.AchievementCrown>(true).Single();
            Assert.False(crown.IsCompleted());

            // The main screen's popup, behind the dialog: the reached level is announced once the dialogs are gone,
            // even after a later change (a second tap), and a tap on it opens the achievements again.
            SharedData.AccountDependent.Delete("ACHIEVEMENT_1_1_WAS_SHOWN");
            var popup = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load<Sh.UnityUI.Dialogs.Achievements.AchievementCompleteAnimation>("AchievementCompleteAnimation"));
            panel.OnGoToClick();
            Assert.True(RunUntil(() => achievements.GetAchievement(1).CanClaimReward()));
            AchievementEntry reached = achievements.GetAchievement(1).Entry;
            panel.OnGoToClick();
            Assert.True(RunUntil(() => !ReferenceEquals(achievements.GetAchievement(1).Entry, reached)));
            var label = popup.GetComponentsInChildren<UnityEngine.UI.Text>(true).Single(text => text.name == "_achievementDescriptionLabel");
            Assert.True(RunUntil(() =>
            {
                Main.Instance.GuiManager.CloseActiveDialogs();
                return label.text == Localization.Get(achievements.GetAchievement(1).Achievement.ShortDescription);
            }));
            popup.OnClicked();
            UnityEngine.Object.Destroy(popup.gameObject);
            frames = 0;
            Assert.True(RunUntil(() => ++frames >= 3));
            Main.Instance.GuiManager.TryPerformActionOnActiveDialog<Sh.UnityUI.Dialogs.Achievements.AchievementDialog>(d => dialog = d);
            panel = dialog.GetComponentsInChildren<Sh.UnityUI.Dialogs.Achievements.AchievementPanel>(true).Single(p => p.Data != null && p.Data.Id == 1);
            crown = panel.GetComponentsInChildren<Sh.UnityUI.Dialogs.Achievements.AchievementCrown>(true).Single();
            Assert.Same(achievements.GetAchievement(1), panel.Data);
            // Reached but not yet taken: the panel shows its collect button.
            Assert.True(((UnityEngine.UI.Button) typeof(Sh.UnityUI.Dialogs.Achievements.AchievementPanel)
                .GetField("_buttonCollectReward", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .GetValue(panel)).gameObject.activeSelf);

            int diamonds = Game.Instance.Location.OurResources.Current.Opt(ResourceType.DIAMOND, 0);
            panel.OnCollectRewardClick();
            AchievementEntry claimed = achievements.GetAchievement(1).Entry;
            Assert.Equal(diamonds + 20, Game.Instance.Location.OurResources.Current.Opt(ResourceType.DIAMOND, 0));
            Assert.True(crown.IsCompleted());
            // The server's entry comes back with the level's reward taken (in the whole run it has
            // been seen to take over ten seconds).
            Assert.True(RunUntil(() => !ReferenceEquals(achievements.GetAchievement(1).Entry, claimed), 40f));
            Assert.Equal(1, achievements.GetAchievement(1).Entry.RewardedLevel);
            Assert.False(achievements.GetAchievement(1).CanClaimReward());
            Assert.True(achievements.GetAchievement(1).IsAchievementComplete());
            Main.Instance.GuiManager.CloseActiveDialogs();

            // Another player's won-battles achievement at its first level's limit: only that level's crown is shown done.
            new Sh.UnityUI.ProfileAchievementsData(new[] { new AchievementEntry(2, 1, 5, 0) }, false).OpenAchievementsDialog();
            frames = 0;
            Assert.True(RunUntil(() => ++frames >= 3));
            Main.Instance.GuiManager.TryPerformActionOnActiveDialog<Sh.UnityUI.Dialogs.Achievements.AchievementDialog>(d => dialog = d);
            var crowns = dialog.GetComponentsInChildren<Sh.UnityUI.Dialogs.Achievements.AchievementPanel>(true).Single(p => p.Data != null && p.Data.Id == 2)
                .GetComponentsInChildren<Sh.UnityUI.Dialogs.Achievements.AchievementCrown>(true);
            Assert.Equal(new[] { true, false }, crowns.Select(c => c.IsCompleted()));
            Main.Instance.GuiManager.CloseActiveDialogs();
        }

        [Fact]
        public void PushGroupSwitchedOffInTheNotificationSettingsIsSentAndTheServersCopyComesBack()
        {
            Assert.True(StartGame());
            Main.Instance.GuiManager.ShowDialog<Sh.UI.SettingsDialog>().OnNotificationsClick();
            int frames = 0;
            Assert.True(RunUntil(() => ++frames >= 3));
            Sh.UI.NotificationsSettingsDialog dialog = null;
            Main.Instance.GuiManager.TryPerformActionOnActiveDialog<Sh.UI.NotificationsSettingsDialog>(d => dialog = d);
            // One toggle for the attack push and one for the group of the two "come back" pushes.
            var toggles = dialog.GetComponentsInChildren<UnityEngine.UI.Toggle>(true);
            Assert.Equal(2, toggles.Length);
            Assert.All(toggles, toggle => Assert.True(toggle.isOn));

            toggles[1].isOn = false;
            dialog.Hide();
            var sent = PushNotificationsManager.DisabledNotifications;
            Assert.True(RunUntil(() => !ReferenceEquals(PushNotificationsManager.DisabledNotifications, sent)));
            Assert.Equal(new[] { PushNotificationType.PLAYER_BACK_7_14, PushNotificationType.PLAYER_BACK_30 },
                PushNotificationsManager.DisabledNotifications.OrderBy(type => type));
            Main.Instance.GuiManager.CloseActiveDialogs();
        }

        [Fact]
        public void CommanderPathOfTheServersFestivalOpensItsSlotsInTurnAndOnceAllAreBoughtItsShopGoodIsSoldForGold()
        {
            Assert.True(StartGame());
            Assert.True(RunUntil(() => Main.Instance.Session.Festival.HasActiveFestival(global::Server.GameServer.CommanderPathFestivalId)));
            CommanderPathController path = Main.Instance.Session.CommanderPaths.GetCommanderPath(global::Server.GameServer.CommanderPathId);
            CommanderPathController.CommanderPathNodeWrapper first = path.GetNode(1), second = path.GetNode(2);
            Assert.True(first.IsAvailableForPurchase);
            Assert.False(second.IsAvailableForPurchase);
            Assert.False(path.IsShopAvailable());

            // The slot's gold is taken at once (its purchase content's button); the server's answer buys the slot and
            // brings its diamonds.
            int gold = Game.Instance.Location.OurResources.Current.Opt(ResourceType.GOLD, 0);
            int diamonds = Game.Instance.Location.OurResources.Current.Opt(ResourceType.DIAMOND, 0);
            bool unlocked = false;
            Assert.True(path.UnlockPrize(1, () => unlocked = true));
            Assert.Equal(gold - 100, Game.Instance.Location.OurResources.Current.Opt(ResourceType.GOLD, 0));
            Assert.True(first.IsPurchasing);
            Assert.True(RunUntil(() => unlocked));

            Assert.True(first.IsPurchased);
            Assert.Equal(5, first.GetReward().GetExtension(ResourcesReward.Ext).Resources.ValuesList.Single().Value);
            Assert.Equal(diamonds + 5, Game.Instance.Location.OurResources.Current.Opt(ResourceType.DIAMOND, 0));
            Assert.True(second.IsAvailableForPurchase);

            // The path's shop (from the festival's state) shows its good, not yet for sale. With the last slot
            // bought the client asks the server for the shop's state, which opens the sale.
            IFestivalShop shop = Main.Instance.Session.ShopManager.GetOrCreateFestivalShop(global::Server.GameServer.CommanderPathShopId);
            IShopGoodEntity good = shop.GetShopGoods().Single();
            Assert.True(shop.LockedForSale());
            unlocked = false;
            Assert.True(path.UnlockPrize(2, () => unlocked = true));
            Assert.True(RunUntil(() => unlocked && !shop.LockedForSale()));
            Assert.True(path.IsShopAvailable());

            // Bought as its shop button does: its gold is taken at once, as the server takes it, and the server's reward
            // list brings the diamonds.
            diamonds = Game.Instance.Location.OurResources.Current.Opt(ResourceType.DIAMOND, 0);
            gold = Game.Instance.Location.OurResources.Current.Opt(ResourceType.GOLD, 0);
            Assert.Equal(global::Server.GameServer.CommanderPathShopGoodId, good.GetId().AsInt());
            good.TryPurchase();
            Assert.Equal(gold - global::Server.GameServer.CommanderPathShopGoodGold, Game.Instance.Location.OurResources.Current.Opt(ResourceType.GOLD, 0));
            Assert.True(RunUntil(() => Game.Instance.Location.OurResources.Current.Opt(ResourceType.DIAMOND, 0)
                                       == diamonds + global::Server.GameServer.CommanderPathShopGoodDiamonds));
        }

        [Fact]
        public void CollectorsPassOfTheServersFestivalIsOfferedInItsDialogAndTheStoreAnswersItUnpaid()
        {
            Assert.True(StartGame());
            ICollectionSetManager set = null;
            IFestivalShop shop = null;
            // The festival's collection shop holds the pass, sold for real money.
            Assert.True(RunUntil(() => (set = Main.Instance.Session.Collections.GetCollectionSet(global::Server.GameServer.CollectionSetId)) != null
                                       && (shop = Main.Instance.Session.ShopManager.GetExistingFestivalShop(global::Server.GameServer.CollectorsPassShopId)) != null
                                       && shop.GetShopGoods().Count == 1));
            Assert.False(set.GetCollectorsPass().IsCollectorsPassEnabled());
            // The store's product list, as the native store hands it to the game (the store stand-in loads none).
            new GameObject("Store").AddComponent<BillingDelegate>()
                .LoadProductsDidFinished("{\"products\":[{\"sku\":\"" + global::Server.GameServer.CollectorsPassSku + "\",\"price\":\"$2.99\"}]}");
            MRGSWrapper.PurchasesPaid = false;
            int storeCalls = 0;
            Action storeCalled = () => storeCalls++;
            ShopManager.RefreshDiamonds += storeCalled;
            try
            {
                set.GetCollectorsPass().OpenCollectorPassDialog();
                Sh.UnityUI.Dialogs.Collections.CollectorPassDialog dialog = null;
                Assert.True(Main.Instance.GuiManager.TryPerformActionOnActiveDialog<Sh.UnityUI.Dialogs.Collections.CollectorPassDialog>(d => dialog = d));
                dialog.GetPurchaseButton().onClick.Invoke();

                // The server reserves the good; the store is asked (the purchase starts) and answers unpaid (it ends).
                Assert.True(RunUntil(() => storeCalls == 2));
                Assert.False(ShopManager.DiamondPurchaseInProgress);
                Assert.False(set.GetCollectorsPass().IsCollectorsPassEnabled());
            }
            finally
            {
                ShopManager.RefreshDiamonds -= storeCalled;
                ShopManager.SetDiamondPrices(new List<ProductsDidFinishedInfo>());
                Main.Instance.GuiManager.CloseActiveDialogs();
            }
        }

        [Fact]
        public void CollectionOfTheServersFestivalIsHarvestedWithItsCardsAndItsChestOpensThroughTheServer()
        {
            Assert.True(StartGame());
            ICollectionSetManager set = null;
            // The festival's collection set and the server's state: one of each of its two cards.
            Assert.True(RunUntil(() => Main.Instance.Session.Festival.HasActiveFestival(global::Server.GameServer.CommanderPathFestivalId)
                                       && (set = Main.Instance.Session.Collections.GetCollectionSet(global::Server.GameServer.CollectionSetId)) != null
                                       && set.GetProgress().IsCollectionReadyToHarvest(global::Server.GameServer.CollectionId)));
            Assert.False(set.GetProgress().IsCollectionHarvestedAtLeastOnce(global::Server.GameServer.CollectionId));

            int gold = Game.Instance.Location.OurResources.Current.Opt(ResourceType.GOLD, 0);
            set.GetProgress().CollectRewardsForCollection(global::Server.GameServer.CollectionId);

            // The cards are taken at once; the collection's wooden chest is opened by the server, which brings its gold.
            Assert.False(set.GetProgress().IsCollectionReadyToHarvest(global::Server.GameServer.CollectionId));
            Assert.True(set.GetProgress().IsCollectionHarvestedAtLeastOnce(global::Server.GameServer.CollectionId));
            Assert.True(RunUntil(() => Game.Instance.Location.OurResources.Current.Opt(ResourceType.GOLD, 0) > gold));
            Main.Instance.GuiManager.CloseActiveDialogs();
        }

        [Fact]
        public void ChapterQuestsClaimedInTurnThroughTheServerLeaveTheChaptersRewardToClaim()
        {
            Assert.True(StartGame());
            ChapterQuestManager chapter = Game.Instance.Location.Quests.ChapterQuests;
            // The server's chapter: a line of two quests, the first (building) done.
            Assert.True(RunUntil(() => chapter.CurrentChapter != null && chapter.QuestEntryList.Count == 1));
            QuestEntry built = chapter.QuestEntryList.Single();
            Assert.True(built.Completed);
            Assert.Equal(1, chapter.GetCountQuestsWithAvailableReward());

            var dialog = Main.Instance.GuiManager.ShowDialog<Sh.UnityUI.QuestDialog>();
            int frames = 0;
            Assert.True(RunUntil(() => ++frames >= 3));
            int diamonds = Game.Instance.Location.OurResources.Current.Opt(ResourceType.DIAMOND, 0);
            dialog.OnClickQuest(ChapterQuestInfo.CreateWithQuestEntry(built));
            dialog.OnClickClaimReward();

            // The reward is taken and the line's next quest follows at once; the server's state says the same.
            Assert.Equal(diamonds + 10, Game.Instance.Location.OurResources.Current.Opt(ResourceType.DIAMOND, 0));
            QuestEntry next = chapter.QuestEntryList.Single();
            Assert.NotEqual(built.Id, next.Id);
            Assert.True(RunUntil(() => !ReferenceEquals(chapter.QuestEntryList.Single(), next)));
            Assert.Equal(next.Id, chapter.QuestEntryList.Single().Id);
            Assert.Equal(1, chapter.GetCompletedQuestCount(chapter.CurrentChapter));

            // The server has the line's last quest done too: once it is claimed, the chapter's reward is taken
            // from the dialog (its button answers when the quest's reward animation is over); it was the last chapter.
            QuestEntry last = chapter.QuestEntryList.Single();
            Assert.True(last.Completed);
            List<QuestEntry> daily = Game.Instance.Location.Quests.DailyQuests.QuestEntryList;
            QuestEntry stateEntry = daily.Last();
            dialog.OnClickQuest(ChapterQuestInfo.CreateWithQuestEntry(last));
            dialog.OnClickClaimReward();
            Assert.Empty(chapter.QuestEntryList);
            // Its chest flies onto the chapter-complete page, hidden there meanwhile: a tab switch in flight leaves it shown.
            var chest = ((Sh.UnityUI.QuestDialog.ChapterCompletePage) typeof(Sh.UnityUI.QuestDialog).GetField("_chapterCompletePage", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(dialog)).ChestImage;
            Assert.True(RunUntil(() => !chest.enabled));
            dialog.OnSelectDailyQuests();
            dialog.OnSelectChapterQuests();
            Assert.True(chest.enabled);
            // Each server's quest state brings new entries for the daily quests.
            Assert.True(RunUntil(() => !ReferenceEquals(daily.Last(), stateEntry)));
            // The server's state: the chapter, with its reward and no quest left.
            Assert.NotNull(chapter.CurrentChapter);
            Assert.Empty(chapter.QuestEntryList);
            stateEntry = daily.Last();
            Assert.True(RunUntil(() =>
            {
                dialog.OnClickClaimChapterReward();
                return chapter.CurrentChapter == null;
            }));
            Assert.Equal(diamonds + 10 + 10 + 30, Game.Instance.Location.OurResources.Current.Opt(ResourceType.DIAMOND, 0));
            // The server's state says the same: no chapter.
            Assert.True(RunUntil(() => !ReferenceEquals(daily.Last(), stateEntry)));
            Assert.Null(chapter.CurrentChapter);
            Main.Instance.GuiManager.CloseActiveDialogs();
        }

        // ---- helpers ----

        private static bool RunUntil(Func<bool> done, float seconds = 30f)
        {
            float deadline = Time.realtimeSinceStartup + seconds;
            PlayerLoop.Run(() => done() || Time.realtimeSinceStartup > deadline);
            return done();
        }

        private static bool StartGame()
        {
            // On this class's own server: a server of another class holds another player's state.
            if (Main.Instance != null && Game.Instance != null && Game.Instance.IsAliveWithLocation()
                && GameSettings.GameUrls.ServerUrl == StartServer())
                return true;

            bool initComplete = false;
            string url = StartServer();
            if (Main.Instance == null)
            {
                SharedData.Common.SaveString(GameUrls.LastServerUrlKey, url);
                UnityEngine.Resources.root = Path.Combine(RepositoryDirectory(), "data", "Resources");
                global::Start.Program.CreateMainScene();
            }
            else
            {
                GameSettings.GameUrls.ChangeNode(new List<string> { url });
                Main.Instance.SceneController.Reload(ReloadReason.Debug);
            }
            Main.Instance.SceneController.OnGameInitComplete += () => initComplete = true;

            float deadline = Time.realtimeSinceStartup + 30f;
            PlayerLoop.Run(() => initComplete || Time.realtimeSinceStartup > deadline);
            return initComplete;
        }

        private static string StartServer()
        {
            if (_server == null)
            {
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                int port = ((IPEndPoint) listener.LocalEndpoint).Port;
                listener.Stop();

                _server = new global::Server.GameServer(port, File.ReadAllBytes(Path.Combine(RepositoryDirectory(), "data", "settings.bin")));
                _server.Start();
            }
            return _server.Url;
        }

        private static string RepositoryDirectory()
        {
            DirectoryInfo directory = new DirectoryInfo(AppContext.BaseDirectory);
            while (directory != null && !File.Exists(Path.Combine(directory.FullName, "Sh.csproj")))
                directory = directory.Parent;
            return directory.FullName;
        }
    }
}
