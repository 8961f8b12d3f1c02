/*
 * Wraps a festival point from the server so holders keep one object while its data is swapped:
 * properties read through to the current point, RequestForRefresh asks the server for new info by
 * point id, and Refresh replaces the point and raises OnPointWasRefreshed.
 */
namespace Sh.Festivals.TravelZone
{
    using System.Collections.Generic;
    using ServerInteraction;
    using ServerInteraction.Commands;
    using Settings;
    public class FestivalPointWrapper
    {
        public delegate void OnPointRefreshed();
        public event OnPointRefreshed OnPointWasRefreshed;


        private FestivalPoint _point;

        public FestivalPointWrapper(FestivalPoint point)
        {
            _point = point;
        }

        public IList<int> MobIdsList { get { return _point.MobIdsList; } }

        public IList<Reward> RewardsList { get { return _point.RewardsList; } }

        public CharacterWithClanInfo Opponent { get { return _point.Opponent; } }

        public IList<UnitEntry> UnitsList { get { return _point.UnitsList; } }

        public IList<BattleObject> GeneratedEnemiesList { get { return _point.GeneratedEnemiesList; } }

        public int PointId { get { return _point.PointId; } }

        public bool EnemiesInitialized { get { return _point.EnemiesInitialized; } }

        public void RequestForRefresh()
        {
            FestivalPointCommands.RequestInfo(PointId);
        }

        public void Refresh(FestivalPoint extensionPoint)
        {
            // From here on every property reflects the new point; listeners are told only after
            // the swap.
            _point = extensionPoint;
            if (OnPointWasRefreshed != null)
            {
                OnPointWasRefreshed();
            }
        }
    }
}
