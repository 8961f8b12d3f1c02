#pragma warning disable 618

using Sh.Portal;
using Sh.Rooms;
using Sh.Settings;
using Sh.Utils.Log;
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.Units;
using SimpleJSON;
using Sh.Location.AutoClicker;
using RoomEntry = Sh.ServerInteraction.RoomEntry;
using Types = Sh.Settings.Room.Types;

namespace Sh
{
  public static partial class PushNotificationsManager
  {
    private const int SecondsBetweenSameTypes = 14400; //4h
    private const int SecondsBetweenAnyTypes = 3600; //1h
    private const int SilenceStart1 = 82800; //23:00
    private const int SilenceEnd1 = 86400; //24:00
    private const int SilenceStart2 = 0; //00:00
    private const int SilenceEnd2 = 32400; //09:00
    public static HashSet<PushNotificationType> DisabledNotifications = new HashSet<PushNotificationType>();
    public static bool IosPermissionGranted { get; private set; }

    public static void SetNotificationSettings(IList<PushNotificationType> disabledNotifications, bool iosPermissionGranted)
    {
      DisabledNotifications = new HashSet<PushNotificationType>(disabledNotifications);
      IosPermissionGranted = iosPermissionGranted;
    }

    public static void RegisterForNotifications()
    {
#if UNITY_IOS && !TEST_IOS
      NotificationServices.RegisterForNotifications(NotificationType.Sound |
                                                    NotificationType.Badge |
                                                    NotificationType.Alert);
#endif
    }

    public static void RequestNotifications()
    {
#if UNITY_IOS && !UNITY_EDITOR && !TEST_IOS
      NotificationServices.RegisterForNotifications(NotificationType.Sound |
                                                    NotificationType.Badge |
                                                    NotificationType.Alert);
#endif
    }

    private class Notification
    {
      public readonly PushNotificationType type;
      public int delaySeconds;
      public readonly string action;
      public readonly string substitution;

      public Notification(
        PushNotificationType type,
        int delaySeconds,
        string action = null)
        : this(type, null, delaySeconds, action)
      {
      }

      public Notification(
        PushNotificationType type,
        string substitution,
        int delaySeconds,
        string action = null)
      {
        this.type = type;
        this.substitution = substitution;
        this.delaySeconds = delaySeconds;
        this.action = action;
      }
    }

    private static IEnumerable<Notification> GetPremium()
    {
      var notifications = new List<Notification>();
      if (!Main.Instance.Session.PremiumState.IsPremiumActive())
      {
        return notifications;
      }

      var endTime = Main.Instance.Session.PremiumState.EndTimeInSeconds - SilenceEnd1;
      if (endTime <= GameTime.ServerTime)
      {
        return notifications;
      }

      var timeToEdn = endTime - GameTime.ServerTime;
      notifications.Add(new Notification(PushNotificationType.PREMIUM_ACCOUNT_WILL_EXPIRE_SOON, timeToEdn));
      return notifications;
    }

    private static IEnumerable<Notification> GetAutoClicker()
    {
      var notifications = new List<Notification>();
      var location = Game.Instance.Location;
      foreach (var autoClicker in location.AutoClickers)
      {
        if (!autoClicker.Contract.IsActive())
        {
          continue;
        }

        var secondsLeft = autoClicker.Contract.GetSecondsLeft();
        if (secondsLeft > SilenceEnd1)
        {
          notifications.Add(new Notification(PushNotificationType.AUTO_CLICKER_CONTRACT_EXPIRES_SOON, secondsLeft - SilenceEnd1, ActionShowAutoClicker + "|" + autoClicker.Id));
        }

        notifications.Add(new Notification(PushNotificationType.AUTO_CLICKER_CONTRACT_EXPIRED, secondsLeft, ActionShowAutoClicker + "|" + autoClicker.Id));
      }

      return notifications;
    }

    private static IEnumerable<Notification> GetPortal()
    {
      var notifications = new List<Notification>();

      var location = Game.Instance.Location;
      var portal = Main.Instance.Session.TravelMap.Portal;

      if (portal.IsAvailableByThroneRoom())
      {
        var notification = CreatePortalNotification(PushNotificationType.PORTAL_AVAILABLE, portal);
        if (notification != null)
        {
          notifications.Add(notification);
        }
      }

      if (!portal.IsBattlesAvailable())
      {
        return notifications;
      }

      if (!location.OurResources.HasEnoughResource(ResourceType.SOUL, 1))
      {
        return notifications;
      }

      var notification2 = CreatePortalNotification(PushNotificationType.PORTAL_BATTLES_CLOSED, portal);
      if (notification2 != null)
      {
        notifications.Add(notification2);
      }

      return notifications;
    }

    private static IEnumerable<Notification> GetSendUnitsToBarracks()
    {
      var notifications = new List<Notification>();
      var location = Game.Instance.Location;
      var barracks = location.Rooms.GetRoomByType(Types.Type.BARRACKS);
      if (barracks == null || barracks.GetWorkers().Full())
      {
        return notifications;
      }

      var hospital = location.Rooms.GetRoomByType(Types.Type.HOSPITAL);
      if (hospital == null || !hospital.Room.HasHealSettings || hospital.GetWorkers().Empty())
      {
        return notifications;
      }

      foreach (var worker in hospital.GetWorkers())
      {
        var currentHealth = worker.GetStats().GetCurrent(UnitStat.HEALTH).ExactInt();
        var maxHealth = worker.GetStats().GetBaseWithModifiers(UnitStat.HEALTH).ExactInt();

        var recoverInterval = hospital.Room.HealSettings;
        var secondsUntilRecover = UnityEngine.Mathf.CeilToInt((float)(maxHealth - currentHealth) / recoverInterval.Value * recoverInterval.Interval);
        secondsUntilRecover = UnityEngine.Mathf.Max(secondsUntilRecover, 60);
        notifications.Add(new Notification(PushNotificationType.CAN_SEND_UNIT_TO_BARRACKS, worker.UnitName, secondsUntilRecover, PushNotificationsManager.ActionShowUnit + "|" + worker.Id));
      }
      return notifications;
    }

    private static IEnumerable<Notification> GetChildBirth()
    {
      var notifications = new List<Notification>();
      var location = Game.Instance.Location;
      foreach (var unit in location.Units)
      {
        if (!unit.IsPregnant())
        {
          continue;
        }
        var pregnancy = unit.GetPregnancy();
        var leftTime = pregnancy.GetLeftTime();
        if (leftTime <= 0)
        {
          continue;
        }
        notifications.Add(new Notification(PushNotificationType.BIRTH, unit.UnitName, leftTime, PushNotificationsManager.ActionShowUnit + "|" + unit.Id));
      }

      return notifications;
    }

    private static IEnumerable<Notification> GetChildMaturing()
    {
      var notifications = new List<Notification>();
      var location = Game.Instance.Location;
      foreach (var unit in location.Units)
      {
        if (!unit.IsChild())
        {
          continue;
        }

        var childhood = unit.GetChildhood();
        if (childhood == null)
        {
          continue;
        }
        var leftTime = childhood.GetTotalDuration() - childhood.GetCurrentDuration();
        if (leftTime <= 0)
        {
          continue;
        }
        notifications.Add(new Notification(PushNotificationType.MATURING, unit.UnitName, leftTime, PushNotificationsManager.ActionShowUnit + "|" + unit.Id));
      }

      return notifications;
    }

    private static IEnumerable<Notification> GetTrainingComplete()
    {
      var notifications = new List<Notification>();
      var location = Game.Instance.Location;

      var maxTimeForAutoClicker = 0;
      if (location.AutoClickers != null && location.AutoClickers.Any())
      {
        var autoClickers = Game.Instance.Location.AutoClickers;
        maxTimeForAutoClicker = autoClickers.Max(a => a.Contract.GetSecondsLeft());
      }

      foreach (var unit in location.Units)
      {

        if (!unit.IsTraining() || unit.TrainInfo.TrainCompleted())
        {
          continue;
        }

        var leftTime = unit.TrainInfo.Duration - (GameTime.ServerTime - unit.TrainInfo.GetTrainStartTime());
        if (leftTime <= 0 || leftTime <= maxTimeForAutoClicker)
        {
          continue;
        }

        notifications.Add(new Notification(PushNotificationType.TRAINING, unit.UnitName, leftTime, PushNotificationsManager.ActionShowUnit + "|" + unit.Id));
      }

      return notifications;
    }

    private static IEnumerable<Notification> GetStorageFilled()
    {
      var notifications = new List<Notification>();
      var location = Game.Instance.Location;

      var maxTimeForAutoClicker = 0;
      if (location.AutoClickers != null && location.AutoClickers.Any())
      {
        var autoClickers = Game.Instance.Location.AutoClickers;
        maxTimeForAutoClicker = autoClickers.Max(a => a.Contract.GetSecondsLeft());
      }

      if (maxTimeForAutoClicker <= 0)
      {
        return notifications;
      }

      var currentProductionByResource = new Dictionary<ResourceType, int>();
      foreach (var room in location.Rooms)
      {
        if (room == null)
        {
          continue;
        }
        var buildState = room.GetBuildState();
        if ((buildState != null && !buildState.isActiveAndEnabled) || room.Room.Type != Types.Type.PRODUCTION)
        {
          continue;
        }
        var producer = room.GetComponent<RoomResourceProducer>();
        if (producer == null)
        {
          continue;
        }
        var resType = producer.GetProducibleResource();
        var productionInHour = producer.GetCurrentProductionInHour();
        int productionSum;
        currentProductionByResource.TryGetValue(resType, out productionSum);
        currentProductionByResource[resType] = productionInHour + productionSum;
      }

      var resources = Game.Instance.Location.OurResources;
      foreach (var kv in currentProductionByResource)
      {
        var resType = kv.Key;
        var production = kv.Value;
        var curInRes = resources.Current[resType];
        var maxInRes = resources.Max[resType];
        var diff = maxInRes - curInRes;
        var leftTime = (int)((float)diff / production * 3600);
        if (leftTime > 0 && maxTimeForAutoClicker >= leftTime)
        {
          notifications.Add(new Notification(PushNotificationType.STORAGE_FILLED, leftTime));
        }
      }

      return notifications;
    }

    private static IEnumerable<Notification> GetRoomUpgradeConstructAndProduction()
    {
      var notifications = new List<Notification>();
      var location = Game.Instance.Location;
      var maxTimeForAutoClicker = 0;
      if (location.AutoClickers != null && location.AutoClickers.Any())
      {
        var autoClickers = location.AutoClickers;
        maxTimeForAutoClicker = autoClickers.Max(a => a.Contract.GetSecondsLeft());
      }

      foreach (var room in location.Rooms)
      {
        if (room == null)
        {
          continue;
        }
        var buildState = room.GetBuildState();
        if (buildState != null && buildState.UnderConstruction())
        {
          if (buildState.GetBuildType() == RoomEntry.Types.BuildType.CONSTRUCT)
          {
            notifications.Add(new Notification(PushNotificationType.CONSTRUCTION, Localization.Get(room.Room.Name), buildState.SecondsLeft(), PushNotificationsManager.ActionShowRoom + "|" + room.Id));
          }
          else
          {
            notifications.Add(new Notification(PushNotificationType.UPGRADE, Localization.Get(room.Room.Name), buildState.SecondsLeft(), PushNotificationsManager.ActionShowRoom + "|" + room.Id));
          }
        }

        if ((buildState == null || buildState.isActiveAndEnabled) && room.Room.Type == Types.Type.PRODUCTION)
        {
          var producer = room.GetComponent<RoomResourceProducer>();
          if (producer == null)
          {
            continue;
          }
          var capacity = producer.Article.Capacity;
          var current = producer.GetCurrentValueByType(producer.Article.ProducibleResource);
          var diff = capacity - current;
          var productionInHour = producer.GetCurrentProductionInHour();
          var leftTime = (int)((float)diff / productionInHour * 3600) + maxTimeForAutoClicker;
          if (leftTime == int.MaxValue || leftTime == 0)
          {
            continue;
          }
          notifications.Add(new Notification(PushNotificationType.PRODUCTION, Localization.Get(room.Room.Name), leftTime, PushNotificationsManager.ActionShowRoom + "|" + room.Id));
        }
      }

      return notifications;
    }

    public static void OnApplicationPause()
    {
      if (Game.Instance == null || Game.Instance.Location == null || Game.Instance.Location.Rooms == null || Game.Instance.Location.Units == null)
      {
        return;
      }
      if (Game.Instance.Location.Type != LocationType.OurNormal)
      {
        return;
      }

      var notificationData = new List<Notification>();

      notificationData.AddRange(GetPremium());
      notificationData.AddRange(GetRoomUpgradeConstructAndProduction());
      notificationData.AddRange(GetStorageFilled());
      notificationData.AddRange(GetTrainingComplete());
      notificationData.AddRange(GetChildMaturing());
      notificationData.AddRange(GetChildBirth());
      notificationData.AddRange(GetSendUnitsToBarracks());
      notificationData.AddRange(GetPortal());
      notificationData.AddRange(GetAutoClicker());
      notificationData.AddRange(GetTrainMaxLevelAchieved());

      ScheduleAll(notificationData);
    }

    private static IEnumerable<Notification> GetTrainMaxLevelAchieved()
    {
      var notifications = new List<Notification>();
      var location = Game.Instance.Location;

      if (location.AutoClickers == null || !location.AutoClickers.Any())
      {
        return notifications;
      }

      var autoClickers = Game.Instance.Location.AutoClickers;
      var maxTimeForAutoClicker = autoClickers.Max(a => a.Contract.GetSecondsLeft());

      foreach (var unit in location.Units)
      {
        if (unit.TrainInfo == null || unit.TrainInfo.Stat == default(UnitStat))
        {
          continue;
        }

        var currentValue = unit.GetStats().GetBase(unit.TrainInfo.Stat).ExactInt();
        if (currentValue >= unit.TrainInfo.GetRoomTrainCap() || currentValue == unit.TrainInfo.GetUnitTrainCap())
        {
          continue;
        }

        var leftTime = unit.TrainInfo.GetLeftTime();
        var isReached = false;
        var increment = 1;
        var trainingRoom = unit.TrainInfo.TrainingRoom;

        while (true)
        {
          currentValue += increment;

          if (leftTime > maxTimeForAutoClicker)
          {
            break;
          }

          if (currentValue >= unit.TrainInfo.GetRoomTrainCap() || currentValue == unit.TrainInfo.GetUnitTrainCap())
          {
            isReached = true;
            break;
          }

          var trainDurationMatchingCurrent = trainingRoom.TrainDurationsList.FirstOrDefault(item => item.ToValue > currentValue);

          if (trainDurationMatchingCurrent == null)
          {
            break;
          }

          leftTime += trainDurationMatchingCurrent.Duration;
        }

        if (isReached)
        {
          notifications.Add(
            new Notification(PushNotificationType.AUTO_CLICKER_TRAIN_MAX_LEVEL_ACHIEVED,
              unit.UnitName, leftTime,
              PushNotificationsManager.ActionShowUnit + "|" + unit.Id));
        }
      }

      return notifications;
    }

    public static void OnApplicationFocus()
    {
      CancelAll();
    }

    private static Notification CreatePortalNotification(PushNotificationType type, PortalController portal)
    {
      int timeDelta;
      switch (type)
      {
        case PushNotificationType.PORTAL_AVAILABLE:
          timeDelta = portal.GetNextOpenTime() - GameTime.ServerTime;
          break;
        case PushNotificationType.PORTAL_BATTLES_CLOSING:
          var scoopDuration = (int) (DataHelper.Portal.GetScoopDurationLimit() * 0.75f);
          timeDelta = portal.GetOpenTime() + scoopDuration - GameTime.ServerTime;
          break;
        case PushNotificationType.PORTAL_BATTLES_CLOSED:
          timeDelta = portal.GetOpenTime() + DataHelper.Portal.GetScoopDurationLimit() - GameTime.ServerTime;
          break;
        default:
          Logger.Error(string.Format("Portal notification of type {0} is not implemented!", type));
          return null;
      }

      return timeDelta <= 0 ? null : new Notification(type, timeDelta);
    }

    private static void CancelAll()
    {
#if UNITY_ANDROID && !UNITY_EDITOR && !TEST_ANDROID
      var push = new AndroidJavaClass("com.my.hustlecastle.PushNotifications");
      push.CallStatic("cancelAllNotifications");
#elif UNITY_IOS && !UNITY_EDITOR && !TEST_IOS
      NotificationServices.CancelAllLocalNotifications();
#endif
    }

    private static Dictionary<PushNotificationType, int> LoadNotificationTypeToLastTime()
    {
      var data = JSONNode.Parse(SharedData.Common.LoadString("notificationTypeToLastTime", string.Empty));
      var notificationTypeToLastTime = new Dictionary<PushNotificationType, int>();

      if (data != null && data["data"] != null)
      {
        foreach (JSONNode item in data["data"].AsArray)
        {
          var lastTime = item["time"].AsInt;
          if (lastTime < GameTime.Utc)
          {
            notificationTypeToLastTime.Add((PushNotificationType)item["type"].AsInt, lastTime);
          }
        }
      }

      return notificationTypeToLastTime;
    }

    private static void SaveNotificationTypeToLastTime(Dictionary<PushNotificationType, int> notificationTypeToLastTime)
    {
      var data = new JSONArray();
      foreach (var notificationTypeLastTime in notificationTypeToLastTime)
      {
        var jsonClass = new JSONClass();
        jsonClass["type"] = new JSONDataInt((int)notificationTypeLastTime.Key);
        jsonClass["time"] = new JSONDataInt(notificationTypeLastTime.Value);
        data.Add(jsonClass);
      }

      var json = new JSONClass();
      json["data"] = data;
      SharedData.Common.SaveString("notificationTypeToLastTime", json.ToString());
    }

    private static void FilterSameTypes(ICollection<Notification> notifications)
    {
      var needUpdateData = false;
      var notificationTypeToLastTime = LoadNotificationTypeToLastTime();
      var timeThreshold = SecondsBetweenSameTypes;
      if (DataHelper.GetPushNotificationSettings != null)
      {
        timeThreshold = DataHelper.GetPushNotificationSettings.SameTypeShowInterval;
      }
      var toBeCanceled = new List<Notification>();
      foreach (var notification in notifications)
      {
        if (!notificationTypeToLastTime.ContainsKey(notification.type) ||
            notificationTypeToLastTime[notification.type] + timeThreshold <=
            GameTime.Utc + notification.delaySeconds)
        {
          notificationTypeToLastTime[notification.type] = GameTime.Utc + notification.delaySeconds;
          needUpdateData = true;
        }
        else
        {
          toBeCanceled.Add(notification);
        }
      }

      if (needUpdateData)
      {
        SaveNotificationTypeToLastTime(notificationTypeToLastTime);
      }
      toBeCanceled.ForEach(notification => notifications.Remove(notification));
    }

    private static void FilterAnyTypes(IList<Notification> notifications)
    {
      var lastPushTime = int.MaxValue;
      var timeThreshold = SecondsBetweenAnyTypes;
      if (DataHelper.GetPushNotificationSettings != null)
      {
        timeThreshold = DataHelper.GetPushNotificationSettings.AnyTypeShowInterval;
      }
      var toBeCanceled = new List<Notification>();
      for (var i = notifications.Count - 1; i >= 0; --i)
      {
        if (lastPushTime - notifications[i].delaySeconds > timeThreshold)
        {
          lastPushTime = notifications[i].delaySeconds;
        }
        else
        {
          toBeCanceled.Add(notifications[i]);
        }
      }
      toBeCanceled.ForEach(notification => notifications.Remove(notification));
    }

    private static void FilterNightTime(ICollection<Notification> notifications)
    {
      var toBeCanceled = new List<Notification>();
      var wasNight = false;
      foreach (var notification in notifications)
      {
        var timeToDeliver = DateTime.Now;
        timeToDeliver = timeToDeliver.AddSeconds(notification.delaySeconds);

        var wallClockTime =
          (int) timeToDeliver.TimeOfDay.TotalSeconds; //current time in seconds from the beginning of the day

        if ((wallClockTime >= SilenceStart1 && wallClockTime <= SilenceEnd1) || (wallClockTime >= SilenceStart2 && wallClockTime <= SilenceEnd2))
        {
          if (wasNight)
          {
            toBeCanceled.Add(notification);
          }
          else
          {
            wasNight = true;
            if (wallClockTime >= SilenceStart1 && wallClockTime <= SilenceEnd1)
            {
              notification.delaySeconds += SilenceEnd2 + (SilenceEnd1 - wallClockTime);
            }
            else
            {
              notification.delaySeconds += SilenceEnd2 - wallClockTime;
            }
          }
        }
      }
      toBeCanceled.ForEach(notification => notifications.Remove(notification));
    }

    private static void ScheduleAll(List<Notification> notifications)
    {
      CancelAll();
      if (notifications == null || notifications.Count == 0)
      {
        return;
      }

      notifications.Sort((notification1, notification2) => notification1.delaySeconds.CompareTo(notification2.delaySeconds));
      notifications.RemoveAll(notification => notification.delaySeconds < 5);

      FilterSameTypes(notifications);

      if (notifications.Count == 0)
      {
        return;
      }

      FilterAnyTypes(notifications);

      if (notifications.Count == 0)
      {
        return;
      }

      FilterNightTime(notifications);

      if (notifications.Count == 0)
      {
        return;
      }

      notifications.ForEach(Schedule);
    }

    private static void Schedule(Notification notification)
    {
      if (notification == null)
      {
        return;
      }

      if (DisabledNotifications.Contains(notification.type))
      {
        return;
      }

      var pushNotificationData = DataHelper.PushNotifications.Get(notification.type);
      if (pushNotificationData == null)
      {
        return;
      }

#if UNITY_ANDROID && !UNITY_EDITOR && !TEST_ANDROID
      var push = new AndroidJavaClass("com.my.hustlecastle.PushNotifications");
      push.CallStatic("postNotification",
        Localization.Get(pushNotificationData.Title),
        notification.substitution != null ? Localization.Get(pushNotificationData.Text, notification.substitution) : Localization.Get(pushNotificationData.Text),
        notification.delaySeconds,
        notification.action,
        pushNotificationData.AndroidPushNotificationChannel);
#elif UNITY_IOS && !UNITY_EDITOR && !TEST_IOS
      var notif = new LocalNotification();
      notif.textBody = Localization.Get(pushNotificationData.Text, notification.substitution);
      notif.fireDate = System.DateTime.Now.AddSeconds(notification.delaySeconds);
      notif.alertAction = Localization.Get(pushNotificationData.Title);
      notif.userInfo["isShowBadge"] = pushNotificationData.CreateParameters().isShowBadge;
      NotificationServices.ScheduleLocalNotification(notif);
#endif
    }

    public static void PushNotificationClicked(string action)
    {
      var arr = action.Split('|');
      if (arr.Length != 2 || (arr[0] != PushNotificationsManager.ActionShowRoom && arr[0] != PushNotificationsManager.ActionShowUnit && arr[0] != ActionShowAutoClicker))
      {
        return;
      }

      var id = int.Parse(arr[1]);
      UnityEngine.Vector3 cameraTweenTarget;
      if (arr[0] == PushNotificationsManager.ActionShowRoom)
      {
        var room = Game.Instance.Location.Rooms.GetRoomById(id);
        if (room == null)
        {
          return;
        }
        cameraTweenTarget = room.GetCenter();
      }
      else if (arr[0] == PushNotificationsManager.ActionShowUnit)
      {
        var unit = Game.Instance.Location.Units.GetUnitById(id);
        if (unit == null)
        {
          return;
        }
        cameraTweenTarget = unit.transform.position;
      }
      else if (arr[0] == ActionShowAutoClicker)
      {
        var autoClicker = Game.Instance.Location.AutoClickers.GetExistsAutoClicker(id);
        if (autoClicker == null)
        {
          return;
        }
        cameraTweenTarget = autoClicker.transform.position;
      }
      else
      {
        return;
      }

      AfterLocationLoadedCommands.Do(() =>
      {
        CameraNavigator navigator = Game.Instance.CameraNavigator;
        navigator.TweenTo(cameraTweenTarget, 1.0f);
      });
    }
  }
}
