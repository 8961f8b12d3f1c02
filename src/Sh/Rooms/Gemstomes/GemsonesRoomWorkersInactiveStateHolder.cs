/*
 * Sets this gemstones room's workers inactive unless a diffuse is being performed, and
 * re-evaluates them whenever the room's diffuse state changes.
 */
using Sh.Units;

namespace Sh.Rooms.Gemstomes
{
	public class GemsonesRoomWorkersInactiveStateHolder : WorkersInactiveStateHolder
	{
		private GemstonesRoom _room;

		protected override void Awake()
		{
			base.Awake();
			_room = gameObject.GetComponent<GemstonesRoom>();
			// The inherited UpdateWorkersInactiveState re-runs the per-worker check on every
			// diffuse state change.
			_room.OnDiffuseStateChanged += UpdateWorkersInactiveState;
		}

		protected void OnDestroy()
		{
			if (_room != null)
				_room.OnDiffuseStateChanged -= UpdateWorkersInactiveState;
		}
		
		protected override void UpdateWorkerInactiveState(Unit unit)
		{
			unit.SetInactive(!_room.IsDiffusePerformed());
		}
	}
}
