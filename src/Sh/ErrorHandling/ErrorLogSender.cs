/*
 * Builds error reports as JSON that also carry player, account, build, device and time data. Each
 * report is deflate-compressed and posted to the game server's client_errors endpoint. Send counts
 * reports against a cap of 20, which ResetSentCount clears, and hands each accepted payload to a
 * TimedQueue. The queue runs the sends one at a time, 0.3 seconds apart, and keeps at most five
 * waiting. SendImmediatelyAndWithoutChecks skips both the cap and the queue.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Ionic.Zlib;
using Sh.ServerInteraction;
using Sh.Utils.Log;
using UnityEngine;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.ErrorHandling {
	public class ErrorLogSender {
		public enum Tag {
			Invalid = 1,
			ErrorFromLog = 2,
			CriticalError = 3,
			ManualLog = 4,
			SilentError = 5,
			Questionnaire = 7,
			BattleTest = 8,
			PerformanceSnapshot = 9,
			SilentReportHandledException = 10
		}

		public void Send(Tag tag, Statistics.ClientErrorType errorType, string message, string stacktrace, string state, string fullLog) {
			// With SendErrorMetricAlways set, the metric is counted at once, even for reports
			// dropped by the cap; otherwise it is counted only when the queued send actually runs.
			if (GameSettings.SendErrorMetricAlways) {
				Statistics.ClientError(errorType);
			}
			if (_messagesSentToServer >= GetMaxSentToServerLogsCount()) {
				Logger.Log("ErrorHandler.SendLogToServer already sent too much errors (" + _messagesSentToServer + ")");
				return;
			}
			// Counted when accepted, so reports that the queue's length limit later drops still
			// use up the cap.
			_messagesSentToServer++;

			try {
				var data = new SendToServerData();
				data.AutoFill();
				data.tag = tag;
				data.errorType = (int) errorType;
				data.message = ProcessMessage(message, errorType);
				data.stacktrace = stacktrace;
				data.fullLog = fullLog;
				data.state = state;

				// Serialized now, so the payload holds the state at the moment of the error rather
				// than when the queue reaches it.
				string jsonData = JsonUtility.ToJson(data);
				// to prevent flooding, add message to queue with delay
				_timedQueue.Add(() => {
					if (!GameSettings.SendErrorMetricAlways) {
						Statistics.ClientError(errorType);
					}
					SendStringToServer(jsonData);
				});
			} catch (Exception e) {
				Logger.Log("Exception in ErrorLogSender.send: " + e);
			}
		}

		public void SendImmediatelyAndWithoutChecks(Tag tag, Statistics.ClientErrorType errorType, string message, string stacktrace, string state, string fullLog) {
			var data = new SendToServerData();
			data.AutoFill();
			data.tag = tag;
			data.errorType = (int) errorType;
			data.message = ProcessMessage(message, errorType);
			data.stacktrace = stacktrace;
			data.fullLog = fullLog;
			data.state = state;

			string jsonData = JsonUtility.ToJson(data);
			SendStringToServer(jsonData);
		}

		private static string ProcessMessage(string message, Statistics.ClientErrorType errorType) {
			// Removes every "rnd=" followed by digits: "load failed rnd=4821 here" becomes "load
			// failed  here".
			const string regexForAntivirusChanges = @"rnd=\d+";
			var r = new Regex(regexForAntivirusChanges);
			string processedMessage = r.Replace(message, string.Empty);

			if (errorType == Statistics.ClientErrorType.ServerError) {
				// For server errors every run of digits is masked as well: "code 500 id 42"
				// becomes "code XXX id XXX".
				r = new Regex("[0-9]+");
				processedMessage = r.Replace(processedMessage, "XXX");
			}
			return processedMessage;
		}

		private void SendStringToServer(string log) {
			var encoding = new System.Text.UTF8Encoding();
			byte[] bytes = encoding.GetBytes(log);
			// Compressed with DeflateStream; the Content-Encoding header set below announces this
			// to the server.
			bytes = DeflateStream.CompressBuffer(bytes);

			var command = new HttpCommand(GetUrl(), OnSendSuccess, null, OnSendFailed,
				1, bytes, HttpCommandTimeoutType.NotCompletedInLongTime);

			command.SetSilentErrors(true);
			command.SetHeader("Content-Type", "text/json");
			command.SetHeader("Content-Encoding", "deflate");
			command.AddRandomToUrl();
			command.Start();
		}

		private void OnSendSuccess(byte[] response) {
			Logger.Log("ErrorLogSender: success");
		}

		private void OnSendFailed(string error) {
			Logger.Warning("ErrorLogSender: error : " + error);
		}

		private static string GetUrl() {
			return GameSettings.GameUrls.ServerUrl + "/client_errors";
		}

		private int GetMaxSentToServerLogsCount() {
			return 20;
		}

		public void ResetSentCount() {
			_messagesSentToServer = 0;
		}

		/// <summary>
		/// Runs queued sends one per 0.3 seconds through a coroutine that is started on demand.
		/// </summary>
		private class TimedQueue {
			public TimedQueue() {
			}

			public void Add(Action onSendAction) {
				// Example: seven sends added in one frame. The first Add starts Work, which runs
				// send 1 at once because a coroutine runs to its first yield inside
				// StartCoroutine. Sends 2 to 6 fill the list to five, and send 7 makes six, so
				// send 2 is dropped and sends 3 to 7 follow 0.3 seconds apart.
				_queue.Add(onSendAction);
				while (_queue.Count > MaxQueueLength) {
					Logger.Log("ErrorLogSender.TimedQueue too long queue");
					_queue.RemoveAt(0);
				}
				if (!_started) {
					_started = true;
					Main.Instance.StartCoroutine(Work());
				}
			}

			private IEnumerator Work() {
				while (_queue.Count > 0) {
					Logger.Log("ErrorLogSender.TimedQueue processing delayed message. left: " + (_queue.Count - 1));
					_queue[0].Invoke();
					_queue.RemoveAt(0);
					yield return new WaitForSeconds(DelayInSeconds);
				}
				// Cleared once the list is empty, so the next Add starts a fresh coroutine.
				_started = false;
			}

			private const int MaxQueueLength = 5;
			private const float DelayInSeconds = 0.3f;
			private bool _started;
			private readonly List<Action> _queue = new List<Action>();
		}

		/// <summary>
		/// The public fields are what JsonUtility serializes, and their names are the JSON keys, so
		/// renaming a field changes the payload.
		/// </summary>
		public class SendToServerData {
			public SendToServerData() {
			}

			public void AutoFill() {
				playerId = Game.Id;
				deviceId = MRGSWrapper.GetDeviceId();
				currentAccountId = AccountsManager.Instance.CurrentAccount.Identifier;
				currentAccountAlias = AccountsManager.Instance.CurrentAccount.Alias;
				currentAccountType = AccountsManager.Instance.CurrentAccount.Type.ToString();
				build = BuildVersion.Version;
				buildNumber = BuildVersion.JenkinsBuildNumber;
				buildRevision = BuildVersion.Revision;
				platform = DeviceUtils.Platform();
				// Falls back to "NA" when Main.Instance is missing; playerName does the same when
				// there is no session or the owner's name is empty.
				resourcesVersion = Main.Instance != null ? Main.Instance.ResourcesVersions.GetLastVersion() : "NA";
				serverTime = GameTime.ServerTime;
				clientTime = GameTime.Utc;
				secondsFromStart = GameTime.SecondsFromStart;
				isOnline = ServerConnector.Instance.IsOnline();
				playerName = Main.Instance != null && Main.Instance.Session != null && !string.IsNullOrEmpty(Main.Instance.Session.Owner.Name) ? Main.Instance.Session.Owner.Name : "NA";
				deviceModel = SystemInfo.deviceModel;
				operatingSystem = SystemInfo.operatingSystem;
				internetReachability = Application.internetReachability.ToString();
			}

			public Tag tag = Tag.Invalid;

			public int errorType;

			public string message;
			public string stacktrace;
			public string fullLog;

			public int playerId;
			public string playerName;
			public string deviceId;

			public string currentAccountId;
			public string currentAccountAlias;
			public string currentAccountType;

			public string build;
			public int buildNumber;
			public string buildRevision;
			public string platform;
			public string resourcesVersion;
			public string state;

			public int serverTime;
			public int clientTime;
			public int secondsFromStart;
			public bool isOnline;

			public string internetReachability;
			public string deviceModel;
			public string operatingSystem;
		}

		private readonly TimedQueue _timedQueue = new TimedQueue();
		private int _messagesSentToServer;
	}
}
