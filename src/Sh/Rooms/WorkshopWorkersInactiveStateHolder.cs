/*
 * Marks the workshop's workers inactive whenever the room has no craft in its slot, re-evaluating
 * on each craft state change. A finished but uncollected craft still counts as active. Awake
 * requires a WorkshopRoomStateHolder on the same object.
 */
using Sh.Units;
using UnityEngine;

namespace Sh.Rooms
{
    public class WorkshopWorkersInactiveStateHolder : WorkersInactiveStateHolder
	{
		WorkshopRoomStateHolder _workshop;
		
		protected override void Awake()
		{
			base.Awake();
			
			_workshop = gameObject.GetComponent<WorkshopRoomStateHolder>();
			_workshop.OnCraftStateChanged += UpdateWorkersInactiveState;
		}

		protected void OnDestroy()
		{
			if (_workshop != null)
			{
				_workshop.OnCraftStateChanged -= UpdateWorkersInactiveState;
			}
		}

		protected override void UpdateWorkerInactiveState(Unit unit)
		{
		    unit.SetInactive(!_workshop.HasActiveCraftElement());
		}		

	}
}
