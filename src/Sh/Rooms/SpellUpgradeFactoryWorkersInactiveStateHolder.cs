/*
 * Marks upgrade room workers inactive while no spell upgrade runs. All workers are refreshed on
 * each OnChanged of the room, and OnDestroy removes the subscription made in Awake.
 */
using Sh.Rooms.SpellFactory;
using Sh.Units;

namespace Sh.Rooms
{
    public class SpellUpgradeFactoryWorkersInactiveStateHolder : WorkersInactiveStateHolder
    {
        private SpellUpgradeFactoryRoom _spellUpgradeFactory;

        protected override void Awake()
        {
            base.Awake();
            _spellUpgradeFactory = gameObject.GetComponent<SpellUpgradeFactoryRoom>();
            // Requires a SpellUpgradeFactoryRoom on the same game object.
            _spellUpgradeFactory.OnChanged.Add(UpdateWorkersInactiveState);
        }

        protected void OnDestroy()
        {
            if (_spellUpgradeFactory != null) {
                _spellUpgradeFactory.OnChanged.Remove(UpdateWorkersInactiveState);
            }
        }
        
        protected override void UpdateWorkerInactiveState(Unit unit)
        {
            unit.SetInactive(!_spellUpgradeFactory.IsUpgradingNow());
        }
    }
}
