/*
 * Passes when at least one position exists where a new room of the given settings can be placed.
 * It has no dialog: ShowDialog throws NotSupportedException, so callers must consult HasDialog
 * first.
 */
using Sh.Rooms;
using Sh.Settings;

namespace Sh.Checkers.Single
{
    public class HasFreeSpaceChecker : SimpleSingleChecker
    {
	    private readonly global::Sh.Settings.Room _room;

	    public HasFreeSpaceChecker(global::Sh.Settings.Room room)
	    {
		    _room = room;
	    }

	    protected override bool InternalCheck()
	    {
		    return Game.Instance.Location.Rooms.GetPositionsForNewRoom(_room, false).Count > 0;
	    }

	    public override string GetNotificationMessage()
	    {
		    return Localization.Get("LID.Rooms.Restrictions.NotFreeSpace");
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
