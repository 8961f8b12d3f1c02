/*
 * Blocks a room upgrade while the room has a RoomEventController component or its type-specific
 * work is running. That work is a defence upgrade in an arsenal, an active craft in a workshop, a
 * spell upgrade, or spell production. GetNotificationMessage repeats the same order of tests to
 * pick the matching message. Other room types pass with an empty message, and there is no dialog.
 */
using Sh.Defence;
using Sh.Rooms;

namespace Sh.Checkers.Single
{
    public class SpecificRoomUpgradeLogicChecker : SimpleSingleChecker
    {
	    private readonly RoomBase _room;

	    public SpecificRoomUpgradeLogicChecker(RoomBase room)
	    {
		    _room = room;
	    }

	    protected override bool InternalCheck()
	    {
		    // The event test runs first, so it overrides the type-specific result.
		    if (_room.GetComponent<RoomEventController>() != null)
		    {
			    return false;
		    }
		    switch (_room.Room.Type)
		    {
				case Settings.Room.Types.Type.ARSENAL:
					// Arsenal rooms must carry an ArsenalRoom component, because the result of
					// GetComponent is used directly.
					return !_room.GetComponent<ArsenalRoom>().IsUpgradingDefenceNow();
				case Settings.Room.Types.Type.WORKSHOP:
				    return !_room.GetComponent<WorkshopRoomStateHolder>().HasActiveCraftElement();
				case Settings.Room.Types.Type.SPELL_UPGRADE_FACTORY:
					return !_room.GetSpellUpgradeFactory().IsUpgradingNow();
			    case Settings.Room.Types.Type.SPELL_FACTORY:
				    return !_room.GetSpellFactory().HasProduction();
			    default:
				    return true;
			}
	    }

	    public override string GetNotificationMessage()
	    {
		    // These branches must stay in step with InternalCheck so that the message matches the
		    // cause of the failure.
		    if (_room.GetComponent<RoomEventController>() != null)
		    {
				return Localization.Get("LID.RandomEvents.RoomUpgradeProhibited");
		    }
			switch (_room.Room.Type)
			{
				case Settings.Room.Types.Type.ARSENAL:
					return Localization.Get("LID.Arsenal.Messages.FinishDefenceUpgradeBeforeRoomUpgrade");
				case Settings.Room.Types.Type.WORKSHOP:
					return Localization.Get("LID.Workshop.Messages.FinishCraftBeforeRoomUpgrade");
				case Settings.Room.Types.Type.SPELL_UPGRADE_FACTORY:
				    return Localization.Get("LID.SpellFactory.Messages.FinishSpellUpgradeBeforeRoomUpgrade");
			    case Settings.Room.Types.Type.SPELL_FACTORY:
				    return Localization.Get("LID.SpellFactory.Messages.FinishSpellProducingBeforeRoomUpgrade");
			    default:
				    return string.Empty;
			}
	    }

	    public override void ShowDialog(System.Action successCallback)
	    {
		    throw new System.NotSupportedException();
	    }

	    public override bool HasDialog()
	    {
		    return false;
	    }
	}
}
