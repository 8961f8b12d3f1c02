/*
 * Passes when the current throne room grade is at least the required grade: grade 4 passes a
 * requirement of 4, grade 3 does not. The message names the required level, and there is no
 * dialog.
 */
namespace Sh.Checkers.Single
{
    public class ThroneRoomGradeChecker : SimpleSingleChecker
    {
	    private readonly int _requiredThroneRoomGrade;

	    public ThroneRoomGradeChecker(int requiredGrade)
	    {
		    _requiredThroneRoomGrade = requiredGrade;
	    }

	    protected override bool InternalCheck()
	    {
		    return Game.Instance.Location.Rooms.GetThroneRoomGrade() >= _requiredThroneRoomGrade;
	    }

	    public override string GetNotificationMessage()
	    {
		    return Localization.Get("LID.Rooms.ThroneRoomLevelNeed", _requiredThroneRoomGrade);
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
