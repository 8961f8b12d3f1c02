/*
 * Tracks the activities that are using workers in the location and derives the free-worker count
 * as the location's WorkersCount minus the number tracked. ReserveActivity and ReleaseActivity
 * change the list and refresh the main screen's worker display. The priority helpers pick the
 * tracked activity with the least time left so it can be priced and forced.
 */
using System.Collections.Generic;
using Sh.Rooms;
using Sh.Utils.Log;
using UnityEngine;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.Activities
{
    public class LocationActivityManager
    {
        private readonly List<ActivityEntity> _entities = new List<ActivityEntity>();

        public LocationActivityManager()
        {
        }

        public int GetFreeWorkersForDisplay()
        {
            // Reservations are not blocked when workers run out, so the tracked count can exceed
            // WorkersCount; clamping keeps the shown value at zero or above.
            return Mathf.Max(0, GetFreeWorkers());
        }

        /// <summary>
        /// get free workers: wrong method, can return negative value!
        /// </summary>
        private int GetFreeWorkers()
        {
            return Game.Instance.Location.WorkersCount - _entities.Count;
        }


        public bool HasFreeWorkers()
        {
            return GetFreeWorkers() > 0;
        }

        public void ReserveActivity(ActivityEntity entity)
        {
            // Running out of workers only logs an error here; the entity is still added.
            if (!HasFreeWorkers())
            {
                Logger.Error("Build count limit is exceeded! \n active workers is " +_entities.Count);
            }

            _entities.Add(entity);
            UpdateUi();
        }

        public void ReleaseActivity(ActivityEntity entity)
        {
            foreach (ActivityEntity entityFomList in _entities)
            {
                // Matches by GameObject instance ID and type, not by reference, so a new wrapper
                // of the same object releases the stored one. Returning right after Remove stops
                // the loop from continuing over the changed list.
                if (entityFomList.GetId() == entity.GetId() && entityFomList.GetEntityType() == entity.GetEntityType())
                {
                    _entities.Remove(entityFomList);
                    UpdateUi();
                    return;
                }
            }

            Logger.Error("Can't find object with type " + entity.GetEntityType() + "  and id " + entity.GetId());
        }

        /// <summary>
        /// wrong name
        /// </summary>
        public bool ActvityRestricted()
        {
            return !HasFreeWorkers();
        }

        /// <summary>
        /// priorite obj for force
        /// </summary>
        private ActivityEntity GetPriorityEntity()
        {
            if (_entities.Count == 0)
            {
                return null;
            }

            ActivityEntity max = _entities[0];
            foreach (ActivityEntity entity in _entities)
            {
                // The strict comparison keeps the earliest entity on ties: left times 30, 10, 10
                // select the second entry.
                if (max.GetLeftTime() > entity.GetLeftTime())
                {
                    max = entity;
                }
            }

            return max;
        }

        public void ForcePriority(bool withConfirmDialog)
        {
            ActivityEntity entity = GetPriorityEntity();
            entity.ForceActivity(withConfirmDialog);
        }

        public int GetForcePrice()
        {
            ActivityEntity priorityEntity = GetPriorityEntity();
            // Free forcing takes precedence over any diamond price; otherwise the price comes from
            // the remaining force time and the entity's process type.
            if (priorityEntity.CanForceFoFree())
            {
                return 0;
            }

            return MoneyUtils.GetDiamondsToForce(priorityEntity.GetLeftForceTime(), priorityEntity.GetForceProcessType());
        }

        public IList<RoomBase> GetRoomsFromActivities()
        {
            IList<RoomBase> rooms = new List<RoomBase>();
            foreach (ActivityEntity entity in _entities)
            {
                if (entity.GetEntityType() == ActivityEntity.Type.ROOM)
                {
                    rooms.Add((entity as RoomActivityEntity).GetRooom());
                }
            }

            return rooms;
        }

        private static void UpdateUi()
        {
            if (Game.IsNotOurNormalLocation())
            {
                return;
            }

            Game.Instance.GetMainScreen().RefreshWorkers();
        }

        public List<ActivityEntity> GetAllActivities()
        {
            // Hands out the internal list itself, so callers see later reservations and releases.
            return _entities;
        }
    }
}
