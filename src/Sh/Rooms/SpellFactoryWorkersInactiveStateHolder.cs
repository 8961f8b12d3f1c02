/*
 * Marks spell factory workers inactive whenever the factory has no production. All workers are
 * re-evaluated on each production queue change, through a subscription made in Awake and removed
 * in OnDestroy.
 */
using Sh.Rooms.SpellFactory;
using Sh.Units;

namespace Sh.Rooms
{
    public class SpellFactoryWorkersInactiveStateHolder : WorkersInactiveStateHolder
    {
        private SpellFactoryRoom _spellFactory;

        protected override void Awake()
        {
            base.Awake();
            _spellFactory = gameObject.GetComponent<SpellFactoryRoom>();
            _spellFactory.QueueChanged += OnQueueChanged;
        }

        protected void OnDestroy()
        {
            if (_spellFactory != null) {
                _spellFactory.QueueChanged -= OnQueueChanged;
            }
        }

        /// <summary>
        /// The event's arguments are ignored; any queue change refreshes every worker.
        /// </summary>
        private void OnQueueChanged(bool added, int index)
        {
            UpdateWorkersInactiveState();
        }
        
        protected override void UpdateWorkerInactiveState(Unit unit)
        {
            unit.SetInactive(!_spellFactory.HasProduction());
        }
    }
}
