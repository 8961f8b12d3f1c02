/*
 * Keeps the client-side state of one clan war map: points, clans, squads, participants, battles
 * per point, per-clan squad counts and the final score result, each keyed by integer id.
 * InitActive or InitFinished fills the dictionaries from a full state snapshot. UpdateFromServer
 * then applies incremental changes to them, and each of these paths ends by raising OnUpdate.
 * Assigning the private Editor property decides whether the local player holds the edit lock and
 * raises OnEditorModeChanged. While editing, an edit manager receives the same squad and point
 * dictionaries, and StopEditing clears it again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Sh.ServerInteraction;
using Sh.Utils.Log;

namespace Sh.Clans.ClanWars.MapInfo
{
    public class ClanWarMapInfo
    {
        /// <summary>
        /// Raised after a full init, after a non-null change set is parsed, and after UpdateUnits.
        /// Editor changes alone raise only OnEditorModeChanged.
        /// </summary>
        public event Action OnUpdate;
        /// <summary>
        /// Fires on every assignment to Editor, even when the value did not change, for example
        /// null replaced by null.
        /// </summary>
        public event Action OnEditorModeChanged;
        private long _clanWarId;
        
        /// <summary>
        /// Keyed by character id, as InitSquads and ChangeSquads use squad.CharacterId. A squad
        /// whose PointId is -1 is treated as off the map by SquadOnMap.
        /// </summary>
        private readonly Dictionary<int, ClanWarSquadInfo> _squads;
        private readonly Dictionary<int, Character> _participants;
        public Dictionary<int, Character> Participants => _participants;
        private readonly Dictionary<int, IClanData> _clans;
        public Dictionary<int, IClanData> Clans => _clans;
        private readonly Dictionary<int, ClanWarPointInfo> _points;
        public Dictionary<int, ClanWarPointInfo> Points => _points;
        /// <summary>
        /// Keyed by point id. Each list holds at most one wrapper per combination of participants
        /// and start time.
        /// </summary>
        private readonly Dictionary<int, List<ClanWarBattleWrapper>> _battles;
        /// <summary>
        /// Overwritten by each init and server update; nothing in this class compares it.
        /// </summary>
        private int _version;
        
        private ClanWarMapEditManager _editorChanges;        
        private ClanWarMapEditor _editor;
        private ClanWarScoresResult _clanWarResult;
        /// <summary>
        /// Set only from the finished state. When present, HasUnitsForCharacter answers from it
        /// alone.
        /// </summary>
        private int? _mySquadPointId;
        private bool _isLoaded;
        
        /// <summary>
        /// Replaced as a whole on each update. It can hold several entries for one clan, which
        /// GetClanSquadsCount sums.
        /// </summary>
        private readonly List<ClanSquadsCount> _clanSquadsCount;        

        public ClanWarMapInfo(long id)
        {
            _clanWarId = id;
            _points = new Dictionary<int, ClanWarPointInfo>();
            _participants = new Dictionary<int, Character>();
            _squads = new Dictionary<int, ClanWarSquadInfo>();
            _clans = new Dictionary<int, IClanData>();
            _battles = new Dictionary<int, List<ClanWarBattleWrapper>>();
            _clanSquadsCount = new List<ClanSquadsCount>();
        }

        public int Version => _version;
        public long ClanWarId => _clanWarId;
        public ClanWarScoresResult ScoresResult => _clanWarResult;

        /// <summary>
        /// A lock owned by the current player (Game.Id) is kept only if the player has map edit
        /// rights; otherwise it becomes null. A null lock, or one held by another character, is
        /// stored unchanged.
        /// </summary>
        private ClanWarMapEditor Editor
        {
            get => _editor;
            set
            {
                if (value != null && value.CharacterId == Game.Id)
                {
                    if (Main.Instance.Session.ClanManager.ClanWars.PlayerHasRightsToEditMap())
                    {
                        _editor = value;
                    }
                    else
                    {
                        _editor = null;
                    }
                }
                else
                {
                    _editor = value;
                }

                DispatchEditorModeChanged();
            }
        }

        public ClanWarMapEditManager EditorChanges
        {
            // Created on first access and reused afterwards; StopEditing clears it but does not
            // replace it.
            get { return _editorChanges ?? (_editorChanges = new ClanWarMapEditManager()); }
        }

        /// <summary>
        /// If the snapshot belongs to another war, the method logs and returns before showing the
        /// result message or touching any state.
        /// </summary>
        public void InitActive(ClanWarState state, int version, ClanWarMapEditor editor, ClanWarsOperationResult result)
        {
            if (_clanWarId != state.ClanWarId)
            {
                Sh.Utils.Log.Logger.Error("ClanWarId doesn't match with serialized!");
                return;
            }

            ParseClanWarOperationResult(result);

            _version = version;
            // Editor is set before InitInner so EditingNow is already correct. SetMap runs after
            // InitInner, so the squads and points handed to the edit manager already hold the
            // snapshot.
            Editor = editor;
            InitInner(state);
            if (EditingNow)
            {
                EditorChanges.SetMap(new EditableClanWarMapInfo(_squads, _points), StopEditing);
            }
        }

        /// <summary>
        /// Unlike InitActive, there is no war id check, no result message and no editor lock.
        /// </summary>
        public void InitFinished(ClanWarState state)
        {
            InitInner(state);
        }

        /// <summary>
        /// Dictionary.Add throws on a repeated id, including ids left from an earlier init without
        /// Reset. A character listed in both the editor and the battle squad lists would also
        /// throw.
        /// </summary>
        private void InitInner(ClanWarState state)
        {
            foreach (var point in state.PointsList)
            {
                _points.Add(point.Id, new ClanWarPointInfo(point, this));
            }

            foreach (var clan in state.ClansList)
            {
                _clans.Add(clan.Id, new ClanData(clan));
            }

            if (state.HasEditorState)
            {
                foreach (var participant in state.EditorState.ClanWarParticipantsList)
                {
                    _participants.Add(participant.Id, participant);
                }

                InitSquads(state.EditorState.SquadsList);
            }

            // InitBattles clears first. When both the battle and finished states are present, the
            // finished battles replace the battle-state ones.
            if (state.HasBattleState)
            {
                InitSquads(state.BattleState.SquadsList);
                InitBattles(state.BattleState.BattlesList);
                InitClansInPoints(state.BattleState.ClanSquadsInfo.ClansInPointsList);
                InitClanSquadsCount(state.BattleState.ClanSquadsInfo.ClanSquadsCountList);
            }

            if (state.HasFinishedState)
            {
                InitBattles(state.FinishedState.BattlesList);
                _clanWarResult = state.FinishedState.Result;
                if (state.FinishedState.HasMySquadPointId)
                {
                    _mySquadPointId = state.FinishedState.MySquadPointId;
                }
            }

            // Set only after every step above has completed; an exception earlier leaves the map
            // marked as not loaded.
            _isLoaded = true;
            Update();
        }

        /// <summary>
        /// Point ids not present in _points are logged and skipped; the other entries still apply.
        /// </summary>
        private void InitClansInPoints(IEnumerable<ClansInPoint> clansInPoints)
        {
            foreach (var clansInPoint in clansInPoints)
            {
                if (_points.ContainsKey(clansInPoint.PointId))
                {
                    var point = _points[clansInPoint.PointId];
                    point.SetClansInPoint(clansInPoint.ClanIdsList);
                }
                else
                {
                    Sh.Utils.Log.Logger.Error("can't find point with id " + clansInPoint.PointId);
                }
            }
        }
        
        /// <summary>
        /// Replaces the contents entirely. ParseChanges does not call this with an empty list, so
        /// an empty update keeps the old counts.
        /// </summary>
        private void InitClanSquadsCount(ReadOnlyCollection<ClanSquadsCount> value)
        {
            _clanSquadsCount.Clear();
            _clanSquadsCount.AddRange(value);
        }

        /// <summary>
        /// Clears every point's battles first, so a point missing from the input ends up with none.
        /// Example: infos (A,B,100), (A,B,100), (A,B,200) give two wrappers.
        /// </summary>
        private void InitBattles(IEnumerable<ClanWarBattle> battles)
        {
            _battles.Clear();
            foreach (var battle in battles)
            {
                var list = new List<ClanWarBattleWrapper>();

                foreach (var battleInfo in battle.BattleInfosList)
                {
                    if (list.Any(item =>
                            item.Participant1 == battleInfo.Participant1 && item.Participant2 == battleInfo.Participant2 &&
                            item.StartTime == battleInfo.StartTime))
                    {
                        continue;
                    }

                    list.Add(new ClanWarBattleWrapper(battleInfo));
                }

                // Add throws if one point id appears twice in the same input.
                _battles.Add(battle.PointId, list);
            }
        }

        private void InitSquads(IEnumerable<ClanWarSquad> squads)
        {
            foreach (var squad in squads)
            {
                _squads.Add(squad.CharacterId, new ClanWarSquadInfo(squad));
            }
        }

        private void Update()
        {
            if (OnUpdate != null)
            {
                OnUpdate.Invoke();
            }
        }

        /// <summary>
        /// The result message and version are applied before the id check. On a mismatch the
        /// version still changes, but the changes and the editor lock are not applied.
        /// </summary>
        public void UpdateFromServer(ClanWarStateChanges changes, int version, ClanWarMapEditor locker, ClanWarsOperationResult result)
        {
            ParseClanWarOperationResult(result);

            _version = version;
            // With null changes, only the version and editor are updated, and OnUpdate is not
            // raised.
            if (changes != null)
            {
                if (_clanWarId != changes.ClanWarId)
                {
                    Sh.Utils.Log.Logger.Error("ClanWarId doesn't match with serialized!");
                    return;
                }

                ParseChanges(changes);
            }

            Editor = locker;
        }

        /// <summary>
        /// Battles from changes are merged into existing lists rather than replacing them, unlike
        /// during init.
        /// </summary>
        private void ParseChanges(ClanWarStateChanges changes)
        {
            if (!changes.ChangedSquadsNullOrEmpty)
            {
                // The removed ids reach ChangeSquads only when the changed list is non-empty.
                // RemoveSquads below runs on them whenever they are present.
                ChangeSquads(changes.ChangedSquadsList, changes.RemovedSquadIdsList);
            }

            if (!changes.BattlesNullOrEmpty)
            {
                AddNewBattles(changes.BattlesList);
            }

            if (!changes.RemovedSquadIdsNullOrEmpty)
            {
                RemoveSquads(changes.RemovedSquadIdsList);
            }

            if (!changes.PointBattleStatesNullOrEmpty)
            {
                UpdatePointBattleStates(changes.PointBattleStatesList);
            }

            if (!changes.PointChangesNullOrEmpty)
            {
                ChangePointsMessage(changes.PointChangesList);
            }
            
            if (changes.HasClanWarResult)
            {
                _clanWarResult = changes.ClanWarResult;
            }

            if (changes.HasClanSquadsInfo)
            {
                if (!changes.ClanSquadsInfo.ClansInPointsNullOrEmpty)
                {
                    InitClansInPoints(changes.ClanSquadsInfo.ClansInPointsList);
                }
                if (!changes.ClanSquadsInfo.ClanSquadsCountNullOrEmpty)
                {
                    InitClanSquadsCount(changes.ClanSquadsInfo.ClanSquadsCountList);
                }
            }

            Update();
        }

        private void ChangePointsMessage(IEnumerable<ClanWarPointChanges> changes)
        {
            foreach (var change in changes)
            {
                // The indexer throws KeyNotFoundException for an unknown point, whereas the other
                // handlers log and skip.
                var point = _points[change.PointId];
                point.UpdatePointChanges(change);
            }
        }

        /// <summary>
        /// Static, so it needs no map instance. SUCCESS shows nothing, each known failure shows one
        /// localized on-screen message, and any other value is only logged as a warning.
        /// </summary>
        public static void ParseClanWarOperationResult(ClanWarsOperationResult result)
        {
            switch (result)
            {
                case ClanWarsOperationResult.SUCCESS:
                    break;
                case ClanWarsOperationResult.NO_CLAN:
                    ShowFlyingText("LID.ClanWars.Warning.NoClan");
                    break;
                case ClanWarsOperationResult.CLAN_WARS_DISABLED:
                    ShowFlyingText("LID.ClanWars.Warning.ClanWarsDisabled");
                    break;
                case ClanWarsOperationResult.NOT_ENOUGH_RIGHTS:
                    ShowFlyingText("LID.ClanWars.Warning.NotEnoughRights");
                    break;
                case ClanWarsOperationResult.CLAN_WAR_MAP_LOCKED:
                    ShowFlyingText("LID.ClanWars.Warning.MaplLocked");
                    break;
                case ClanWarsOperationResult.CONCURRENT_CHANGES:
                    ShowFlyingText("LID.ClanWars.Warning.ConcurrentChanges");
                    break;
                case ClanWarsOperationResult.NO_GROUP:
                    ShowFlyingText("LID.ClanWars.Warning.NoClanWar");
                    break;
                case ClanWarsOperationResult.MANAGEMENT_FINISHED:
                    ShowFlyingText("LID.ClanWars.Warning.ManagementFinished");
                    break;
                default:
                    Sh.Utils.Log.Logger.WarningFormat("ClanWarsManager.OnJoinOrCancelResponse unexpected response: {0}", result);
                    break;
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException if the GUI manager does not implement
        /// IScreenMessagesManager.
        /// </summary>
        private static void ShowFlyingText(string lid)
        {
            ((Sh.UnityUI.GuiSystem.IScreenMessagesManager)Main.Instance.GuiManager).ShowMessage(Localization.Get(lid));
        }

        /// <summary>
        /// Flags the existing squad object in place. The entry stays in the dictionary with its
        /// point id.
        /// </summary>
        private void RemoveSquads(IEnumerable<int> removedSquads)
        {
            foreach (var charId in removedSquads)
            {
                if (_squads.ContainsKey(charId))
                {
                    var squadInfo = _squads[charId];
                    squadInfo.SetRemoved();
                }
                else
                {
                    Sh.Utils.Log.Logger.Warning("can't find squad with id " + charId + " to remove!");
                }
            }
        }

        /// <summary>
        /// Unknown point ids are logged and skipped, so one bad entry does not stop the rest.
        /// </summary>
        private void UpdatePointBattleStates(IEnumerable<ClanWarPointBattleStateChange> battleStateChanges)
        {
            foreach (var change in battleStateChanges)
            {
                var pointId = change.Id;
                if (!_points.ContainsKey(pointId))
                {
                    Sh.Utils.Log.Logger.Error("can't find point with id " + change.Id + " to update!");
                    continue;
                }

                _points[pointId].UpdateBattleState(change.BattleState);
            }
        }

        /// <summary>
        /// Merges instead of replacing. Example: a point holding (A,B,100) that receives (A,B,100)
        /// and (A,C,100) ends with two wrappers.
        /// </summary>
        private void AddNewBattles(IEnumerable<ClanWarBattle> battles)
        {
            foreach (var battle in battles)
            {
                List<ClanWarBattleWrapper> list;
                if (!_battles.ContainsKey(battle.PointId))
                {
                    list = new List<ClanWarBattleWrapper>();
                    _battles.Add(battle.PointId, list);
                }
                else
                {
                    list = _battles[battle.PointId];
                }

                foreach (var battleInfo in battle.BattleInfosList)
                {
                    if (list.Any(item =>
                            item.Participant1 == battleInfo.Participant1 && item.Participant2 == battleInfo.Participant2 &&
                            item.StartTime == battleInfo.StartTime))
                    {
                        continue;
                    }

                    list.Add(new ClanWarBattleWrapper(battleInfo));
                }
            }
        }

        /// <summary>
        /// Marks both the squad's old point and its new point dirty, so both recompute their
        /// squads.
        /// </summary>
        private void ChangeSquads(IEnumerable<ClanWarSquad> squads, IEnumerable<int> removedSquads)
        {
            foreach (var squadInfo in squads)
            {
                if (!_squads.ContainsKey(squadInfo.CharacterId))
                {
                    _squads.Add(squadInfo.CharacterId, new ClanWarSquadInfo(squadInfo));
                }
                else
                {
                    var oldPointId = _squads[squadInfo.CharacterId].PointId;
                    if (_points.ContainsKey(oldPointId))
                    {
                        _points[oldPointId].MarkSquadsDirty();
                    }

                    // A new info object replaces the old one, so references held elsewhere keep
                    // the stale data.
                    _squads[squadInfo.CharacterId] = new ClanWarSquadInfo(squadInfo);
                }

                // The new point id is looked up without a check, so it must exist in _points.
                _points[squadInfo.PointId].MarkSquadsDirty();
            }

            foreach (var charId in removedSquads)
            {
                if (_squads.ContainsKey(charId))
                {
                    var squad = _squads[charId];
                    if (_points.ContainsKey(squad.PointId))
                    {
                        _points[squad.PointId].MarkSquadsDirty();
                    }
                    
                    // The squad entry is kept with point id -1 and its suitable points. SquadOnMap
                    // turns false, while NeedPayForPlace stays false.
                    _squads[charId] = new ClanWarSquadInfo(squad.CharacterId, -1, -1, squad.SuitablePoints);
                }
                else
                {
                    Sh.Utils.Log.Logger.Warning("can't find squad to remove " + charId);
                }
            }
        }

        /// <summary>
        /// Builds a new list by a linear scan over all squads on every call.
        /// </summary>
        public IList<ClanWarSquadInfo> GetSquadsInPoint(int pointId)
        {
            var list = new List<ClanWarSquadInfo>();

            if (_squads == null)
                return list;

            list.AddRange(_squads.Values.Where((info => info.PointId == pointId)));

            return list;
        }

        /// <summary>
        /// For a known point it returns the stored list itself, so changes by the caller alter map
        /// state. For an unknown point it returns a new empty list.
        /// </summary>
        public List<ClanWarBattleWrapper> GetBattlesInPoint(int pointId)
        {
            if (_battles == null || !_battles.ContainsKey(pointId))
            {
                return new List<ClanWarBattleWrapper>();
            }

            return _battles[pointId];
        }

        /// <summary>
        /// The loaded flag and the squad counts are left as they are.
        /// </summary>
        public void Reset()
        {
            // Sets -1 for the war id and version. _isLoaded and _clanSquadsCount are not touched.
            _clanWarId = -1;
            _version = -1;
            _points.Clear();
            _battles.Clear();
            _squads.Clear();
            _participants.Clear();
            _clans.Clear();
            _clanWarResult = null;
            _mySquadPointId = null;
        }

        /// <summary>
        /// SetMap runs before the lock is assigned, so the edit manager is ready when
        /// OnEditorModeChanged fires. StopEditing is passed in so the manager can end the session
        /// itself.
        /// </summary>
        public void StartEditing()
        {
            EditorChanges.SetMap(new EditableClanWarMapInfo(_squads, _points), StopEditing);
            // The Editor setter keeps this lock only if it matches Game.Id and the player has edit
            // rights.
            Editor = new ClanWarMapEditor(Main.Instance.Session.Owner.Id);
        }

        public void StopEditing()
        {
            // Changes are cleared before the lock is dropped, so OnEditorModeChanged listeners see
            // an empty edit manager.
            EditorChanges.Clear();
            Editor = null;
        }

        /// <summary>
        /// Both this and IsEditedByOtherPlayer are false when no lock is held.
        /// </summary>
        public bool EditingNow => Editor != null && Editor.CharacterId == Main.Instance.Session.Owner.Id;

        public bool IsEditedByOtherPlayer => Editor != null && Editor.CharacterId != Main.Instance.Session.Owner.Id;

        public string EditorName
        {
            get
            {
                // When the local player is not editing, Editor must be non-null, since its
                // CharacterId is read without a check. The name is looked up in the player's clan,
                // and an empty string is returned if it is not found.
                if (EditingNow)
                {
                    return Main.Instance.Session.Owner.Name;
                }

                var clanMemberWithId =
                    Main.Instance.Session.ClanManager.GetPlayerClan().GetMember(Editor.CharacterId);
                if (clanMemberWithId != null)
                {
                    return clanMemberWithId.Name;
                }

                Sh.Utils.Log.Logger.Error("Can't find clanMember with id " + Editor.CharacterId);
                return string.Empty;
            }
        }

        /// <summary>
        /// Needs a squad entry with point id 0 or above. Squads removed through ChangeSquads carry
        /// -1.
        /// </summary>
        public bool SquadOnMap
        {
            get
            {
                int id = Main.Instance.Session.Owner.Id;
                return _squads.ContainsKey(id) && _squads[id].PointId >= 0;
            }
        }

        /// <summary>
        /// True only when the player has no squad entry at all. A squad moved off the map to -1
        /// still counts as placed.
        /// </summary>
        public bool NeedPayForPlace
        {
            get
            {
                int id = Game.Id;
                return !_squads.ContainsKey(id);
            }
        }

        private void DispatchEditorModeChanged()
        {
            if (OnEditorModeChanged != null)
            {
                OnEditorModeChanged.Invoke();
            }
        }

        public ClanWarSquadInfo GetSquadIfExists(int id)
        {
            return !_squads.ContainsKey(id) ? null : _squads[id];
        }

        /// <summary>
        /// Goes through EditorChanges, so the edit manager is created if it does not yet exist.
        /// </summary>
        public ClanWarSquadInfo GetExtractedSquad(int id)
        {
            return EditorChanges.GetExtractedSquad(id);
        }

        /// <summary>
        /// Returns the first match in dictionary enumeration order, or null when nothing matches.
        /// </summary>
        public ClanWarSquadInfo SelectSquad(Predicate<ClanWarSquadInfo> predicate)
        {
            return _squads.Values.FirstOrDefault(info => predicate(info));
        }

        /// <summary>
        /// Needs a score result and every point finished. With no points, All is true, so only the
        /// result matters.
        /// </summary>
        public bool ClanWarBattlesFinished()
        {
            return ScoresResult != null && _points.All(kvp => IsBattlesInPointFinished(kvp.Key));
        }
        
        public bool ClanWarLogicallyFinished()
        {
            return ScoresResult != null;
        }

        /// <summary>
        /// The point state must be finished, and the last battle must have ended. Example: start
        /// times 100 and 300 with duration 600 finish once server time reaches 900. An unknown
        /// point id throws.
        /// </summary>
        public bool IsBattlesInPointFinished(int pointId)
        {
            var pointInfo = _points[pointId];
            return pointInfo.BattleState is {Finished: true} &&
                   (!_battles.ContainsKey(pointInfo.Id) ||
                    _battles[pointInfo.Id].Count == 0 ||
                    _battles[pointInfo.Id].Select(b => b.StartTime).Max() + DataHelper.ClanWars.ClanWarBattleDuration <=
                    GameTime.ServerTime);
        }
        
        /// <summary>
        /// Returns -1 when the player has no squad, and also after the squad was removed through
        /// ChangeSquads.
        /// </summary>
        public int GetPointIdForOurSquad()
        {
            var characterId = Game.Id;
            return _squads.ContainsKey(characterId) ? _squads[characterId].PointId : -1;
        }

        public bool IsLoaded()
        {
            return _isLoaded;
        }

        /// <summary>
        /// An unknown point id throws. While editing, the units also go to the edit manager and the
        /// point is marked ready. OnUpdate is raised either way.
        /// </summary>
        public void UpdateUnits(int pointId, IList<ClanWarSquadUnitsInPointResponse.Types.SquadsForClan> squads)
        {
            var point = _points[pointId];
            point.SetUnits(squads);
            if (EditingNow)
            {
                EditorChanges.AddUnits(squads);
                EditorChanges.MarkPointReady(point.Id, true);
            }

            Update();
        }

        /// <summary>
        /// Marks every point dirty and, while editing, not ready, so units must arrive again
        /// through UpdateUnits. No OnUpdate is raised here.
        /// </summary>
        public void MarkPointSquadsDirty()
        {
            foreach (var point in _points.Values)
            {
                point.MarkSquadsDirty();
                if (EditingNow)
                {
                    EditorChanges.MarkPointReady(point.Id, false);
                }
            }
        }

        /// <summary>
        /// Flattens start times from all points, so duplicates can occur and the order follows
        /// dictionary enumeration.
        /// </summary>
        public List<int> GetAllBattlestStartTime()
        {
            return _battles.Values.SelectMany(battles => battles.Select(b => b.StartTime)).ToList();
        }

        /// <summary>
        /// When the finished state gave the player's squad point, the result depends only on
        /// pointId and ignores characterId.
        /// </summary>
        public bool HasUnitsForCharacter(int pointId, int characterId)
        {
            if (_mySquadPointId.HasValue)
            {
                return _mySquadPointId.Value == pointId;
            }

            var squadInfos = GetSquadsInPoint(pointId);
            return squadInfos.Any(sq => sq.CharacterId == characterId);
        }

        /// <summary>
        /// Sums every entry for the clan and gives 0 when there are none.
        /// </summary>
        public int GetClanSquadsCount(int clanId)
        {
            return _clanSquadsCount.Where((pair, i) => pair.ClanId == clanId).Select(count => count.SquadsCount).Sum();
        }
    }
}
