using UnityEngine;

namespace Sh
{
    /// <summary>
    /// A location component driven by game time: from Awake to OnDestroy it is in the location's
    /// timed collection, which calls UpdateGameTime as the server time goes on.
    /// </summary>
    public abstract class TimeDependedBehaviour : MonoBehaviour, ITimeDependentBehaviour
    {
        public TimeDependentType GetTimeDependentType()
        {
            return TimeDependentType.LocationBehaviour;
        }

        public int GetTimeDependentId()
        {
            return GetInstanceID();
        }

        public abstract void UpdateGameTime();

        protected virtual void Awake()
        {
            Game.Instance.TimedGameObjectsCollection.AddBehaviour(this);
        }

        protected virtual void OnDestroy()
        {
            if (Game.Instance != null)
                Game.Instance.TimedGameObjectsCollection.RemoveBehaviour(this);
        }
    }
}
