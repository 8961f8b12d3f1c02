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
        // AdminMessage.Types.Category, Reward.Types.Type, ResourceType, Notification.Types.NotificationType
        private const int AdminMessageCategoryMessage = 1;
        private const int RewardTypeResources = 1;
        private const int ResourceDiamond = 4;
        private const int NotificationTopAward = 35;
        // The stand-in's rules: a new player finds a welcome mail with diamonds and a top award
        // notice; the daily quests are renewed at midnight UTC.
        private const int WelcomeDiamonds = 50;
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
                    return new List<WireWriter> { QuestState(number) };
                case RequestGetAchievementState:
                    return new List<WireWriter> { AchievementState(state, number) };
                case RequestFireAchievementEvent:
                    return new List<WireWriter> { FireAchievementEvent(state, number, request.GetMessage(FireAchievementEventRequestField)) };
                case RequestClaimAchievementReward:
                    ClaimAchievementReward(state, request.GetMessage(ClaimAchievementRewardRequestField));
                    return new List<WireWriter> { Header(ResponseStatus, number) };
                case RequestGetAdminMessages:
                    return new List<WireWriter> { AdminMessages(state, number) };
                case RequestSetAdminMessageRead:
                case RequestGetAdminMessageReward:
                    MarkAdminMessage(state, type, request.GetMessage(AdminMessageIdRequestField));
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
                case RequestClaimQuestReward:
                case RequestClaimQuestPointsReward:
                case RequestHarvestCollectionReward:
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
            var answers = new List<WireWriter> { QuestState(number), AchievementState(state, number), AdminMessages(state, number),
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
        /// No quests of the settings are given out here: the state has none, and the daily quests
        /// are renewed at the next midnight.
        /// </summary>
        private static WireWriter QuestState(int number)
        {
            return Header(ResponseQuestsState, number).Message(QuestStateResponseField, new WireWriter()
                    .Int(5, Now() - Now() % DaySeconds + DaySeconds));
        }

        private static WireWriter AchievementState(ProgressState state, int number)
        {
            WireWriter response = new WireWriter();
            foreach (PlayerAchievement achievement in state.Achievements.Values)
            {
                response.Message(1, AchievementEntry(achievement));
            }

            return Header(ResponseAchievementState, number).Message(AchievementStateResponseField, response);
        }

        /// <summary>
        /// An achievement event raises its progress to the reported value (never lowers it).
        /// </summary>
        private static WireWriter FireAchievementEvent(ProgressState state, int number, WireMessage request)
        {
            int id = request != null ? (int) request.GetInt(1) : 0;
            PlayerAchievement achievement = GetAchievement(state, id);
            achievement.Progress = System.Math.Max(achievement.Progress, request != null ? (int) request.GetInt(2) : 0);
            return Header(ResponseAchievementChanges, number).Message(AchievementStateResponseField, new WireWriter()
                    .Message(1, AchievementEntry(achievement)));
        }

        private static void ClaimAchievementReward(ProgressState state, WireMessage request)
        {
            if (request != null)
            {
                GetAchievement(state, (int) request.GetInt(1)).RewardedLevel++;
            }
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

        private static void MarkAdminMessage(ProgressState state, int type, WireMessage request)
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
            else
            {
                message.Claimed = true;
            }
        }

        private class ProgressState
        {
            public readonly Dictionary<int, PlayerAchievement> Achievements = new Dictionary<int, PlayerAchievement>();
            public readonly List<AdminMessageState> AdminMessages = new List<AdminMessageState>();
            public readonly List<PendingNotification> Notifications = new List<PendingNotification>();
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
