/*
 * Buffers log lines in memory and appends them to the current log file on Flush; every read
 * flushes first, so the file holds all that was logged. StartNewSession must run before the rest:
 * it creates the folder, copies the last run's log to the previous file and empties the current
 * one. A subsession is remembered as a byte offset into the current file, taken at
 * StartSubsession.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;

namespace Sh.Utils.ErrorHandling
{
    /// <summary>
    /// Keeps the game's log in a file under the persistent data path; the log of the previous
    /// run is kept beside it. A subsession is the part of the log since the last
    /// StartSubsession.
    /// </summary>
    public class FileLogFlusher
    {
        private const string CurrentFileName = "log.txt";
        private const string PreviousFileName = "log_previous.txt";

        private readonly StringBuilder _pending = new StringBuilder();
        private long _subsessionStart;

        private static string CurrentPath => Path.Combine(Application.persistentDataPath, CurrentFileName);
        private static string PreviousPath => Path.Combine(Application.persistentDataPath, PreviousFileName);

        public void StartNewSession()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            if (File.Exists(CurrentPath))
            {
                // The copy overwrites the older previous log, so only one past run is kept.
                File.Copy(CurrentPath, PreviousPath, true);
            }

            File.WriteAllText(CurrentPath, string.Empty);
            _pending.Clear();
            _subsessionStart = 0;
        }

        public void StartSubsession()
        {
            Flush();
            // Flushing before reading the length puts everything logged so far before the offset.
            // For example, a 1200-byte file makes the subsession start at byte 1200.
            _subsessionStart = new FileInfo(CurrentPath).Length;
        }

        public void Log(string message, string stackTrace, LogType logType)
        {
            // Each entry is the UTC time, the level and the message. A stack trace follows only
            // for errors and exceptions that have one.
            _pending.Append(DateTime.UtcNow.ToString("HH:mm:ss.fff")).Append(' ').Append(logType).Append(": ").AppendLine(message);
            if ((logType == LogType.Exception || logType == LogType.Error) && !string.IsNullOrEmpty(stackTrace))
            {
                _pending.AppendLine(stackTrace);
            }
        }

        public void Flush()
        {
            if (_pending.Length == 0)
            {
                return;
            }

            File.AppendAllText(CurrentPath, _pending.ToString());
            _pending.Clear();
        }

        public string GetSubsessionLog()
        {
            Flush();
            using (FileStream stream = File.OpenRead(CurrentPath))
            {
                stream.Seek(_subsessionStart, SeekOrigin.Begin);
                // Reading from the saved offset returns only what was appended since
                // StartSubsession.
                return new StreamReader(stream).ReadToEnd();
            }
        }

        public string GetFullSessionsLog()
        {
            Flush();
            string previous = File.Exists(PreviousPath) ? File.ReadAllText(PreviousPath) : string.Empty;
            // The previous run comes first, so the result reads in time order.
            return previous + File.ReadAllText(CurrentPath);
        }

        public static string GetStackTrace()
        {
            return Environment.StackTrace;
        }
    }
}
