/*
 * Sends game metrics through an Android Java bridge, but only after the GDPR check has finished
 * and only for positive object ids. Load times are measured from the moment GameStarted records.
 * Flags held both in memory and in saved shared data keep the first-battle and first-location
 * timings from being sent twice. The static constructor gives about one run in 200 an interval
 * sender that averages durations and sends them every five minutes; in all other runs intervals
 * are ignored.
 */
using System;
using System.Collections;
using Sh;
using UnityEngine;
using System.Collections.Generic;
using Sh.Stats.MyTracker;

namespace Sh
{
	public static class Statistics
	{
		/// <summary>
		/// Set by GameStarted; if it is never set it stays 0, so durations measure time since
		/// start.
		/// </summary>
		private static long _gameStartTime;
		private static bool _firstBattleStatisticsSent;
		private static bool _locationStatisticsSent;
		
		public static readonly TimeIntervalStatisticsSender TimeIntervalStatisticsSender;
		public static readonly MyTrackerStatistics MyTrackerStatistics;
		
		static Statistics()
		{
			TimeIntervalStatisticsSender = UnityEngine.Random.value < 0.005 ? TimeIntervalStatisticsSender.CreateEnabled() : TimeIntervalStatisticsSender.CreateDisabled();
			MyTrackerStatistics = new MyTrackerStatistics();
		}
		
		/// <summary>
		/// Sends a value of 1 at level 0 for the given object id.
		/// </summary>
		public static void SendMetric(Metric metricId, int objectId)
		{
			SendMetric(metricId, 1, 0, objectId);
		}
		
		public static void ClientError(ClientErrorType errorType)
		{
			SendMetric(Metric.ClientErrors, (int) errorType);
		}

		public static void GameStarted()
		{
			_gameStartTime = GameTime.MillisecondsFromStart;
		}

		/// <summary>
		/// Sends the first-battle load time at most once across sessions, guarded by the saved
		/// flag. If a tutorial exists and the player is not in the main tutorial, the flag is only
		/// marked and nothing is sent. Otherwise it sends the duration since GameStarted and the
		/// Finish loading step, then saves the flag.
		/// </summary>
		public static void BattleIsShownToUser()
		{
			if (_firstBattleStatisticsSent)
			{
				return;
			}

			// Loading the saved flag into the field makes later calls return at the first check.
			_firstBattleStatisticsSent = SharedData.Common.LoadBool("firstBattleStatisticsSent", false);
			if (_firstBattleStatisticsSent)
			{
				return;
			}

			// With no main instance, session or tutorial, this check is skipped and the timing is
			// still sent.
			if (Main.Instance != null && Main.Instance.Session != null && Main.Instance.Session.Tutorial != null)
			{
				if (!Main.Instance.Session.Tutorial.IsUnderMainTutorial(-1))
				{
					SharedData.Common.SaveBool("firstBattleStatisticsSent", true);
					_firstBattleStatisticsSent = true;
					return;
				}
			}

			_firstBattleStatisticsSent = true;
			SendMetric(Metric.Durations, (int) (GameTime.MillisecondsFromStart - _gameStartTime), 0,
				(int) DurationType.FirstBattleLoad);
			SendMetric(Metric.LoadingStep, (int) GameTime.MillisecondsFromStart, 0, (int) LoadingStep.Finish);
			SharedData.Common.SaveBool("firstBattleStatisticsSent", true);
		}

		public static void BattleFinished()
		{
			// The int cast truncates the FPS value; memory is sent only when the device reports a
			// positive value.
			SendMetric(Metric.Fps, (int) Main.Instance.FpsMeter.GetFps(), 0, (int) FpsType.Battle);
				
			var memory = (int) DeviceUtils.GetApplicationMemory();
			if (memory > 0)
			{
				SendMetric(Metric.Memory, memory, 0, (int) MemoryType.Battle);
			}
		}

		/// <summary>
		/// Runs at most once per run and never once the first-battle flag is set. The saved flag
		/// decides whether the time counts as the first location load or another one.
		/// </summary>
		public static void LocationIsShownToUser()
		{
			if (_locationStatisticsSent || _firstBattleStatisticsSent)
			{
				return;
			}

			_locationStatisticsSent = true;
			var alreadySentBefore = SharedData.Common.LoadBool("firstLocationStatisticsSend", false);
			SendMetric(Metric.Durations, (int)(GameTime.MillisecondsFromStart - _gameStartTime), 0,
				(int) (alreadySentBefore ? DurationType.OtherLocationLoad : DurationType.FirstLocationLoad));
			if (!alreadySentBefore)
			{
				SharedData.Common.SaveBool("firstLocationStatisticsSend", true);
			}
		}
		
		/// <summary>
		/// Drops the metric before the GDPR check finishes and for object ids of zero or less;
		/// nothing is kept to send later.
		/// </summary>
		public static void SendMetric(Metric metric, int value, int level, int objectId)
		{
			if (!CheckGDPRTask.IsFinished)
			{
				return;
			}

			if (objectId <= 0)
			{
				return;
			}

			// A new Java class handle is created on each call.
			var javaClass = new AndroidJavaClass("ru.mail.mrgservice.MRGSMetrics");
			javaClass.CallStatic("addMetric", new object[] { (int) metric, value, level, objectId });
		}
		
		public enum MemoryType
		{
			CastleOwn = 10,
			CastleVisit = 20,
			Battle = 30,
		}
		
		public enum FpsType
		{
			CastleOwn = 10,
			CastleVisit = 20,
			Battle = 30,
		}
		
		public enum NotificationPermissionResult
		{
			Accepted = 10,
			Refused = 20,
		}
		
		/// <summary>
		/// These codes are passed to the bridge as the metric id.
		/// </summary>
		public enum Metric
		{
			ClientErrors = 204,
			Fps = 804,
			Memory = 805,
			LoadingStep = 806,
			MainTutorialStepFinished = 203,
			Durations = 803,
			PushNotificationsPermissions = 811,
			Ad = 848,
			Billing = 893,
			Ping = 554,
		}
		
		public enum TutorialStepType
		{
			Finish = 1000,
			EnterNick = 1001,
		}
		
		/// <summary>
		/// ClientError passes these as object ids, so only codes above zero get sent.
		/// </summary>
		public enum ClientErrorType
		{
			Unhandled = 1,
			ServerError = 2,
			AuthorizationFailedOnServer = 3,
			UnansweredCommandsAfterResponse = 4,
			WrongResponseNumber = 6,
			ParseException = 5,
			ServerConnectorNetworkError = 7,
			AuthorizationFailedOnClient = 10,
			FailedToLoadResourcesVersions = 9,
			CannotLoadIcons = 11,
			CannotLoadFile = 12,
			FailedToInitializeLocalization = 13,
			FailedToLoadData = 14,
			FailedToLoadLocation = 15,
			FailedToLoadBattleGraphic = 16,
			ExceptionOnProcessServerCommand = 17,
			ResourceLoaderError = 18,
			ReversedServerTime = 19,
			GoToPveError = 20,
			GoToPvpError = 21,
			FinishBattleError = 22,
			FailedToLoadUnitSkeleton = 23,
			FailedToLoadUnitAtlas = 24,
			FailedToLoadUnitAtlasTexture = 25,
			FailedToLoadResource = 26,
			FailedToParseResourcesVersions = 27,
			ClanResponseError = 28,
			CheckClientVersionError = 29,
			ClanWarsResponseError = 30,
			SwitchToIp = 50,
			SuccessAfterSwitchToIp = 51,
			SwitchToCdn = 52,
			SuccessAfterSwitchToCdn = 53,
			HttpRequestUrlChanged = 54,
			SuccessAfterHttpRequestUrlChanged = 55,
			FailedToFindDiamondId = 60,
			AnchoredUiObjectIsNull = 70,
			FakeGameAccess = 80,
			FileSystemError = 90,
			TourneyBattleError = 100,
			LoggerException = 110,
			CreateGameNotAllowed = 111,
			CustomizationLoadingFailed = 112,
			FailedToLoadChestGraphic = 113,
			MerchantPurchaseFailed = 120,
			SecondTutorialSkipped = 121,
			AdVideoShowError = 122,
			FestivalShopPurchaseFailed = 123,
			FestivalTravelZoneRefreshFailed = 124,
			Maintenance = 130,
			LotteryCarouselError = 131,
			AssetBundlesCollectionError = 132,
			DynamicIconsError = 133,
			LowMemoryWarning = 134,
		}

		public enum BillingStatisticsTypes
		{
			PurchaseStarted = 10,
			PurchaseCompleted = 20,
			PurchaseFailedOrCancelled = 30,
			PurchaseFailedNoPrices = 40,
			PurchaseFailedDiamondPurchaseInProgress = 50,
		}
		
		/// <summary>
		/// These values are used as object ids for Durations metrics.
		/// </summary>
		public enum DurationType
		{
			FirstBattleLoad = 10,
			FirstLocationLoad = 20,
			OtherLocationLoad = 30,
			LogServerCommands = 35,
		}

		public enum LoadingStep
		{
			Start = 1,
			Initialized = 10,
			ClientVersionChecked = 20,
			ResourcesVersionAndLocalizationsInited = 40,
			DataLoadedFromServer = 45,
			DataParsed = 48,
			ResourcesLoaded = 51,
			IconsInited = 54,
			SkeletonsInited = 57,
			DataAndResourcesLoaded = 60,
			Authorized = 80,
			LocationLoaded = 90,
			Finish = 100,
		}
		
		public enum AdMetricObjectId
		{
			OpenedWithAdvertisement = 10,
			OpenedWithoutAdvertisement = 20,
			OpenedNotInited = 30,
			ShowVideoError = 40,
		}
	}
	
	/// <summary>
	/// Chosen once by Statistics: the disabled form ignores intervals, and the enabled form
	/// collects them into batches.
	/// </summary>
	public abstract class TimeIntervalStatisticsSender
	{
		public abstract void AddInterval(Statistics.DurationType type, long interval);

		public static TimeIntervalStatisticsSender CreateEnabled()
		{
			return new Enabled();
		}

		public static TimeIntervalStatisticsSender CreateDisabled()
		{
			return new Disabled();
		}

		private class Disabled : TimeIntervalStatisticsSender
		{
			public Disabled()
			{
				
			}
			
			public override void AddInterval(Statistics.DurationType type, long interval)
			{
				
			}
		}

		private class Enabled : TimeIntervalStatisticsSender
		{
			private IEnumerator _coroutine;
			private readonly Dictionary<Statistics.DurationType, FloatStatisticsSampler> _durations = new Dictionary<Statistics.DurationType, FloatStatisticsSampler>();

			public Enabled()
			{
				
			}
			
			/// <summary>
			/// Adds the sample under its type and starts the send loop on the first interval.
			/// </summary>
			public override void AddInterval(Statistics.DurationType type, long interval)
			{
				if (!_durations.ContainsKey(type))
				{
					_durations[type] = new FloatStatisticsSampler();
				}

				_durations[type].AddSample(interval);

				if (_coroutine == null)
				{
					_coroutine = SendStats();
					Main.Instance.StartCoroutine(_coroutine);
				}
			}

			/// <summary>
			/// Every five minutes it sends the average of each type whose sampler is valid, then
			/// clears all samplers, so each report covers only the last period. The loop runs while
			/// _coroutine is set, and nothing here clears it.
			/// </summary>
			private IEnumerator SendStats()
			{
				while (_coroutine != null)
				{
					yield return new WaitForSeconds(5.0f * 60.0f);

					foreach (var pair in _durations)
					{
						if (pair.Value.IsValid())
						{
							// The average is truncated to an int.
							Statistics.SendMetric(Statistics.Metric.Durations, (int) pair.Value.GetAverage(), 0,
								(int) pair.Key);
						}
					}

					_durations.Clear();
				}
			}
		}
	}
}
