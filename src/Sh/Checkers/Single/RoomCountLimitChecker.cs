/*
 * Passes while the number of rooms with this id is below the limit set by the current throne room
 * grade. Its message names the throne room level that allows one more room, or says the maximum
 * count is reached. It has no dialog.
 */
using Sh.Rooms;

namespace Sh.Checkers.Single
{
    public class RoomCountLimitChecker : SimpleSingleChecker
    {
	    private readonly global::Sh.Settings.Room _room;

	    public RoomCountLimitChecker(global::Sh.Settings.Room room)
	    {
		    _room = room;
	    }

	    protected override bool InternalCheck()
	    {
		    int roomCount = Game.Instance.Location.Rooms.GetRoomCount(_room.Id);
		    int throneRoomLevel = Game.Instance.Location.Rooms.GetThroneRoomGrade();
		    int countLimit = ThroneRoomSettings.GetCountForArticle(_room.Id, throneRoomLevel);
		    // With a limit of 3, two rooms pass and three fail.
		    return roomCount < countLimit;
	    }

	    public override string GetNotificationMessage()
	    {
		    int throneRoomLevel = Game.Instance.Location.Rooms.GetThroneRoomGrade();
		    int countLimit = ThroneRoomSettings.GetCountForArticle(_room.Id, throneRoomLevel);
		    // Looks up the first throne level whose limit covers countLimit + 1 rooms, which is
		    // one more than allowed now.
		    int throneRoomNextAvailableLevel =
			    ThroneRoomSettings.GetFirstValidThroneLevelForRoom(_room.Id, countLimit + 1);
		    // A result of int.MaxValue selects the max-count message instead of a level.
		    if (throneRoomNextAvailableLevel < int.MaxValue)
		    {
			    return Localization.Get("LID.Rooms.ThroneRoomLevelNeed", throneRoomNextAvailableLevel);
		    }
		    return Localization.Get("LID.Shop.MaxRoomsCount");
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
