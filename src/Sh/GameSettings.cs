/*
 * Holds client-wide settings as static state. Constants cover scene layout and the camera. Mutable
 * values get defaults in the static constructor and are then overridden from JSON. ReadFromFile
 * runs the "settings" file, then "settings_dev", then any cached dynamic settings string, each
 * through ReadSettings. A later source wins only for the keys it contains; absent keys keep
 * earlier values. LoadDynamicSettings applies a JSON string at runtime and caches it so the next
 * ReadFromFile replays it, and ClearDynamicSettings removes that cache.
 * IsFilteredForReportClientError checks error text against a configurable substring list.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;
using Google.ProtocolBuffers.Collections;
using System;
using System.Linq;
using Sh.ResourceLoading.LoaderFromServer;
using SimpleJSON;
using Sh.ServerInteraction;
using Sh.Utils.Log;
using Logger = Sh.Utils.Log.Logger;

namespace Sh
{
	public static class GameSettings
	{
		/// <summary>
		/// SharedData.Common key holding the last dynamic settings string that parsed and applied
		/// without throwing; LoadDynamicSettings writes it, ReadFromFile reads it,
		/// ClearDynamicSettings deletes it.
		/// </summary>
		private const string DynamicSettingsSharedDataKey = "DynamicSettings";

		/// <summary>
		/// Readonly and not touched by ReadSettings, unlike the configurable HttpTimeout property.
		/// </summary>
		public static readonly float HttpTimeoutNoResult = 40;

		/// <summary>
		/// Readonly fixes only the list reference; the IPHONE_X_DEVICE_MODELS key replaces the
		/// contents and then resets the calculated safe area.
		/// </summary>
		public static readonly List<string> IPhoneXDeviceModels = new List<string>
		{
			"iPhone10,3",
			"iPhone10,6",
			"iPhone11,8",
			"iPhone11,2",
			"iPhone11,6",
			"iPhone11,4"
		};
		public static readonly List<string> IPadXDeviceModels = new List<string>
		{
			"iPad8,1",
			"iPad8,2",
			"iPad8,3",
			"iPad8,4",
			"iPad8,5",
			"iPad8,6",
			"iPad8,7",
			"iPad8,8"
		};
		/// <summary>
		/// These three lists start empty and are filled only when ReadSettings finds their keys;
		/// placement names are stored uppercased.
		/// </summary>
		public static readonly List<string> PiligrimBannerPlacements = new List<string>();
		public static readonly List<string> PiligrimVideoPlacements = new List<string>();
		public static readonly List<int> EnabledAdvertisingIds = new List<int>();

		#region Unity Game Settings

		public const float RoomHeight = 4;
		public const float CellWidth = 2.0f;

		public const float UnitDefaultZ = 1;
		public const float QueueDefaultZ = 4;
		public static readonly Vector3 SpawnPoint = new Vector3(-47, 0.22f, 6);
		public const float SpawnRadius = 2;
		public const float SpawnFastOffset = 25;

		public const float RoomGuiZ = -0.01f;
		public const float BeforeCastleDefaultZ = -1;
		public const float RoomBorderWidth = 0.2f;
		public const float UnitWalkSpeedOnLocation = 1.0f;
		public const float UnitRunSpeedOnLocation = 2.0f;

		public const float DoorwayZMin = 0.9f; // Doorway
		public const float DoorwayZMax = 1.72f; // Doorway

		public const int PregnancyItemId = 4;

		/// <summary>
		/// A plain mutable static, not set by the constructor or by ReadSettings.
		/// </summary>
		public static int UnitNameMinCharactersCount = 2;

		public static class CameraSettings
		{
			public const float MinRoomsInScreen = 1f;
			public const float MaxRoomsInScreen = 5f;
			public const float DefaultRoomsInScreen = 3f;

			public static readonly Vector2 MinViewOffset = new Vector2(-35, -13.5f);
			public static readonly Vector2 MaxViewOffset = new Vector2(15, 20f);
		}

		#endregion

		#region Debug settings

		/// <summary>
		/// Private setters mean these change only in the static constructor and in ReadSettings
		/// callbacks.
		/// </summary>
		public static bool OfflineData { get; private set; }
		public static GameUrls GameUrls { get; private set; }

		public static float HttpTimeout { get; private set; }
		public static int HttpAttemptsCount { get; private set; }
		public static float HttpReconnectDelay { get; private set; }

		public static bool LoadSpineResourcesFromLocal { get; private set; }
		/// <summary>
		/// Not assigned in the static constructor, so it is false until a settings source sets
		/// RESET_NEW_SHOP_GOODS.
		/// </summary>
		public static bool ResetNewShopGoods { get; private set; }

		public static int UnitQueueSize { get; private set; }

		public static bool AutoProfileUnityObjects { get; private set; }

		public static int ClanChatRefreshPeriod { get; private set; }
		public static bool DontSendClientErrors { get; private set; }

		public static int NoInputTimeout { get; private set; }
		public static int ReloadAfterPauseThresholdSeconds { get; private set; } // sec
		public static int ServerSessionLengthSeconds { get; private set; } // sec

		public static int ServerTimeDifferenceToPastThreshold { get; private set; }

		/// <summary>
		/// The COMPROMISED_HTTP_URLS key replaces the whole list; outside code sees it only through
		/// CompromisedHttpUrlsCollection.
		/// </summary>
		private static readonly List<string> CompromisedHttpUrls = new List<string>
		{
			"wi-fi.ru/midsession",
			"unblock.mts.ru",
			"oplata_umnyeseti",
			"money-limit"
		};
		/// <summary>
		/// Returns the list itself rather than a snapshot, so a reference obtained earlier reflects
		/// later replacements by ReadSettings.
		/// </summary>
		public static IEnumerable<string> CompromisedHttpUrlsCollection { get { return CompromisedHttpUrls; } }

		/// <summary>
		/// Entries are compared as lowercase substrings; values from FILTERED_ERRORS are lowercased
		/// and empty ones dropped.
		/// </summary>
		private static readonly List<string> FilteredForReportClientErrors = new List<string>
		{
			"stale touch detected"
		};

		private static readonly Dictionary<string, string> DnsToIpSubstitution = new Dictionary<string, string>
		{
			{ "http://static.gameserver.example", "http://203.0.113.84" },
			{ "http://game.gameserver.example", "http://203.0.113.85" }
		};

		public static ReadOnlyDictionary<string, string> DnsToIpSubstitutionDictionary
		{
			// Builds a new read-only wrapper on every access, so callers cannot modify the
			// dictionary through this property.
			get { return new ReadOnlyDictionary<string, string>(DnsToIpSubstitution); }
		}

		public static bool AcceptGzippedResponses { get; private set; }
		public static bool SendErrorMetricAlways { get; private set; }
		public static bool EnableGuiLogger { get; private set; }

		public static bool EnableEquipmentView { get; private set; }

		public static bool EnableProfilePresents { get; private set; }

		public static bool DisableCastleCustomizations { get; private set; }

		/// <summary>
		/// Both default to 0.01 and are read from JSON as floats without any range check.
		/// </summary>
		public static float ChanceToSendAdErrorReport { get; private set; }
		public static float ChanceToSendPingStatistics { get; private set; }

		public static bool DelayedChatMessages { get; private set; }
		public static bool PauseUpdateWhileLoadingLocation { get; private set; }

		public static bool LowMemorySendMetric { get; private set; }
		public static bool LowMemoryClearUp { get; private set; }
		public static float LowMemoryMinimumSecondsBetweenProcessedWarnings { get; private set; }

		public static bool ShowDropChances { get; private set; }
		public static bool LogFullServerResponses { get; private set; }

		public static bool DisableGemstones { get; private set; }

		#endregion

		/// <summary>
		/// Runs before first use of the class, so every property below has a value even if
		/// ReadFromFile is never called. Properties not assigned here keep false or zero.
		/// </summary>
		static GameSettings()
		{
			LoadSpineResourcesFromLocal = false;
			HttpTimeout = 15f;
			HttpAttemptsCount = 3;
			HttpReconnectDelay = 0.5f;
			UnitQueueSize = 10;
			ClanChatRefreshPeriod = 180;
			NoInputTimeout = 360;
			ServerSessionLengthSeconds = 120;
			ChanceToSendAdErrorReport = 0.01f;
			ChanceToSendPingStatistics = 0.01f;
			ReloadAfterPauseThresholdSeconds = 60;
			ServerTimeDifferenceToPastThreshold = 60;
			OfflineData = false;
			DontSendClientErrors = false;
			SendErrorMetricAlways = false;
			GameUrls = new GameUrls();
			EnableGuiLogger = true;
			AcceptGzippedResponses = true;
			EnableEquipmentView = true;
			DelayedChatMessages = true;
			PauseUpdateWhileLoadingLocation = true;
			LowMemorySendMetric = true;
			LowMemoryClearUp = true;
			LowMemoryMinimumSecondsBetweenProcessedWarnings = 5f;
			EnableProfilePresents = false;
			DisableCastleCustomizations = true;
			DisableGemstones = true;
		}

		/// <summary>
		/// Order matters: "settings_dev" overrides "settings", and cached dynamic settings override
		/// both. An empty cache string means nothing was saved, so that step is skipped.
		/// </summary>
		public static void ReadFromFile()
		{
			InitFromSettingsFile("settings");
			InitFromSettingsFile("settings_dev");

			string cache = SharedData.Common.LoadString(DynamicSettingsSharedDataKey, string.Empty);
			if (!string.IsNullOrEmpty(cache))
			{
				LoadDynamicSettings(cache);
			}
		}

		/// <summary>
		/// A settings file that can be found neither on disk nor in Resources is silently skipped.
		/// </summary>
		private static void InitFromSettingsFile(string fileName)
		{
			var settings = GetSettingsFromAsset(fileName);
			if (settings == null)
				return;

			ReadSettings(settings);
		}

		/// <summary>
		/// A downloaded copy at ResourceLoader's path wins over the asset built into Resources.
		/// Resources.Load takes the name without the ".json" extension. Parse errors are not caught
		/// here.
		/// </summary>
		private static JSONNode GetSettingsFromAsset(string assetName)
		{
			string json;
			var filepath = ResourceLoader.GetDownloadedFilePath(assetName + ".json");

			if (System.IO.File.Exists(filepath))
			{
				json = System.IO.File.ReadAllText(filepath);
			}
			else
			{
				var dataAsset = Resources.Load<TextAsset>(assetName);
				json = (dataAsset != null) ? dataAsset.text : null;
			}

			return (json != null) ? JSONNode.Parse(json) : null;
		}

		/// <summary>
		/// Every key is optional, and a missing key leaves the current value untouched. Because
		/// collection keys replace whole collections, applying this twice with different sources
		/// keeps only the last list given for each key.
		/// </summary>
		private static void ReadSettings(JSONNode settings)
		{
			ReadFloatValueFromJson(settings, "HTTP_TIMEOUT", value => { HttpTimeout = value; });
			ReadIntValueFromJson(settings, "HTTP_RECONNECT_COUNT", value => { HttpAttemptsCount = value; });
			ReadFloatValueFromJson(settings, "HTTP_RECONNECT_DELAY", value => { HttpReconnectDelay = value; });
			ReadBoolValueFromJson(settings, "RESET_NEW_SHOP_GOODS", value => { ResetNewShopGoods = value; });

			ReadIntValueFromJson(settings, "UNIT_QUEUE_COUNT", value => { UnitQueueSize = value; });
			ReadBoolValueFromJson(settings, "ACCEPT_GZIP_RESPONSES", value => { AcceptGzippedResponses = value; });
			ReadIntValueFromJson(settings, "CLAN_CHAT_REFRESH_PERIOD", value => { ClanChatRefreshPeriod = value; });
			ReadBoolValueFromJson(settings, "DONT_SEND_CLIENT_ERRORS", value => { DontSendClientErrors = value; });
			// Stopwatch timing is enabled only when the value equals "STOPWATCH" exactly; any
			// other string present switches it off.
			ReadStringValueFromJson(settings, "TIME_CALCULATION", value => { GameTime.SetUsingStopwatch(value == "STOPWATCH"); });
			ReadBoolValueFromJson(settings, "SEND_ERROR_METRIC_ALWAYS", value => { SendErrorMetricAlways = value; });
			ReadBoolValueFromJson(settings, "ENABLE_GUI_LOGGER", value => { EnableGuiLogger = value; });
			ReadBoolValueFromJson(settings, "ENABLE_EQUIPMENT_VIEW", value => { EnableEquipmentView = value; });
			ReadBoolValueFromJson(settings, "ENABLE_PROFILE_PRESENTS", value => { EnableProfilePresents = value; });
			ReadBoolValueFromJson(settings, "DISABLE_CASTLE_CUSTOMIZATIONS", value => { DisableCastleCustomizations = value; });
			ReadFloatValueFromJson(settings, "CHANCE_TO_SEND_AD_ERROR_REPORT", value => { ChanceToSendAdErrorReport = value; });
			ReadFloatValueFromJson(settings, "CHANCE_TO_SEND_PING_STATISTICS", value => { ChanceToSendPingStatistics = value; });

			ReadIntValueFromJson(settings, "RELOAD_AFTER_PAUSE_SECONDS", value => { ReloadAfterPauseThresholdSeconds = value; });

			ReadBoolValueFromJson(settings, "DELAYED_CHAT_MESSAGES", value => { DelayedChatMessages = value; });
			ReadBoolValueFromJson(settings, "PAUSE_UPDATE_WHILE_LOADING", value => { PauseUpdateWhileLoadingLocation = value; });

			ReadBoolValueFromJson(settings, "LOW_MEMORY_SEND_METRIC", value => { LowMemorySendMetric = value; });
			ReadBoolValueFromJson(settings, "LOW_MEMORY_CLEAR_UP", value => { LowMemoryClearUp = value; });
			ReadFloatValueFromJson(settings, "LOW_MEMORY_SECONDS_BETWEEN_PROCESSED_WARNINGS", value => {LowMemoryMinimumSecondsBetweenProcessedWarnings = (value);});

			ReadBoolValueFromJson(settings, "SHOW_DROP_CHANCES", value => { ShowDropChances = value; });
			ReadBoolValueFromJson(settings, "LOG_FULL_SERVER_RESPONSES", value => { LogFullServerResponses = value; });

			ReadBoolValueFromJson(settings, "DISABLE_GEMSTONES", value => { DisableGemstones = value; });

			// A present key clears the list before refilling, so an empty JSON array leaves the
			// list empty.
			ReadValueFromJson(settings, "COMPROMISED_HTTP_URLS", node => node.AsArray, array =>
			{
				CompromisedHttpUrls.Clear();
				for (int i = 0; i < array.Count; ++i)
				{
					CompromisedHttpUrls.Add(array[i].AsString);
				}
			});

			// Replaces the whole substitution map; keys are taken from the JSON object as they
			// stand.
			ReadValueFromJson(settings, "DNS_TO_IP_SUBSTITUTION", node => node.AsObject.Dict, obj =>
			{
				DnsToIpSubstitution.Clear();
				foreach (var key in obj.Keys)
				{
					DnsToIpSubstitution.Add(key, obj[key].AsString);
				}
			});

			ReadValueFromJson(settings, "FILTERED_ERRORS", node => node.AsArray, array =>
			{
				FilteredForReportClientErrors.Clear();
				for (int i = 0; i < array.Count; ++i)
				{
					// Lowercased so matching in IsFilteredForReportClientError is case-insensitive
					// against the lowercased message and stack.
					var filtered = array[i].AsString.ToLower();
					if (!string.IsNullOrEmpty(filtered))
					{
						FilteredForReportClientErrors.Add(filtered);
					}
				}
			});

			ReadValueFromJson(settings, "IPHONE_X_DEVICE_MODELS", node => node.AsArray, array =>
			{
				IPhoneXDeviceModels.Clear();
				for (int i = 0; i < array.Count; ++i)
				{
					IPhoneXDeviceModels.Add(array[i].AsString);
				}
				// The device model list affects the safe area, so its cached calculation is reset
				// after each replacement.
				DeviceUtils.SafeArea.ResetCalculated();
			});

			ReadValueFromJson(settings, "IPAD_X_DEVICE_MODELS", node => node.AsArray, array =>
			{
				IPadXDeviceModels.Clear();
				for (int i = 0; i < array.Count; ++i)
				{
					IPadXDeviceModels.Add(array[i].AsString);
				}
				DeviceUtils.SafeArea.ResetCalculated();
			});

			ReadValueFromJson(settings, "PILIGRIM_BANNER_PLACEMENTS", node => node.AsArray, array =>
			{
				PiligrimBannerPlacements.Clear();
				for (int i = 0; i < array.Count; ++i)
				{
					// Uppercased on load, so placement names are stored uppercase whatever case
					// the JSON uses.
					PiligrimBannerPlacements.Add(array[i].AsString.ToUpper());
				}
			});

			ReadValueFromJson(settings, "PILIGRIM_VIDEO_PLACEMENTS", node => node.AsArray, array =>
			{
				PiligrimVideoPlacements.Clear();
				for (int i = 0; i < array.Count; ++i)
				{
					PiligrimVideoPlacements.Add(array[i].AsString.ToUpper());
				}
			});

			ReadValueFromJson(settings, "ENABLED_ADVERTISING_IDS", node => node.AsArray, array =>
			{
				EnabledAdvertisingIds.Clear();
				for (int i = 0; i < array.Count; ++i)
				{
					// Each element is converted with AsInt.
					EnabledAdvertisingIds.Add(array[i].AsInt);
				}
			});
		}

		/// <summary>
		/// These four helpers differ only in which JSONNode conversion they pass to
		/// ReadValueFromJson.
		/// </summary>
		private static void ReadIntValueFromJson(JSONNode node, string jsonKey, Action<int> setter)
		{
			ReadValueFromJson(node, jsonKey, jsonNode => jsonNode.AsInt, setter);
		}

		private static void ReadFloatValueFromJson(JSONNode node, string jsonKey, Action<float> setter)
		{
			ReadValueFromJson(node, jsonKey, jsonNode => jsonNode.AsFloat, setter);
		}

		private static void ReadBoolValueFromJson(JSONNode node, string jsonKey, Action<bool> setter)
		{
			ReadValueFromJson(node, jsonKey, jsonNode => jsonNode.AsBool, setter);
		}

		private static void ReadStringValueFromJson(JSONNode node, string jsonKey, Action<string> setter)
		{
			ReadValueFromJson(node, jsonKey, jsonNode => jsonNode.AsString, setter);
		}

		private static void ReadValueFromJson<TValueType>(JSONNode node, string jsonKey, Func<JSONNode, TValueType> getterFromJson, Action<TValueType> setter)
		{
			// The setter runs only when the indexer returns non-null for the key; the converter
			// result is passed to it unchecked.
			if (node[jsonKey] != null)
			{
				setter(getterFromJson(node[jsonKey]));
			}
		}

		/// <summary>
		/// Applies a JSON string on top of the current values and caches it. If parsing yields null
		/// or anything throws, the cache is deleted instead.
		/// </summary>
		public static void LoadDynamicSettings(string dynamicSettings)
		{
			Logger.LogFormat("GameSettings.LoadDynamicSettings '{0}'", dynamicSettings);

			try
			{
				var settings = JSONNode.Parse(dynamicSettings);
				if (settings != null)
				{
					ReadSettings(settings);
					// Saved only after ReadSettings finishes without throwing, so the cache never
					// holds a string that failed here.
					SharedData.Common.SaveString(DynamicSettingsSharedDataKey, dynamicSettings);
				}
				else
				{
					ClearDynamicSettings();
				}
			}
			catch (Exception exception)
			{
				// The exception is reported silently and the cache cleared. Values ReadSettings
				// had already applied before the failure stay in memory for this session.
				ErrorHandler.SilentReportException("Dynamic settings error", exception);
				ClearDynamicSettings();
			}
		}

		/// <summary>
		/// Deletes only the cached string; in-memory values stay until the next ReadFromFile.
		/// </summary>
		public static void ClearDynamicSettings()
		{
			Logger.Log("GameSettings.ClearDynamicSettings");
			SharedData.Common.Delete(DynamicSettingsSharedDataKey);
		}

		/// <summary>
		/// Null message or stack counts as empty text. With the default filter, message "Stale
		/// Touch Detected" lowercases to "stale touch detected", contains the entry, and returns
		/// true. An empty filter list always returns false.
		/// </summary>
		public static bool IsFilteredForReportClientError(string message, string stack)
		{
			var messageToLower = message == null ? string.Empty : message.ToLower();
			var stackToLower = stack == null ? string.Empty : stack.ToLower();
			return FilteredForReportClientErrors.Any(
				filtered => messageToLower.Contains(filtered) || stackToLower.Contains(filtered));
		}
	}
}
