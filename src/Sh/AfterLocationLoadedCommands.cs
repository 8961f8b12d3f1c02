/*
 * Defers work until a location is loaded. Do runs an action at once when the game, the server
 * connection and the location are all available, and otherwise queues it. PerformAndClear runs the
 * queue once loading finishes and then raises AfterOurLocationLoaded. The other Call methods raise
 * their events at later points in the location lifecycle.
 */
using System;
using System.Collections.Generic;
using Sh.ServerInteraction;
using Sh.Utils.Log;

namespace Sh
{
    public class AfterLocationLoadedCommands
    {
        public event Action AfterOurLocationLoaded;
        public event Action AfterAnyLocationLoaded;
        public event Action AfterLocationLoadedAndCommandPackParsed;
        public event Action BeforeLocationDestruction;
        
        private static AfterLocationLoadedCommands _instance;
        
        /// <summary>
        /// Makes the Facebook initialization in PerformAndClear happen on the first call only.
        /// </summary>
        private bool _firstPerformAndClear = true;
        private readonly List<Action> _commands = new List<Action>();

        public static AfterLocationLoadedCommands Instance => _instance ?? (_instance = new AfterLocationLoadedCommands());

        public static void Do(Action action)
        {
            // If any one of these conditions fails, the action is queued and waits for the next
            // PerformAndClear.
            if (Game.Instance == null ||
                !ServerConnector.Instance.IsOnline() ||
                Game.Instance.Location == null)
            {
                Instance.Add(action);
            }
            else
            {
                action.Invoke();
            }
        }

        public void Add(Action command)
        {
            _commands.Add(command);
        }

        public void PerformAndClear()
        {
            Main.Instance.Session.FriendsManager.RequestFriends();

            if (_firstPerformAndClear)
            {
                FacebookManager.Initialize();
                _firstPerformAndClear = false;
            }

            // A command that calls Do or Add during this loop is queued for the next call.
            List<Action> commands = new List<Action>(_commands);
            _commands.Clear();

            foreach (Action command in commands)
            {
                try
                {
                    // Each command gets its own try, so a failing command is reported and the
                    // remaining commands still run.
                    command.Invoke();
                }
                catch (Exception exs)
                {
                    ErrorHandler.SilentReportException("Exception in AfterLocationLoadedCommands", exs);
                }
            }

            // Raised after all queued commands have run, so handlers see their effects.
            AfterOurLocationLoaded?.Invoke();
        }

        public void CallAnyLocationLoadedEvent()
        {
            AfterAnyLocationLoaded?.Invoke();
        }

        public void CallCommandPackProcessedAfterLocationLoaded()
        {
            // Raised only while a location exists.
            if (AfterLocationLoadedAndCommandPackParsed != null && Game.LocationExists())
            {
                AfterLocationLoadedAndCommandPackParsed.Invoke();
            }
        }

        public void CallBeforeLocationDestroy()
        {
            BeforeLocationDestruction?.Invoke();
        }
    }
}
