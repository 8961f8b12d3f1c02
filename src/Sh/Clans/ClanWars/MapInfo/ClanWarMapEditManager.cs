/*
 * Tracks one map editing session for the player's clan. Squads taken off the map go into an
 * extracted set and squads put back or moved go into a placed set, both keyed by character id,
 * while unit data for each character is cached for display. SetMap must be called first to bind
 * the editable map and the stop-editing callback. ExtractSquad, PlaceSquad and ReplaceSquads check
 * edit rights, update these sets, forward the change to the editable map and raise ChangesMade.
 * RemovedSquads and PlacedSquads then expose the session's edits in request form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.ServerInteraction;
using Sh.Utils.Log;

namespace Sh.Clans.ClanWars.MapInfo
{
    public class ClanWarMapEditManager
    {
        #region Events

        public event Action ChangesMade;

        #endregion


        /// <summary>
        /// Empty dictionaries are created here so Clear and the lookups work before SetMap is
        /// called.
        /// </summary>
        public ClanWarMapEditManager()
        {
            _placedSquads = new Dictionary<int, ClanWarSquadInfo>();
            _extractedSquads = new Dictionary<int, ClanWarSquadInfo>();
            _units = new Dictionary<int, ClanWarSquadUnitsWrapper>();
        }
 

        #region Public Properties

        public EditableClanWarMapInfo EditableMap { get; private set; }

        #endregion


        public void SetMap(EditableClanWarMapInfo map, Action onStopEditing)
        {
            Clear();
            EditableMap = map;
            _onStopEditing = onStopEditing;

            // initialize structure
            _placedSquads = new Dictionary<int, ClanWarSquadInfo>();
            _extractedSquads = new Dictionary<int, ClanWarSquadInfo>();
            _units = new Dictionary<int, ClanWarSquadUnitsWrapper>();

            foreach (var point in map.Points)
            {
                // Units are keyed by player id across all points, so a later point's entry for the
                // same player overwrites an earlier one.
                var clanId = Main.Instance.Session.ClanManager.GetPlayerClan().Id;
                var units = point.GetUnitsForClan(clanId);
                foreach (var unit in units)
                {
                    _units[unit.Player.Id] = new ClanWarSquadUnitsWrapper(unit);
                }
            }

            CallChanges();
        }
        

        public void ExtractSquad(ClanWarSquadInfo squad)
        {
            if (!CheckForRights())
            {
                return;
            }
            // A squad can be extracted only once; if it was placed earlier in this session it is
            // dropped from the placed set, so it is never reported as both removed and placed.
            var character = squad.CharacterId;

            if (_extractedSquads.ContainsKey(character))
            {
                Logger.Error("squad with characterId " + character + " is already extracted!");
                return;
            }

            if (_placedSquads.ContainsKey(character))
            {
                _placedSquads.Remove(character);
            }
            // The extracted record keeps point 0 and slot -1, along with the original suitable
            // points used later by PlaceSquad.
            var info = new ClanWarSquadInfo(character, 0, -1, squad.SuitablePoints);
            _extractedSquads.Add(info.CharacterId, info);

            EditableMap.ExtractSquad(squad);
            CallChanges();
        }


        public void PlaceSquad(int characterId, int pointId, int slotIndex)
        {
            if (!CheckForRights())
            {
                return;
            }
            if (!_extractedSquads.ContainsKey(characterId))
            {
                Logger.Error("squad with characterId " + characterId + "was not extracted!");
                return;
            }

            // Only a squad that is currently extracted can be placed. For example, suitable points
            // [3, 7] with pointId 5 show the restriction message, and the squad stays extracted.
            var squad = _extractedSquads[characterId];
            var suitablePoints = squad.SuitablePoints;

            // check squad points
            if (!suitablePoints.Contains(pointId))
            {
                Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.ClanWarPointRestrictions.NotPassed"));
                return;
            }

            // placing..
            var newSquad = new ClanWarSquadInfo(characterId, pointId, slotIndex, squad.SuitablePoints);
            _extractedSquads.Remove(characterId);
            // Dictionary.Add throws if this character is already in the placed set.
            _placedSquads.Add(squad.CharacterId, newSquad);
            EditableMap.AddSquad(newSquad);
            CallChanges();
        }


        /// <summary>
        /// Overwrites placed entries by character id without checking suitable points or the
        /// extracted set, and raises ChangesMade once for the whole batch.
        /// </summary>
        public void ReplaceSquads(IList<ClanWarSquadInfo> squads)
        {
            if (!CheckForRights())
            {
                return;
            }
            foreach (var squad in squads)
            {
                _placedSquads[squad.CharacterId] = squad;
                EditableMap.ChangeSquad(squad);
            }
            CallChanges();
        }


        public IList<int> RemovedSquads
        {
            get
            {
                // Ids of squads taken off the map and not placed back.
                return _extractedSquads.Select(item => item.Key).ToList();
            }
        }


        public IList<CompleteEditingClanWarMapRequest.Types.EditedClanWarSquad> PlacedSquads
        {

            get
            {
                return _placedSquads.Values.Select(CreateEditedSquad).ToList();
            }
        }


        public IList<int> ExtractedCharacters
        {
            get
            {
                return _extractedSquads.Values.Select(item => item.CharacterId).ToList();
            }
        }


        private CompleteEditingClanWarMapRequest.Types.EditedClanWarSquad CreateEditedSquad(ClanWarSquadInfo squadInfo)
        {
            return new CompleteEditingClanWarMapRequest.Types.EditedClanWarSquad(squadInfo.CharacterId, squadInfo.PointId, squadInfo.SlotIndexId);
        }

        public void Clear()
        {
            _extractedSquads.Clear();
            _placedSquads.Clear();
            _units.Clear();
        }

        /// <summary>
        /// Logging does not prevent the indexer from throwing KeyNotFoundException for a missing
        /// id; call HasExtractedSquad first.
        /// </summary>
        public ClanWarSquadInfo GetExtractedSquad(int squadId)
        {
            if (!_extractedSquads.ContainsKey(squadId))
            {
                Logger.Error("can't find extracted squad with character id " + squadId);
            }
            return _extractedSquads[squadId];
        }


        public bool HasExtractedSquad(int id)
        {
            return _extractedSquads.ContainsKey(id);
        }

        /// <summary>
        /// True while any squad is extracted or placed, even if a squad was moved back to its
        /// original point.
        /// </summary>
        public bool HasChanges
        {
            get { return _extractedSquads.Count > 0 || _placedSquads.Count > 0; }
        }

        public void AddUnits(IList<ClanWarSquadUnitsInPointResponse.Types.SquadsForClan> squadsForClans)
        {
            // Only the first entry whose clan id matches the player's clan is used, and any other
            // entries are ignored. ChangesMade is raised even when nothing matched.
            if (squadsForClans.Any(item => item.ClanId == Main.Instance.Session.ClanManager.GetPlayerClan().Id))
            {
                var point = squadsForClans.First(item => item.ClanId == Main.Instance.Session.ClanManager.GetPlayerClan().Id);
                foreach (var squad in point.SquadsList)
                {
                    _units[squad.Player.Id] = new ClanWarSquadUnitsWrapper(squad);
                }
            }
            CallChanges();
        }


        public ClanWarSquadUnitsWrapper GetUnitsForSquad(int squadCharacterId)
        {
            if (!_units.ContainsKey(squadCharacterId))
            {
                Logger.Error("Can't find units for squadCharacterId " + squadCharacterId);
            }
            // Throws KeyNotFoundException after logging when no units are cached; HasUnits can be
            // checked first.
            return _units[squadCharacterId];
        }


        private void CallChanges()
        {
            // The null check skips raising the event when there are no subscribers.
            if (ChangesMade != null)
            {
                ChangesMade();
            }
        }


        private Action _onStopEditing;
        private Dictionary<int, ClanWarSquadInfo> _placedSquads; 
        private Dictionary<int, ClanWarSquadInfo> _extractedSquads;
        private Dictionary<int, ClanWarSquadUnitsWrapper> _units;

        public bool HasUnits(int squadCharacterId)
        {
            return _units.ContainsKey(squadCharacterId);
        }

        public IList<ClanWarSquadUnitsWrapper> GetSortedExtractedSquads()
        {
            var units = new List<ClanWarSquadUnitsWrapper>();
            // Extracted squads without cached units are logged and left out, so the result can be
            // shorter than the extracted set.
            foreach (var item in _extractedSquads.Values)
            {
                if (_units.ContainsKey(item.CharacterId))
                {
                    units.Add(_units[item.CharacterId]);
                }
                else
                {
                    Logger.Error("Can't find extracted units for character with id " + item.CharacterId);
                }
            }
            units.Sort(SortSquadsByPower);

            return units;
        }

        private int SortSquadsByPower(ClanWarSquadUnitsWrapper x, ClanWarSquadUnitsWrapper y)
        {
            // Subtracting y from x sorts by power in descending order: with x = 10 and y = 30 the
            // result is 20, so x sorts after y.
            return y.GetPower() - x.GetPower();
        }

        /// <summary>
        /// When rights are missing, this shows a warning, runs the stop-editing callback, closes
        /// active dialogs and raises ChangesMade. Callers then return without changing anything.
        /// </summary>
        public bool CheckForRights()
        {
            if (Main.Instance.Session.ClanManager.ClanWars.PlayerHasRightsToEditMap())
            {
                return true;
            }

            Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.ClanWars.Warning.NotEnoughRights"));
            if (_onStopEditing != null)
            {
                _onStopEditing();
            }
            Main.Instance.GuiManager.CloseActiveDialogs();
            CallChanges();

            return false;
        }

        public void MarkPointReady(int pointId, bool ready)
        {
            // There is no rights check here; if SetMap has not been called the request is only
            // logged.
            if (EditableMap != null)
            {
                EditableMap.MarkPointReady(pointId, ready);
                CallChanges();
            }
            else
            {
                Logger.Error("Editable Map not initialized");
            }
        }
    }
}
