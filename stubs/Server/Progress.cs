// Stand-in for the game's server (not the real product): the quest, achievement, admin message,
// notification, push notification settings and collection requests, answered from a small state
// kept per player.
using System.Collections.Generic;

namespace Server
{
    public partial class GameServer
    {
        // BaseRequest.Types.Type
        private const int RequestGetQuestState = 38;
        private const int RequestClaimQuestReward = 39;
        private const int RequestClaimChapterReward = 40;
        private const int RequestGetAchievementState = 54;
        private const int RequestClaimAchievementReward = 55;
        private const int RequestApplyNotification = 65;
        private const int RequestGetAdminMessages = 132;
        private const int RequestGetAdminMessageReward = 133;
        private const int RequestSetAdminMessageRead = 134;
        private const int RequestFireAchievementEvent = 150;
        private const int RequestUpdatePushNotificationSettings = 227;
        private const int RequestClaimQuestPointsReward = 329;
        private const int RequestHarvestCollectionReward = 344;
        private const int RequestHarvestCollectionGroupReward = 345;
        private const int RequestHarvestCollectionMainReward = 346;
        // BaseResponse.Types.Type
        private const int ResponseAchievementChanges = 45;
        private const int ResponseAchievementState = 46;
        private const int ResponseNews = 222;
        private const int ResponseNotification = 226;
        private const int ResponseQuestsState = 237;
        private const int ResponsePushNotificationsSettings = 236;
        // Extension fields
        private const int QuestStateResponseField = 212;
        private const int AchievementStateResponseField = 218;
        private const int AdminMessagesResponseField = 114;
        private const int NotificationResponseField = 700;
        private const int FireAchievementEventRequestField = 960;
        private const int ClaimAchievementRewardRequestField = 961;
        private const int ApplyNotificationRequestField = 963;
        private const int AdminMessageIdRequestField = 991;
        private const int UpdatePushNotificationSettingsRequestField = 117;
        private const int PushNotificationSettingsResponseField = 121;
        private const int ResourcesRewardField = 100;
        private const int ClaimQuestRewardRequestField = 229;
        // Settings sections (field numbers of the package): DataHelperQuests reads tags 234, 242 and 250
        private const int QuestsSection = 29;
        private const int DailyQuestsSection = 31;
        private const int ChaptersSection = 30;
        private const int AchievementsSection = 130;
        private const int PushNotificationsSection = 74;
        // AdminMessage.Types.Category, Reward.Types.Type, ResourceType, Notification.Types.NotificationType
        private const int AdminMessageCategoryMessage = 1;
        private const int RewardTypeResources = 1;
        private const int RewardTypeDailyQuestPoints = 17;
        private const int DailyQuestPointsRewardField = 116;
        private const int ResourceDiamond = 4;
        private const int NotificationTopAward = 35;
        // The stand-in's rules: a new player finds a welcome mail with diamonds and a top award
        // notice; the daily quests are renewed at midnight UTC.
        private const int WelcomeDiamonds = 50;
        // The daily quests: entering the castle (done on the day's first location; it also gives
        // quest points) and three won battles; each gives diamonds. The points chest (a wooden
        // chest) asks for the points of one entering.
        private const int EnterQuestId = 1;
        private const int BattlesQuestId = 2;
        private const int QuestDiamonds = 10;
        private const int EnterQuestPoints = 10;
        private const int PointsChestId = 1;
        // The first chapter: one line of two quests, both done (building, and the throne at grade
        // 1, which a new player's throne has); the chapter's reward is diamonds. It is the last chapter.
        private const int ChapterId = 1;
        private const int BuildQuestId = 3;
        private const int ThroneQuestId = 4;
        private static readonly int[] ChapterQuests = { BuildQuestId, ThroneQuestId };
        private const int ChapterDiamonds = 30;
        // The achievements: joining the community (one level), and won battles (two levels); each
        // level's limit and its diamonds.
        private static readonly Dictionary<int, int[][]> AchievementLevels = new Dictionary<int, int[][]>
        {
            { 1, new[] { new[] { 1, 20 } } },
            { 2, new[] { new[] { 5, 10 }, new[] { 20, 30 } } },
        };
        private const int DaySeconds = 24 * 3600;

        private readonly Dictionary<int, ProgressState> _progress = new Dictionary<int, ProgressState>();
        private int _lastNotificationId;

        /// <summary>
        /// The answers to a quest, achievement, news, notification or collection request, or null
        /// when the request is none of them.
        /// </summary>
        private List<WireWriter> AnswerProgress(Player player, int type, int number, WireMessage request)
        {
            ProgressState state = GetProgress(player);
            switch (type)
            {
                case RequestGetQuestState:
                    return new List<WireWriter> { QuestState(state, number) };
                case RequestClaimQuestReward:
                    // Only a completed quest gives its diamonds: the daily one once a day (with its
                    // points), the chapter's current one once (its line moves on to the next quest).
                    WireMessage claim = request.GetMessage(ClaimQuestRewardRequestField);
                    int questId = claim != null ? (int) claim.GetInt(1) : 0;
                    if (questId == EnterQuestId && ClaimedQuestsToday(state).Add(EnterQuestId))
                    {
                        state.QuestPoints += EnterQuestPoints;
                        GetLocation(player).Add(ResourceDiamond, QuestDiamonds);
                    }
                    else if (state.ChapterQuestsClaimed < ChapterQuests.Length && questId == ChapterQuests[state.ChapterQuestsClaimed])
                    {
                        state.ChapterQuestsClaimed++;
                        GetLocation(player).Add(ResourceDiamond, QuestDiamonds);
                    }
                    return new List<WireWriter> { QuestState(state, number) };
                case RequestClaimChapterReward:
                    // The chapter's diamonds, once its every quest is claimed; there is no next chapter.
                    if (state.ChapterQuestsClaimed == ChapterQuests.Length && !state.ChapterRewardClaimed)
                    {
                        state.ChapterRewardClaimed = true;
                        GetLocation(player).Add(ResourceDiamond, ChapterDiamonds);
                    }
                    return new List<WireWriter> { QuestState(state, number) };
                case RequestClaimQuestPointsReward:
                    // The points chest's points are taken and its chest (the wooden chest) is opened at
                    // once, giving its gold; the next chest asks for as many points again.
                    if (state.QuestPoints >= EnterQuestPoints)
                    {
                        state.QuestPoints -= EnterQuestPoints;
                        GetLocation(player).Add(LocationGold, WoodenChestRewardGold);
                        return new List<WireWriter> { QuestState(state, number), Header(ResponseOpenChest, number).Message(OpenChestResponseField,
                                new WireWriter().Message(1, GoldReward(WoodenChestRewardGold)).Int(2, WoodenChestId)) };
                    }
                    return new List<WireWriter> { QuestState(state, number) };
                case RequestGetAchievementState:
                    return new List<WireWriter> { AchievementState(state, number) };
                case RequestFireAchievementEvent:
                    return new List<WireWriter> { FireAchievementEvent(state, number, request.GetMessage(FireAchievementEventRequestField)) };
                case RequestClaimAchievementReward:
                    return new List<WireWriter> { ClaimAchievementReward(player, state, number, request.GetMessage(ClaimAchievementRewardRequestField)) };
                case RequestGetAdminMessages:
                    return new List<WireWriter> { AdminMessages(state, number) };
                case RequestSetAdminMessageRead:
                case RequestGetAdminMessageReward:
                    MarkAdminMessage(player, state, type, request.GetMessage(AdminMessageIdRequestField));
                    return new List<WireWriter> { Header(ResponseStatus, number) };
                case RequestApplyNotification:
                    WireMessage apply = request.GetMessage(ApplyNotificationRequestField);
                    state.Notifications.RemoveAll(n => apply != null && n.Id == apply.GetInt(1));
                    return new List<WireWriter> { Header(ResponseStatus, number) };
                case RequestUpdatePushNotificationSettings:
                    WireMessage settings = request.GetMessage(UpdatePushNotificationSettingsRequestField);
                    state.DisabledPushTypes = settings != null ? settings.GetInts(1) : new List<long>();
                    state.IosPushPermissionGranted = settings != null && settings.GetInt(2) != 0;
                    return new List<WireWriter> { PushNotificationSettings(state, number) };
                case RequestUnlockCommanderPathSlot:
                    return new List<WireWriter> { UnlockCommanderPathSlot(player, number, request.GetMessage(UnlockCommanderPathSlotRequestField)) };
                case RequestHarvestCollectionReward:
                    return new List<WireWriter> { HarvestCollection(player, number, request.GetMessage(HarvestCollectionRequestField)) };
                case RequestFestivalContentState:
                    return new List<WireWriter> { CommanderPathFestivalContentState(player, number, request.GetMessage(FestivalContentStateRequestField)) };
                case RequestReserveRealPurchaseGood:
                    WireWriter reserved = ReserveCollectorsPass(number, request.GetMessage(ReserveRealPurchaseGoodRequestField));
                    return reserved != null ? new List<WireWriter> { reserved } : null;
                case RequestHarvestCollectionGroupReward:
                case RequestHarvestCollectionMainReward:
                    return new List<WireWriter> { Header(ResponseStatus, number) };
                default:
                    return null;
            }
        }

        /// <summary>
        /// What follows the location for the player: quest state, achievements, admin messages, push
        /// notification settings and the notifications not yet applied.
        /// </summary>
        private List<WireWriter> ProgressAfterLocation(Player player, int number)
        {
            ProgressState state = GetProgress(player);
            var answers = new List<WireWriter> { QuestState(state, number), AchievementState(state, number), AdminMessages(state, number),
                PushNotificationSettings(state, number) };
            foreach (PendingNotification notification in state.Notifications)
            {
                answers.Add(Header(ResponseNotification, number).Message(NotificationResponseField, new WireWriter()
                        .Int(1, notification.Id)
                        .Int(2, notification.Type)
                        .Int(3, notification.Time)));
            }

            return answers;
        }

        private ProgressState GetProgress(Player player)
        {
            ProgressState state;
            if (!_progress.TryGetValue(player.GameId, out state))
            {
                state = new ProgressState();
                state.AdminMessages.Add(new AdminMessageState { Id = 1, Time = player.RegistrationTime });
                state.Notifications.Add(new PendingNotification { Id = ++_lastNotificationId, Type = NotificationTopAward, Time = player.RegistrationTime });
                _progress[player.GameId] = state;
            }

            return state;
        }

        /// <summary>
        /// The chapter (1) with its reward (2) until that is claimed, the quest (3) of its line not yet
        /// claimed and the daily quests not yet claimed today (QuestEntry: id 1, progress 2, limit 3,
        /// completed 4, rewards 5), the points chest's progress (4: chest 1, points 2); the daily
        /// quests are renewed at the next midnight (5).
        /// </summary>
        private static WireWriter QuestState(ProgressState state, int number)
        {
            WireWriter response = new WireWriter();
            if (!state.ChapterRewardClaimed)
            {
                response.Int(1, ChapterId).Message(2, DiamondsReward(ChapterDiamonds));
            }
            var quests = new List<int[]> { new[] { EnterQuestId, 1, 1 }, new[] { BattlesQuestId, 0, 3 } };
            quests.RemoveAll(quest => ClaimedQuestsToday(state).Contains(quest[0]));
            if (state.ChapterQuestsClaimed < ChapterQuests.Length)
            {
                quests.Insert(0, new[] { ChapterQuests[state.ChapterQuestsClaimed], 1, 1 });
            }
            foreach (int[] quest in quests)
            {
                WireWriter entry = new WireWriter()
                        .Int(1, quest[0])
                        .Int(2, quest[1])
                        .Int(3, quest[2])
                        .Bool(4, quest[1] >= quest[2])
                        .Message(5, DiamondsReward(QuestDiamonds));
                response.Message(3, quest[0] == EnterQuestId ? entry.Message(5, QuestPointsReward(EnterQuestPoints)) : entry);
            }

            return Header(ResponseQuestsState, number).Message(QuestStateResponseField, response
                    .Message(4, new WireWriter().Int(1, PointsChestId).Int(2, state.QuestPoints))
                    .Int(5, Now() - Now() % DaySeconds + DaySeconds));
        }

        /// <summary>
        /// Sh.Settings.Reward of daily quest points (type 17; DailyQuestPointsReward 116: points 1).
        /// </summary>
        private static WireWriter QuestPointsReward(int points)
        {
            return new WireWriter().Int(1, RewardTypeDailyQuestPoints).Message(DailyQuestPointsRewardField, new WireWriter().Int(1, points));
        }

        private static HashSet<int> ClaimedQuestsToday(ProgressState state)
        {
            if (state.QuestDay != Now() / DaySeconds)
            {
                state.QuestDay = Now() / DaySeconds;
                state.ClaimedQuests.Clear();
            }

            return state.ClaimedQuests;
        }

        /// <summary>
        /// Sh.Settings.Quest: id 1, task 2 (tags 2, limit 3, description 4), rewards 3; the chapter;
        /// the daily quests open at throne grade 1 (DailyQuests 3); the achievements, push
        /// notifications, the commander path and its collection.
        /// </summary>
        public static void WriteProgressSettings(WireWriter package)
        {
            package.Message(QuestsSection, new WireWriter()
                    .Int(1, EnterQuestId)
                    .Message(2, new WireWriter().String(2, "enter").Int(3, 1).String(4, "LID.Quest.Enter"))
                    .Message(3, DiamondsReward(QuestDiamonds))
                    .Message(3, QuestPointsReward(EnterQuestPoints)));
            package.Message(QuestsSection, new WireWriter()
                    .Int(1, BattlesQuestId)
                    .Message(2, new WireWriter().String(2, "win_battle").Int(3, 3).String(4, "LID.Quest.WinBattles"))
                    .Message(3, DiamondsReward(QuestDiamonds)));
            foreach (int[] quest in new[] { new[] { BuildQuestId, 1 }, new[] { ThroneQuestId, 1 } })
            {
                package.Message(QuestsSection, new WireWriter()
                        .Int(1, quest[0])
                        .Message(2, new WireWriter().String(2, "chapter").Int(3, quest[1]).String(4, "LID.Quest." + quest[0]))
                        .Message(3, DiamondsReward(QuestDiamonds)));
            }
            // Sh.Settings.Chapter: id 1, quest lines 2 (quests 1).
            package.Message(ChaptersSection, new WireWriter().Int(1, ChapterId).Message(2, new WireWriter().Int(1, BuildQuestId).Int(1, ThroneQuestId)));
            // Sh.Settings.DailyQuests: points chests 2 (id 1, chest 2, points 3), throne grade 3.
            package.Message(DailyQuestsSection, new WireWriter()
                    .Message(2, new WireWriter().Int(1, PointsChestId).Int(2, WoodenChestId).Int(3, EnterQuestPoints))
                    .Int(3, 1));
            // Sh.Settings.Achievement: id 1, place 2, short description 3, tags 4, boolean progress 5,
            // levels 6 (limit 1, description 3, rewards 4, level 5).
            foreach (KeyValuePair<int, int[][]> achievement in AchievementLevels)
            {
                WireWriter settings = new WireWriter()
                        .Int(1, achievement.Key)
                        .Int(2, achievement.Key)
                        .String(3, "LID.Achievement." + achievement.Key)
                        .String(4, achievement.Key == 1 ? "joinCommunity" : "winBattles")
                        .Bool(5, achievement.Value.Length == 1 && achievement.Value[0][0] == 1);
                for (int level = 1; level <= achievement.Value.Length; level++)
                {
                    settings.Message(6, new WireWriter()
                            .Int(1, achievement.Value[level - 1][0])
                            .String(3, "LID.Achievement." + achievement.Key + "." + level)
                            .Message(4, DiamondsReward(achievement.Value[level - 1][1]))
                            .Int(5, level));
                }
                package.Message(AchievementsSection, settings);
            }
            // Sh.Settings.PushNotification: type 1, group 2, title 4; the two "come back" pushes
            // (PLAYER_BACK_7_14 and PLAYER_BACK_30) are one group.
            package.Message(PushNotificationsSection, new WireWriter().Int(1, 1).String(4, "LID.Push.Attacked"));
            package.Message(PushNotificationsSection, new WireWriter().Int(1, 8).Int(2, 1).String(4, "LID.Push.PlayerBack"));
            package.Message(PushNotificationsSection, new WireWriter().Int(1, 9).Int(2, 1).String(4, "LID.Push.PlayerBack"));
            WriteCommanderPathSettings(package);
            WriteCollectionSettings(package);
        }

        /// <summary>
        /// Sh.Settings.Reward of resources (type 1; resources 100: values 1 of type 1 and value 2).
        /// </summary>
        private static WireWriter DiamondsReward(int diamonds)
        {
            return new WireWriter().Int(1, RewardTypeResources).Message(ResourcesRewardField, new WireWriter()
                    .Message(1, new WireWriter().Message(1, new WireWriter().Int(1, ResourceDiamond).Int(2, diamonds))));
        }

        private static WireWriter AchievementState(ProgressState state, int number)
        {
            WireWriter response = new WireWriter();
            foreach (int id in AchievementLevels.Keys)
            {
                response.Message(1, AchievementEntry(GetAchievement(state, id)));
            }

            return Header(ResponseAchievementState, number).Message(AchievementStateResponseField, response);
        }

        /// <summary>
        /// An achievement event raises its progress to the reported value (never lowers it); a
        /// reached level moves it on to the next one, if any.
        /// </summary>
        private static WireWriter FireAchievementEvent(ProgressState state, int number, WireMessage request)
        {
            int id = request != null ? (int) request.GetInt(1) : 0;
            PlayerAchievement achievement = GetAchievement(state, id);
            achievement.Progress = System.Math.Max(achievement.Progress, request != null ? (int) request.GetInt(2) : 0);
            int[][] levels;
            while (AchievementLevels.TryGetValue(id, out levels) && achievement.Level < levels.Length && achievement.Progress >= levels[achievement.Level - 1][0])
            {
                achievement.Level++;
            }
            return Header(ResponseAchievementChanges, number).Message(AchievementStateResponseField, new WireWriter()
                    .Message(1, AchievementEntry(achievement)));
        }

        /// <summary>
        /// The next reached level's reward: its diamonds go to the location; the entry is sent back.
        /// </summary>
        private WireWriter ClaimAchievementReward(Player player, ProgressState state, int number, WireMessage request)
        {
            int id = request != null ? (int) request.GetInt(1) : 0;
            PlayerAchievement achievement = GetAchievement(state, id);
            int[][] levels;
            if (AchievementLevels.TryGetValue(id, out levels))
            {
                int completed = achievement.Level - 1 + (achievement.Progress >= levels[achievement.Level - 1][0] ? 1 : 0);
                if (achievement.RewardedLevel < completed)
                {
                    GetLocation(player).Add(ResourceDiamond, levels[achievement.RewardedLevel][1]);
                    achievement.RewardedLevel++;
                }
            }

            return Header(ResponseAchievementChanges, number).Message(AchievementStateResponseField, new WireWriter()
                    .Message(1, AchievementEntry(achievement)));
        }

        private static PlayerAchievement GetAchievement(ProgressState state, int id)
        {
            PlayerAchievement achievement;
            if (!state.Achievements.TryGetValue(id, out achievement))
            {
                achievement = new PlayerAchievement { Id = id, Level = 1 };
                state.Achievements[id] = achievement;
            }

            return achievement;
        }

        private static WireWriter AchievementEntry(PlayerAchievement achievement)
        {
            return new WireWriter()
                    .Int(1, achievement.Id)
                    .Int(2, achievement.Level)
                    .Int(3, achievement.Progress)
                    .Int(4, achievement.RewardedLevel);
        }

        /// <summary>
        /// The player's mail: each message with its read and claim state and its diamonds reward.
        /// </summary>
        private static WireWriter AdminMessages(ProgressState state, int number)
        {
            WireWriter response = new WireWriter();
            foreach (AdminMessageState message in state.AdminMessages)
            {
                WireWriter diamonds = new WireWriter().Message(1, new WireWriter()
                        .Message(1, new WireWriter().Int(1, ResourceDiamond).Int(2, WelcomeDiamonds)));
                response.Message(1, new WireWriter()
                        .Message(1, new WireWriter()
                                .Int(1, message.Id)
                                .Int(2, AdminMessageCategoryMessage)
                                .String(3, "LID.News.Welcome.Title")
                                .String(4, "LID.News.Welcome.Text")
                                .String(5, "newsMailWelcome"))
                        .Bool(2, message.Read)
                        .Bool(3, message.Claimed)
                        .Message(4, new WireWriter().Int(1, RewardTypeResources).Message(ResourcesRewardField, diamonds))
                        .Int(6, message.Time));
            }

            return Header(ResponseNews, number).Message(AdminMessagesResponseField, response);
        }

        /// <summary>
        /// The push notification types the player switched off, as last sent.
        /// </summary>
        private static WireWriter PushNotificationSettings(ProgressState state, int number)
        {
            WireWriter settings = new WireWriter();
            foreach (long type in state.DisabledPushTypes)
            {
                settings.Int(1, type);
            }

            return Header(ResponsePushNotificationsSettings, number).Message(PushNotificationSettingsResponseField,
                    settings.Bool(2, state.IosPushPermissionGranted));
        }

        /// <summary>
        /// A message is marked read, or its reward claimed: its diamonds are given once.
        /// </summary>
        private void MarkAdminMessage(Player player, ProgressState state, int type, WireMessage request)
        {
            int id = request != null ? (int) request.GetInt(1) : 0;
            AdminMessageState message = state.AdminMessages.Find(m => m.Id == id);
            if (message == null)
            {
                return;
            }

            if (type == RequestSetAdminMessageRead)
            {
                message.Read = true;
            }
            else if (!message.Claimed)
            {
                message.Claimed = true;
                GetLocation(player).Add(ResourceDiamond, WelcomeDiamonds);
            }
        }

        private class ProgressState
        {
            public readonly Dictionary<int, PlayerAchievement> Achievements = new Dictionary<int, PlayerAchievement>();
            public readonly List<AdminMessageState> AdminMessages = new List<AdminMessageState>();
            public readonly List<PendingNotification> Notifications = new List<PendingNotification>();
            public readonly HashSet<int> ClaimedQuests = new HashSet<int>();
            public int QuestDay;
            public int ChapterQuestsClaimed;
            public bool ChapterRewardClaimed;
            public int QuestPoints;
            public List<long> DisabledPushTypes = new List<long>();
            public bool IosPushPermissionGranted;
        }

        private class PlayerAchievement
        {
            public int Id;
            public int Level;
            public int Progress;
            public int RewardedLevel;
        }

        private class AdminMessageState
        {
            public int Id;
            public int Time;
            public bool Read;
            public bool Claimed;
        }

        private class PendingNotification
        {
            public int Id;
            public int Type;
            public int Time;
        }
    }
}
