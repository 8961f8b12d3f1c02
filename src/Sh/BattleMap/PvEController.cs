/*
 * Keeps the server's PvE point states, passed travel point ids and boss rewards for the travel
 * map, and answers lookups over them together with the zone data from DataHelper. Init must run
 * before the lookups that read these lists.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Sh.ServerInteraction;
using Sh.Settings;

namespace Sh.BattleMap
{

	public class PvEController
	{
		private IList<PointState> _pvePoints;
		private List<int> _passedTravels;
		private IList<TravelMapResponse.Types.PointWithBossReward> _bossRewards;

		public void Init(IList<PointState> pvePoints, IList<int> passedTravelList, IList<TravelMapResponse.Types.PointWithBossReward> bossRewards)
		{
			_pvePoints = pvePoints;
			// The passed ids are copied into a new list; GetPassedTravelList hands out this same
			// list, so callers share it.
			_passedTravels = passedTravelList.ToList();
			_bossRewards = bossRewards;
		}

		public bool IsTravelPointPassed(int travelPointId)
		{
			return _passedTravels.IndexOf(travelPointId) >= 0;
		}

        public List<int> GetPassedTravelList()
        {
            return _passedTravels;
        }

        /// <summary>
        /// Only points marked CompleteRequired count, so a zone with none of them counts as passed.
        /// </summary>
        public bool IsZonePassed(int zoneId)
        {
            var passed = true;
            var zone = DataHelper.TravelMap.GetZoneById(zoneId);
            foreach (var point in zone.TravelPointsList)
            {
                if(!point.CompleteRequired) continue;
                passed = passed && IsTravelPointPassed(point.Id);
            }
            return passed;
        }

        public int GetPassedPointCountInZone(TravelZone zone)
        {
            return zone.TravelPointsList.Count(point => IsTravelPointPassed(point.Id));
        }

        /// <summary>
        /// Returns the first zone containing the point, or 0 when no zone does.
        /// </summary>
        public int GetZoneForPoint(int pointId)
        {
            foreach (var travelZone in DataHelper.TravelMap.GetTravels())
            {
                if (travelZone.TravelPointsList.Any(point => point.Id == pointId))
                {
                    return travelZone.ZoneId;
                }
            }
            return 0;
        }

        public PointState GetPvePointByTravelPointId(int travelPointId)
		{
			return _pvePoints.FirstOrDefault(element => element.PointId == travelPointId);
		}

		/// <summary>
		/// Also returns false when the points list was never set.
		/// </summary>
		public bool HasRewardsForPoint(int pointId)
		{
			return _pvePoints != null && _pvePoints.Any(item => item.PointId == pointId);
		}

		/// <summary>
		/// Unknown points give a new empty list, never null.
		/// </summary>
		public IList<Reward> GetRewardsForPoint(int pointId)
		{
			var point = _pvePoints.FirstOrDefault(item => item.PointId == pointId);
			return point == null ? new List<Reward>() : point.RewardsList;
		}

        /// <summary>
        /// Null when no boss reward entry matches the point.
        /// </summary>
        [CanBeNull]
        public IList<RewardInfoFromDescription> GetBossRewardsForPoint(int travelPointId)
        {
            foreach (var travelPointRewardsData in _bossRewards)
            {
                if (travelPointRewardsData.PointId == travelPointId)
                    return travelPointRewardsData.RewardsList;
            }

            return null;
        }
	}
}
