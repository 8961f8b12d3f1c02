/*
 * Keeps the client's list of PvP points from the travel map response and answers lookups by travel
 * point id. Init replaces the list with a copy. RefreshPvpInfo replaces the matching point with
 * one built from a server response and raises PvpInfoUpdated; null responses and unknown point ids
 * are ignored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.ServerInteraction;
using Sh.Settings;

namespace Sh.BattleMap
{
	public class PvPController
	{
		public event Action<PvpPointInfoResponse> PvpInfoUpdated;

		private List<TravelMapResponse.Types.PvpPoint> _pvpPointList = new List<TravelMapResponse.Types.PvpPoint>();

		public void Init(IList<TravelMapResponse.Types.PvpPoint> pvpOpponents)
		{
			_pvpPointList = pvpOpponents.ToList();
		}

		public List<TravelMapResponse.Types.PvpPoint> GetPvpPoints()
		{
			// Returns the stored list itself. RefreshPvpInfo changes that list in place, but a
			// later Init assigns a new one.
			return _pvpPointList;
		}

		public List<TravelMapResponse.Types.PvpPoint> GetPvpPointsInZone(int zoneId)
		{
			// Keeps the zone's travel point order and includes only points that have a PvP entry.
			TravelZone zone = DataHelper.TravelMap.GetZoneById(zoneId);
			return zone.TravelPointsList
				.Where(point => HasPvpPointByTravelPointId(point.Id))
				.Select(point => GetPvpPointByTravelPointId(point.Id))
				.ToList();
		}

		public TravelMapResponse.Types.PvpPoint GetPvpPointByTravelPointId(int travelPointId)
		{
			return _pvpPointList.Find(point => point.PointId == travelPointId);
		}

		public bool HasPvpPointByTravelPointId(int travelPointId)
		{
			return _pvpPointList.Any(point => point.PointId == travelPointId);
		}

		public bool CanChangePvpOpponent(PvpPointInfo point, int throneGrade)
		{
			// True only when the point has an open time and that time plus the throne-grade
			// cooldown is earlier than server time. For example, opened at 100 with a cooldown of
			// 60 gives true at 161 and false at 160.
			return point != null && point.HasOpenTime && point.OpenTime + DataHelper.Pvp.GetChangePvpOpponentCooldown(throneGrade) < GameTime.ServerTime;
		}

		public void RefreshPvpInfo(PvpPointInfoResponse response)
		{
			if (response == null)
			{
				return;
			}
			TravelMapResponse.Types.PvpPoint pvpPoint = _pvpPointList.FirstOrDefault(element => element.PointId == response.PvpPointInfo.PvpPointId);
			if (pvpPoint == null)
			{
				return;
			}
			int index = _pvpPointList.IndexOf(pvpPoint);
			// Clan info is passed only when the response has it; otherwise null is passed.
			CharacterWithClanInfo c = new CharacterWithClanInfo(response.PvpPointInfo.CharacterWithClanInfo.Character, response.PvpPointInfo.CharacterWithClanInfo.HasClanInfo ? response.PvpPointInfo.CharacterWithClanInfo.ClanInfo : null);
			_pvpPointList[index] = new TravelMapResponse.Types.PvpPoint(pvpPoint.PointId, c);
			var handler = PvpInfoUpdated;
			handler?.Invoke(response);
		}
	}
}
