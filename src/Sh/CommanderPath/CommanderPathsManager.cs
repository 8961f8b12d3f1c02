/*
 * Keeps one controller per commander path id while festival content for that path is running, and
 * answers the festival system's content-provider callbacks for it. Start and End callbacks add or
 * remove a controller in both a dictionary and a list, so lookups go by id and per-tick updates
 * walk the list. Location load and destruction events attach or detach a room-construction
 * handler, and a finished throne room is passed on to every live controller. Ending a path also
 * clears its rewards-shown flag from account-dependent shared data.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Sh.Festivals;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Utils.Log;

namespace Sh.CommanderPath {
    public class CommanderPathsManager : IFestivalContentProvider {
        /// <summary>
        /// Controllers by commander path id. Start and End keep this dictionary in step with the
        /// list below, so both always hold the same controllers.
        /// </summary>
        private readonly Dictionary<int, CommanderPathController> _commanderPaths = new Dictionary<int, CommanderPathController>();
        /// <summary>
        /// The same controllers as the dictionary, kept in insertion order so UpdateGameTime can
        /// walk them by index.
        /// </summary>
        private readonly List<CommanderPathController> _commanderPathsList = new List<CommanderPathController>();
        private static string _commanderPathRewardsShownKey = "CommanderPathRewardsShown";

        /// <summary>
        /// These handlers stay attached until Dispose removes them with equal delegates.
        /// </summary>
        public CommanderPathsManager() {
            AfterLocationLoadedCommands.Instance.AfterOurLocationLoaded += new Action(OnLocationCreated);
            AfterLocationLoadedCommands.Instance.BeforeLocationDestruction += new Action(OnBeforeLocationDestroyed);
        }

        /// <summary>
        /// Builds the per-path shared-data key: for id 7 the result is
        /// "CommanderPathRewardsShown.7".
        /// </summary>
        public static string GetCommanderPathRewardsShownKey(int commanderPathId) {
            return string.Format("{0}.{1}", _commanderPathRewardsShownKey, commanderPathId);
        }

        /// <summary>
        /// A second start for an id that already has a controller is ignored, so the first
        /// controller keeps its festivalId and endTime.
        /// </summary>
        public void StartFestivalContent(FestivalContent festivalContent, int festivalId, int startTime, int endTime) {
            CommanderPathFestivalContent extension = festivalContent.GetExtension<CommanderPathFestivalContent>(CommanderPathFestivalContent.Ext);
            if (_commanderPaths.ContainsKey(extension.CommanderPathId)) {
                return;
            }
            CommanderPathController commanderPathController = new CommanderPathController(extension.CommanderPathId, festivalId, endTime);
            _commanderPaths.Add(extension.CommanderPathId, commanderPathController);
            _commanderPathsList.Add(commanderPathController);
        }

        /// <summary>
        /// Only logs an error; nothing about the path changes.
        /// </summary>
        public void SwitchOffByTime(FestivalContent festivalContent, int festivalId) {
            Logger.Error("not supported");
        }

        /// <summary>
        /// An end for an unknown id does nothing. Otherwise the controller gets OnFestivalEnd
        /// before it leaves both collections, and then the rewards-shown flag for that id is
        /// deleted.
        /// </summary>
        public void EndFestivalContent(FestivalContent festivalContent, int festivalId) {
            CommanderPathFestivalContent extension = festivalContent.GetExtension<CommanderPathFestivalContent>(CommanderPathFestivalContent.Ext);
            if (!_commanderPaths.ContainsKey(extension.CommanderPathId)) {
                return;
            }
            CommanderPathController commanderPathController = _commanderPaths[extension.CommanderPathId];
            commanderPathController.OnFestivalEnd();
            _commanderPaths.Remove(extension.CommanderPathId);
            _commanderPathsList.Remove(commanderPathController);
            string commanderPathRewardsShownKey = GetCommanderPathRewardsShownKey(extension.CommanderPathId);
            if (SharedData.AccountDependent.Contains(commanderPathRewardsShownKey)) {
                SharedData.AccountDependent.Delete(commanderPathRewardsShownKey);
            }
        }

        /// <summary>
        /// Advances every live controller once per call, in the order the controllers were started.
        /// </summary>
        public void UpdateGameTime() {
            for (int i = 0; i < _commanderPathsList.Count; i++) {
                CommanderPathController commanderPathController = _commanderPathsList[i];
                commanderPathController.UpdateGameTime();
            }
        }

        /// <summary>
        /// Returns false when the state has no commander path extension or no controller exists for
        /// its id.
        /// </summary>
        public bool ContentApplicableFor(FestivalContentState state) {
            FestivalCommanderPathState extension = state.GetExtension<FestivalCommanderPathState>(FestivalCommanderPathState.Ext);
            return extension != null && HasCommanderPath(extension.CommanderPathId);
        }

        /// <summary>
        /// Depends on ContentApplicableFor having returned true for this state, because
        /// GetCommanderPath returns null for an unknown id.
        /// </summary>
        public void UpdateFromState(FestivalContentState state, FestivalContent data, int festivalId) {
            FestivalCommanderPathState extension = state.GetExtension<FestivalCommanderPathState>(FestivalCommanderPathState.Ext);
            GetCommanderPath(extension.CommanderPathId).UpdateState(extension);
        }

        /// <summary>
        /// Takes the switch-off offset from the first bound currency-drop provider. With none
        /// bound, it logs and leaves the controller unchanged.
        /// </summary>
        public void BindAfterInit(FestivalContent festivalContent, IFestivalContentBinderContext context, int festivalId) {
            ReadOnlyCollection<KeyValuePair<FestivalContentCurrencyDropProvider, FestivalContent>> contentProviders = context.GetContentProviders<FestivalContentCurrencyDropProvider>(FestivalContentType.CURRENCY_DROP);
            if (contentProviders.Count == 0) {
                Logger.ErrorFormat("Was expected one CurrencyDrop in CommanderPath festival, but actual value: {0}!", contentProviders.Count);
                return;
            }
            int switchOffSecondsFromEnd = contentProviders[0].Value.SwitchOffSecondsFromEnd;
            int commanderPathId = festivalContent.GetExtension<CommanderPathFestivalContent>(CommanderPathFestivalContent.Ext).CommanderPathId;
            GetCommanderPath(commanderPathId).SetCurrencyDropSwithOffSeconds(switchOffSecondsFromEnd);
        }

        public void AfterFestivalInited(FestivalContent festivalContent, IFestivalContentBinderContext context) {
        }

        /// <summary>
        /// Also runs the location-destroyed handler, so a room handler attached for a still-loaded
        /// location is removed.
        /// </summary>
        public void Dispose() {
            AfterLocationLoadedCommands.Instance.AfterOurLocationLoaded -= new Action(OnLocationCreated);
            AfterLocationLoadedCommands.Instance.BeforeLocationDestruction -= new Action(OnBeforeLocationDestroyed);
            OnBeforeLocationDestroyed();
        }

        /// <summary>
        /// Logs and returns null for an unknown id, so callers must be able to handle null.
        /// </summary>
        public CommanderPathController GetCommanderPath(int id) {
            if (HasCommanderPath(id)) {
                return _commanderPaths[id];
            }
            Logger.Error("Can't find commanderPath controller with id " + id);
            return null;
        }

        private bool HasCommanderPath(int id) {
            return _commanderPaths.ContainsKey(id);
        }

        /// <summary>
        /// The room handler is attached only when the loaded location is our own normal one. The
        /// destroy handler checks the same condition, so the two stay paired.
        /// </summary>
        private void OnLocationCreated() {
            if (Game.IsOurNormalLocation()) {
                Game.Instance.Location.Rooms.OnRoomConstructionComplete += new Action<Rooms.RoomBase>(OnRoomConstructionComplete);
            }
        }

        private void OnBeforeLocationDestroyed() {
            if (Game.IsOurNormalLocation()) {
                Game.Instance.Location.Rooms.OnRoomConstructionComplete -= new Action<Rooms.RoomBase>(OnRoomConstructionComplete);
            }
        }

        /// <summary>
        /// Only a completed throne room counts. Every live controller is notified, whatever path it
        /// belongs to.
        /// </summary>
        private void OnRoomConstructionComplete(Rooms.RoomBase room) {
            if (room.Room.Type != Room.Types.Type.THRONE) {
                return;
            }
            foreach (KeyValuePair<int, CommanderPathController> keyValuePair in _commanderPaths) {
                keyValuePair.Value.OnThroneRoomUpgraded();
            }
        }
    }
}
