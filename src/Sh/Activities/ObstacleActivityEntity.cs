/*
 * Adapts an obstacle GameObject to the activity interface. It reads the removal timer from a
 * RemoveStateHolder component, and the name and full removal time from the Obstacle data held by
 * ObstacleBase.
 */
using Sh.Obstacles;
using Sh.Settings;
using UnityEngine;

namespace Sh.Activities
{
    public class ObstacleActivityEntity : ActivityEntity
    {
        private readonly Obstacle _obstacle;

        public ObstacleActivityEntity(GameObject entry) : base(entry)
        {
            // The GameObject must carry an ObstacleBase component; its Obstacle is cached once
            // here.
            _obstacle = entry.GetComponent<ObstacleBase>().Obstacle;
        }

        public override int GetLeftTime()
        {
            // Unity's null check also catches a destroyed GameObject; with no object or no removal
            // state, the time left reads as zero.
            if (_entry == null)
            {
                return 0;
            }

            var removeState = _entry.GetComponent<RemoveStateHolder>();
            if (removeState != null)
            {
                return removeState.SecondsLeft;
            }

            return 0;
        }

        public override ActivityEntity.Type GetEntityType()
        {
            return Type.OBSTACLE;
        }

        public override void ForceActivity(bool withConfirmDialog)
        {
            var helper = new ObstacleWorkHelper(_entry);
            helper.ForceRemove(withConfirmDialog);
        }

        public override bool CanForceFoFree()
        {
            // Obstacles are never free to force, so GetForcePrice always charges diamonds for
            // them.
            return false;
        }

        public override int GetAllTime()
        {
            return _obstacle.RemoveTime;
        }

        public override string GetName()
        {
            return _obstacle.Name;
        }

        public override int GetLeftForceTime()
        {
            return GetLeftTime();
        }

        public override ProcessTimeCost.Types.ProcessType GetForceProcessType()
        {
            return ProcessTimeCost.Types.ProcessType.REMOVE_OBSTACLE_PROCESS;
        }
    }
}
