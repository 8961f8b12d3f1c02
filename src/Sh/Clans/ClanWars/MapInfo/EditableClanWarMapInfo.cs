/*
 * Holds a working copy of a clan war map for editing: squads keyed by character id and points
 * keyed by point id. Queries find the squads in a point and the first free slot; mutators add,
 * replace or remove squads and mark points ready.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.Utils.Log;

namespace Sh.Clans.ClanWars.MapInfo
{
	public class EditableClanWarMapInfo
	{
		/// <summary>
		/// New dictionaries are filled with Clone() results, so adding or removing entries here
		/// leaves the caller's dictionaries unchanged.
		/// </summary>
		public EditableClanWarMapInfo(Dictionary<int, ClanWarSquadInfo> squads, Dictionary<int, ClanWarPointInfo> points)
		{
			_squads = new Dictionary<int, ClanWarSquadInfo>();
			foreach (var squad in squads)
			{
				_squads.Add(squad.Key, squad.Value.Clone());
			}
			_points = new Dictionary<int, ClanWarPointInfo>();
			foreach (var point in points)
			{
				_points.Add(point.Key, point.Value.Clone());
			}
		}

		public bool SquadWasPlaced
		{
			get { return _squads.ContainsKey(Main.Instance.Session.Owner.Id) && _squads[Main.Instance.Session.Owner.Id].PointId >= 0; }
		}

		/// <summary>
		/// Returns a new list on every call.
		/// </summary>
		public IList<ClanWarPointInfo> Points
		{
			get { return _points.Values.ToList(); }
		}

		public IList<ClanWarSquadInfo> GetSquadsInPoint(int pointId)
		{
			var result = new List<ClanWarSquadInfo>();
			foreach (var squad in _squads.Values)
			{
				if (squad.PointId == pointId)
					result.Add(squad);
			}
			return result;
		}

		public ClanWarSquadInfo GetSquadIfExists(int characterId)
		{
			if (_squads.ContainsKey(characterId))
				return _squads[characterId];
			return null;
		}

		public ClanWarPointInfo GetPointById(int pointId)
		{
			if (!_points.ContainsKey(pointId))
			{
				Logger.Error("Can't find point with point id " + pointId);
			}
			return _points[pointId];
		}

		public void ExtractSquad(ClanWarSquadInfo squad)
		{
			_squads.Remove(squad.CharacterId);
		}

		/// <summary>
		/// Returns the lowest slot in 0..MaxSlotsCount-1 that no squad occupies, or -1 when all
		/// slots are taken. With 3 slots and squads in slots 0 and 2, it returns 1.
		/// </summary>
		public int GetFirstSuitableSlotIndexInPoint(int pointId)
		{
			var squadsInPoint = GetSquadsInPoint(pointId);
			var point = GetPointById(pointId);
			for (int i = 0; i < point.MaxSlotsCount; i++)
			{
				if (squadsInPoint.Any(item => item.SlotIndexId == i))
					continue;
				return i;
			}
			return -1;
		}

		/// <summary>
		/// Dictionary.Add throws if the character already has a squad; ChangeSquad inserts or
		/// replaces instead.
		/// </summary>
		public void AddSquad(ClanWarSquadInfo newSquad)
		{
			_squads.Add(newSquad.CharacterId, newSquad);
		}

		public void ChangeSquad(ClanWarSquadInfo squad)
		{
			_squads[squad.CharacterId] = squad;
		}

		public void MarkPointReady(int pointId, bool ready)
		{
			if (_points.ContainsKey(pointId))
			{
				var point = _points[pointId];
				point.SetReadyInEditor(ready);
			}
			else
			{
				Logger.Error("Can't find point with id " + pointId);
			}
		}

		private readonly Dictionary<int, ClanWarSquadInfo> _squads;
		private readonly Dictionary<int, ClanWarPointInfo> _points;
		private long _clanWarId;
	}
}
