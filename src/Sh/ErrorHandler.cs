/*
 * Routes log lines, exceptions and explicit error reports into one pipeline: a message is written
 * to the session log file, passed to the error displayer, and sent to the server with the current
 * game state when the message asks for it. Messages raised off the main thread are queued under a
 * lock and drained each frame by a coroutine, because processing must run on the thread recorded
 * by Init. PrintErrorToConsole raises a flag so that its own console output is not fed back in
 * through the Unity log callback. ErrorHandlerState supplies the state strings, and ErrorLogSender
 * does the upload.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Sh.ErrorHandling;
using Sh.ServerInteraction;
using Sh.Utils.ErrorHandling;
using UnityEngine;
using Logger = Sh.Utils.Log.Logger;
using Thread = System.Threading.Thread;

namespace Sh {
	internal class ErrorHandler {
		/// <summary>
		/// Created on first access by Instance; nothing resets it, so one handler serves the whole
		/// process.
		/// </summary>
		private static ErrorHandler _instance;

		private ErrorHandler() {
		}

		public static ErrorHandler Instance {
			get { return _instance ?? (_instance = new ErrorHandler()); }
		}

		public static void LogTimeInfo() {
			// The casts truncate Unity's float times to whole seconds.
			Logger.LogFormat("Time: fromStart: {0} server: {1} unity_1: {2} unity_2: {3}",
				GameTime.SecondsFromStart, GameTime.ServerTime, (int) UnityEngine.Time.unscaledTime, (int) UnityEngine.Time.realtimeSinceStartup);
		}

		/// <summary>
		/// Returns true when the device reports no network, after showing the no-network window
		/// with continue allowed; otherwise it returns false and shows nothing.
		/// </summary>
		public static bool CheckAndReportBadNetworkState() {
			if (!DeviceUtils.IsNetworkAvailable()) {
				Instance._displayer.ShowCustom(Localization.Get("LID.Errors.NoNetwork.Caption"),
					Localization.Get("LID.Errors.NoNetwork.Description"), true);
				return true;
			}
			return false;
		}

		public static void LogBypass(string text, LogType logType) {
			// Goes through Log, so a call from a background thread is queued rather than processed
			// on that thread.
			LogMessage message = LogMessage.Create(text, FileLogFlusher.GetStackTrace(), ErrorType.Unhandled, logType);
			Instance.Log(message);
		}

		public static void LogError(string debugText, Statistics.ClientErrorType errorType) {
			Instance.LogErrorInternal(debugText, errorType);
		}

		public static void LogError(string debugText, Statistics.ClientErrorType errorType, string additionalMessage) {
			try {
				// The extra text goes only to the log file, at Error level; if that write throws,
				// the failure is reported and the normal error path still runs.
				Instance._fileLogFlusher.Log(additionalMessage, string.Empty, LogType.Error);
			} catch (Exception e) {
				Instance.ReportLoggingException(e, "LogError.FileLogFlusher");
			}
			LogError(debugText, errorType);
		}

		private void LogErrorInternal(string debugText, Statistics.ClientErrorType errorType) {
			try {
				PrintErrorToConsole("Error: " + debugText);
				string stackTrace = FileLogFlusher.GetStackTrace();
				_fileLogFlusher.Log(debugText, stackTrace, LogType.Log);
				// Reported under the SilentError tag with the plain state string, and only the
				// current subsession log is attached.
				SendStringAndInfoToServer(ErrorLogSender.Tag.SilentError, errorType, debugText, stackTrace, _state.GetStateAsString(), false);
			} catch (Exception e) {
				ReportLoggingException(e, "LogErrorInternal");
			}
		}

		public void ShowCustomReloadWindow(string title, string description, bool allowContinue) {
			_displayer.ShowCustom(title, description, allowContinue);
		}

		private void PrintErrorToConsole(string s) {
			// The flag makes OnMessageInLog ignore the echo of this Debug.LogError, so the same
			// text is not logged and reported a second time.
			_logTemporaryDisabled = true;
			Debug.LogError(s);
			_logTemporaryDisabled = false;
		}

		public static void CriticalError(ErrorType errorType, string debugText) {
			Instance.PrintErrorToConsole("Critical Error: " + debugText);
			Instance.Log(LogMessage.Create(debugText, FileLogFlusher.GetStackTrace(), errorType, LogType.Exception));
		}

		public static void CriticalErrorIfLoading(ErrorType errorType, string debugText) {
			Instance.CriticalErrorIfLoadingInner(errorType, debugText);
		}

		private void CriticalErrorIfLoadingInner(ErrorType errorType, string debugText) {
			// BeforeInit, Reload, InitingLocation and LoadingBattle count as loading, and there
			// the error goes critical; in Location or Battle it is only logged silently under the
			// type's statistics id.
			if (_state.IsInLoading()) {
				CriticalError(errorType, debugText);
			} else {
				LogError(debugText, errorType.GetUniqueId());
			}
		}

		/// <summary>
		/// Must run on the main thread, since OnUnityThread compares against the thread stored
		/// here; until then _mainThread is null, so every Log call only queues its message.
		/// </summary>
		public void Init(Thread mainThread) {
			_mainThread = mainThread;
			// The coroutine also drains messages that were queued before Init.
			Main.Instance.StartCoroutine(CoroutinedProcess());
			_fileLogFlusher.StartNewSession();

			// subscribe
			Application.logMessageReceivedThreaded += OnMessageInLog;
			AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
			// Dispose sets this back to null, and ProcessOnMainThread then skips the UI step.
			_loggerToUi = new EmptyLoggerToUi();
		}

		public ErrorHandlerState GetState() {
			return _state;
		}

		[Obsolete("Legacy method. For logging and statistics use SilentReportException. For report and display window use CriticalError")]
		public static void ReportExceptionLegacy(string text, Exception exception) {
			ReportException(text, exception, false);
		}

		public static void SilentReportException(string text, Exception exception) {
			ReportException(text, exception, true);
		}

		private static void ReportException(string text, Exception exception, bool silent) {
			Instance.PrintErrorToConsole($"Exception: {text} : {exception}");
			// Unlike CriticalError this uses the exception's own stack trace; silent reports get
			// SilentReportHandledException and the legacy path gets Unhandled.
			Instance.Log(LogMessage.Create(text + ": " + exception.Message, exception.StackTrace,
				silent ? ErrorType.SilentReportHandledException : ErrorType.Unhandled, LogType.Exception));
		}

		private void OnUnhandledException(object sender, UnhandledExceptionEventArgs args) {
			var e = args.ExceptionObject as Exception;
			// ExceptionObject need not be an Exception; if it is not, its string form is logged
			// with the current stack trace instead.
			LogMessage message = e != null ? LogMessage.Create("(UNHANDLED): " + e.Message, e.StackTrace, ErrorType.Unhandled, LogType.Exception)
				: LogMessage.Create("(UNHANDLED_): " + args.ExceptionObject, FileLogFlusher.GetStackTrace(), ErrorType.Unhandled, LogType.Exception);
			Log(message);
		}

		private void OnMessageInLog(string logMessage, string stackTrace, LogType logType) {
			if (_logTemporaryDisabled) {
				return;
			}
			LogMessage message = LogMessage.Create(logMessage, stackTrace, ErrorType.Unhandled, logType);
			// Exceptions keep the trace Unity supplies; other messages that will be reported get
			// the trace from FileLogFlusher.GetStackTrace instead.
			if (logType != LogType.Exception && message.ShouldSendReportToServer()) {
				message.ReplaceStackTrace(FileLogFlusher.GetStackTrace());
			}
			Log(message);
		}

		private void Log(LogMessage message) {
			// Off the main thread the message is only marked and queued; CoroutinedProcess handles
			// it on a later frame.
			if (!OnUnityThread()) {
				message.SetOnOtherThread();
				lock (_messagesFromOtherThreads) {
					_messagesFromOtherThreads.Enqueue(message);
				}
				return;
			}
			ProcessOnMainThread(message);
		}

		private void ProcessOnMainThread(LogMessage message) {
			// Separate try blocks, so a failing file write does not stop display, the server
			// report or UI logging.
			try {
				_fileLogFlusher.Log(message.Message, message.StackTrace, message.GetLogType());
			} catch (Exception e) {
				ReportLoggingException(e, "ProcessOnMainThread.Log");
			}

			try {
				_displayer.ProcessMessage(message, _state);

				if (message.ShouldSendReportToServer()) {
					// Flushed first because the send that follows reads the session log through
					// the same flusher.
					_fileLogFlusher.Flush();
					SendStringAndInfoToServer(message.GetTagForStatistics(), message.GetErrorType().GetUniqueId(), message.Message,
						message.StackTrace, _state.GenerateErrorId(message.GetErrorType()), false);
				}
				if (_loggerToUi != null) {
					_loggerToUi.Log(message);
				}
			} catch (Exception e) {
				ReportLoggingException(e, "ProcessOnMainThread.Display");
			}
		}

		private void ReportLoggingException(Exception exception, string methodName) {
			// At most 20 internal failures are reported; the counter is never reset, so later ones
			// are dropped without a trace.
			if (_internalExceptionsCount >= 20) {
				return;
			}
			_internalExceptionsCount++;
			try {
				// do not use logger here to prevent recursive logging
				Statistics.ClientError(Statistics.ClientErrorType.LoggerException);
				PrintErrorToConsole($"ErrorHandler.ReportLogException {methodName} {exception.Message} {exception.StackTrace}");
			} catch (Exception) {
			}
		}

		private IEnumerator CoroutinedProcess() {
			while (true) {
				while (true) {
					LogMessage pending;
					// The lock is held only to check and dequeue; processing runs outside it so
					// enqueueing threads are not blocked, and the inner loop empties the queue
					// before yielding for one frame.
					lock (_messagesFromOtherThreads) {
						if (_messagesFromOtherThreads.Count == 0) {
							break;
						}
						pending = _messagesFromOtherThreads.Dequeue();
					}
					ProcessOnMainThread(pending);
				}
				yield return null;
			}
		}

		public void ManualSendLogToServer() {
			// Manual and battle-test sends pass error type 0 and fullLog true, so they attach the
			// log of all sessions rather than just the current subsession.
			SendStringAndInfoToServer(ErrorLogSender.Tag.ManualLog, 0, "Manual send log", string.Empty, _state.GetStateAsString(), true);
		}

		public void BattleTestSendLogToServer() {
			SendStringAndInfoToServer(ErrorLogSender.Tag.BattleTest, 0, "BattleTest", string.Empty, _state.GetStateAsString(), true);
		}

		private void SendStringAndInfoToServer(ErrorLogSender.Tag tag, Statistics.ClientErrorType errorType, string message, string stacktrace, string state, bool fullLog) {
			string logStr;
			try {
				logStr = fullLog ? _fileLogFlusher.GetFullSessionsLog() : _fileLogFlusher.GetSubsessionLog();
			} catch (Exception e) {
				ReportLoggingException(e, "SendStringAndInfoToServer.GetSessionLog");
				// If the log cannot be read, the exception text is sent in its place so the report
				// still goes out.
				logStr = e.Message + " " + e.StackTrace;
			}
			try {
				_logSender.Send(tag, errorType, message, stacktrace, state, logStr);
			} catch (Exception e) {
				ReportLoggingException(e, "SendStringAndInfoToServer.Send");
			}
		}

		public void Save() {
			try {
				_fileLogFlusher.Flush();
			} catch (Exception e) {
				ReportLoggingException(e, "Save");
			}
		}

		private bool OnUnityThread() {
			// Compares against the stored thread; returns false before Init.
			return Thread.CurrentThread.Equals(_mainThread);
		}

		public void StartSubsession() {
			_fileLogFlusher.StartSubsession();
			// A new subsession also resets the sender's cap of 20 reports.
			_logSender.ResetSentCount();
		}

		public void Dispose() {
			_loggerToUi = null;
		}

		public ErrorLogSender LogSender {
			get { return _logSender; }
		}

		private readonly ErrorDisplayer _displayer = new ErrorDisplayer();
		private readonly FileLogFlusher _fileLogFlusher = new FileLogFlusher();
		private readonly ErrorLogSender _logSender = new ErrorLogSender();
		private readonly ErrorHandlerState _state = new ErrorHandlerState();
		/// <summary>
		/// Filled from any thread and drained by CoroutinedProcess; both accesses take a lock on
		/// the queue itself.
		/// </summary>
		private readonly Queue<LogMessage> _messagesFromOtherThreads = new Queue<LogMessage>();
		private ILoggerToUi _loggerToUi;

		private Thread _mainThread;
		private bool _logTemporaryDisabled;
		private int _internalExceptionsCount;
	}
}
