using System;
using System.Collections.Generic;
using System.Linq;
using Sh.Clans.ClanWars.MapInfo;
using Sh.Clans.ClanWars.Restrictions;
using Sh.ServerInteraction;

namespace Sh.Clans.ClanWars
{
    /// <summary>
    /// One point of a war map as the server sent it: its name, icon, reward, slots and
    /// restrictions, the clans fighting for it, its battle state and, once asked for, the squads
    /// of each clan in it. The squads are dirty until the server's answer comes (SetUnits) and
    /// again after every change the map learns of.
    /// </summary>
    public class ClanWarPointInfo
    {
        private readonly ClanWarPoint _point;
        private readonly ClanWarPointRestrictionsCollection _restrictions;
        private List<int> _clanIds = new List<int>();
        private IList<ClanWarSquadUnitsInPointResponse.Types.SquadsForClan> _squads =
            new List<ClanWarSquadUnitsInPointResponse.Types.SquadsForClan>();
        private string _message;

        public event Action SquadsReceived;

        public ClanWarPointInfo(ClanWarPoint point, ClanWarMapInfo mapInfo)
        {
            _point = point;
            MapInfo = mapInfo;
            _restrictions = new ClanWarPointRestrictionsCollection(point.Restrictions ?? Settings.PointRestrictions.DefaultInstance);
            BattleState = point.HasBattleState ? point.BattleState : null;
            IsSquadsDirty = true;
        }

        public int Id => _point.Id;

        public string PointName => _point.Name;

        public string Icon => _point.Icon;

        public int ActivityResource => _point.ActivityResource;

        public int MaxSlotsCount => _point.MaxSlotsCount;

        public ClanWarMapInfo MapInfo { get; private set; }

        public ClanWarPointBattleState BattleState { get; private set; }

        public bool IsSquadsDirty { get; private set; }

        /// <summary>
        /// Set only on the editor's copies of the points (see Clone): the point's squads are known
        /// to the edit manager.
        /// </summary>
        public bool IsReadyInEditor { get; private set; }

        /// <summary>
        /// A copy for the editor: the same point data, its own ready flag and dirty state.
        /// </summary>
        public ClanWarPointInfo Clone()
        {
            var clone = (ClanWarPointInfo)MemberwiseClone();
            clone.SquadsReceived = null;
            clone._clanIds = new List<int>(_clanIds);
            return clone;
        }

        public void SetReadyInEditor(bool ready)
        {
            IsReadyInEditor = ready;
        }

        public void SetClansInPoint(IEnumerable<int> clanIds)
        {
            _clanIds = clanIds.ToList();
        }

        /// <summary>
        /// The clans of the point that the map knows.
        /// </summary>
        public IList<IClanData> GetClans()
        {
            return _clanIds.Where(id => MapInfo.Clans.ContainsKey(id)).Select(id => MapInfo.Clans[id]).ToList();
        }

        public int GetClansCount()
        {
            return GetClans().Count;
        }

        public bool HasClanInBattle(int clanId)
        {
            return _clanIds.Contains(clanId);
        }

        public bool BattlesFinished()
        {
            return MapInfo.IsBattlesInPointFinished(Id);
        }

        public void UpdateBattleState(ClanWarPointBattleState battleState)
        {
            BattleState = battleState;
        }

        public void UpdatePointChanges(ClanWarPointChanges changes)
        {
            _message = changes.Message;
        }

        public void MarkSquadsDirty()
        {
            IsSquadsDirty = true;
        }

        /// <summary>
        /// Runs the request only while the squads are dirty; the answer comes through SetUnits.
        /// </summary>
        public void UpdateIfDirty(Action requestUnits)
        {
            if (IsSquadsDirty && requestUnits != null)
            {
                requestUnits();
            }
        }

        public void SetUnits(IList<ClanWarSquadUnitsInPointResponse.Types.SquadsForClan> squads)
        {
            _squads = squads;
            IsSquadsDirty = false;
            SquadsReceived?.Invoke();
        }

        public IEnumerable<ClanWarSquadUnits> GetUnitsForClan(int clanId)
        {
            return _squads.Where(squads => squads.ClanId == clanId).SelectMany(squads => squads.SquadsList);
        }

        public int GetMaxUnitsInSquad()
        {
            return _restrictions.GetMaxUnitsInSquad();
        }

        public bool CheckOnlyLocationRestrictions()
        {
            return _restrictions.CheckOnlyLocationRestrictions();
        }

        public bool HasLocationRestrictions()
        {
            return _restrictions.HasLocationRestrictions();
        }

        public string GetLocationRestrictionsText()
        {
            return string.Join("\n", _restrictions.GetOnlyLocationRestrictionText());
        }

        /// <summary>
        /// The point's battle modifiers, then its squad restrictions, one a line; empty when it
        /// has neither.
        /// </summary>
        public string GetModifiersAndSquadRestrictionsLocalizedText()
        {
            IEnumerable<string> lines = _point.ModifiersList.Select(BattleModifiersLocalization.GetLocalization)
                .Concat(_restrictions.GetSquadDescriptionsList())
                .Where(line => !string.IsNullOrEmpty(line));
            return string.Join("\n", lines);
        }
    }
}
