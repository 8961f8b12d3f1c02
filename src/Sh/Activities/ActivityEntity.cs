/*
 * Wraps a scene GameObject that occupies a worker, either an obstacle being removed or a room
 * being built, behind one abstract interface for timing, naming and forcing. Create picks the
 * subclass from the Type value, and GetId ties each wrapper to its GameObject's instance ID.
 */
using System;
using Sh.Settings;
using UnityEngine;

namespace Sh.Activities
{
    public abstract class ActivityEntity
    {
        public enum Type
        {
            OBSTACLE,
            ROOM
        }

        public abstract int GetLeftTime();
        public abstract Type GetEntityType();
        public abstract void ForceActivity(bool withConfirmDialog);
        public abstract bool CanForceFoFree();
        public abstract int GetAllTime();
        public abstract string GetName();
        public abstract int GetLeftForceTime();

        protected GameObject _entry;

        public abstract Settings.ProcessTimeCost.Types.ProcessType GetForceProcessType();

        /// <summary>
        /// Two wrappers around the same GameObject get the same ID, so callers also compare
        /// GetEntityType to tell them apart.
        /// </summary>
        public int GetId()
        {
            return _entry.GetInstanceID();
        }

        protected ActivityEntity(GameObject entry)
        {
            _entry = entry;
        }

        public static ActivityEntity Create(GameObject entry, Type type)
        {
            switch (type)
            {
                case Type.OBSTACLE:
                    return new ObstacleActivityEntity(entry);
                case Type.ROOM:
                    return new RoomActivityEntity(entry);
                default:
                    throw new ArgumentOutOfRangeException("type", type, null);
            }
        }
    }
}
