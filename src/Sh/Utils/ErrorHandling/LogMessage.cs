using Sh.ErrorHandling;
using UnityEngine;

namespace Sh.Utils.ErrorHandling
{
    /// <summary>
    /// One message of the game's log on its way to the log file, the error display and the
    /// server's error reports.
    /// </summary>
    public class LogMessage
    {
        private readonly ErrorType _errorType;
        private readonly LogType _logType;
        private bool _fromOtherThread;

        private LogMessage(string message, string stackTrace, ErrorType errorType, LogType logType)
        {
            Message = message;
            StackTrace = stackTrace;
            _errorType = errorType;
            _logType = logType;
        }

        public string Message { get; private set; }
        public string StackTrace { get; private set; }

        public static LogMessage Create(string message, string stackTrace, ErrorType errorType, LogType logType)
        {
            return new LogMessage(message, stackTrace, errorType, logType);
        }

        public ErrorType GetErrorType()
        {
            return _errorType;
        }

        public LogType GetLogType()
        {
            return _logType;
        }

        public ErrorLogSender.Tag GetTagForStatistics()
        {
            return _errorType.GetTagForStatistics();
        }

        /// <summary>
        /// Errors and exceptions are reported, unless the settings turn reports off.
        /// </summary>
        public bool ShouldSendReportToServer()
        {
            return !GameSettings.DontSendClientErrors && (_logType == LogType.Error || _logType == LogType.Exception || _logType == LogType.Assert);
        }

        public void ReplaceStackTrace(string stackTrace)
        {
            StackTrace = stackTrace;
        }

        public void SetOnOtherThread()
        {
            _fromOtherThread = true;
        }
    }
}
