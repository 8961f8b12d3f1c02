/*
 * Keeps time-dependent behaviours in update order: each insertion places a behaviour by its type,
 * then by its id, and an update walks a snapshot of the list.
 */
using System.Collections.Generic;
using Logger = Sh.Utils.Log.Logger;

namespace Sh
{
    /// <summary>
    /// The behaviours that follow the game's clock, kept sorted by type, then by id. A behaviour
    /// removed during an update is skipped for the rest of that update.
    /// </summary>
    public class TimedGameObjectsCollection : ITimeDependedObjectsCollection
    {
        private readonly List<ITimeDependentBehaviour> _behaviours = new List<ITimeDependentBehaviour>();

        public void AddBehaviour(ITimeDependentBehaviour behaviour)
        {
            if (_behaviours.Contains(behaviour))
            {
                Logger.Warning("TimedGameObjectsCollection.AddBehaviour already contains " + behaviour.GetType().Name);
                return;
            }

            // The first entry that sorts after the new one marks its place, and when none is found
            // (-1) the new one is appended. With ids 15 and 17 of one type present, 16 lands
            // between them, and an equal key goes after the existing ones.
            int index = _behaviours.FindIndex(b => Compare(behaviour, b) < 0);
            _behaviours.Insert(index < 0 ? _behaviours.Count : index, behaviour);
        }

        public void RemoveBehaviour(ITimeDependentBehaviour behaviour)
        {
            _behaviours.Remove(behaviour);
        }

        public void Reset()
        {
            _behaviours.Clear();
        }

        public void UpdateGameTime()
        {
            // The snapshot lets behaviours add or remove others mid-update; any added during this
            // pass first update on the next step.
            foreach (ITimeDependentBehaviour behaviour in _behaviours.ToArray())
            {
                if (_behaviours.Contains(behaviour))
                {
                    behaviour.UpdateGameTime();
                }
            }
        }

        private static int Compare(ITimeDependentBehaviour a, ITimeDependentBehaviour b)
        {
            int byType = a.GetTimeDependentType().CompareTo(b.GetTimeDependentType());
            return byType != 0 ? byType : a.GetTimeDependentId().CompareTo(b.GetTimeDependentId());
        }
    }
}
