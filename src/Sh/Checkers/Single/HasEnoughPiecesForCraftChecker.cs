/*
 * Checks whether a workshop holds enough pieces to start crafting one craft element by asking the
 * workshop state holder. On failure it shows a notice with only an OK button.
 */
using Sh.Rooms;
using static Sh.Settings.CraftRules.Types;
using Sh.UnityUI;
using Sh.UnityUI.GuiSystem;

namespace Sh.Checkers.Single
{
    public class HasEnoughPiecesForCraftChecker : SimpleSingleChecker
    {
	    private readonly WorkshopRoomStateHolder _workshop;
	    private readonly CraftElement _craftElement;

	    public HasEnoughPiecesForCraftChecker(WorkshopRoomStateHolder workshop, CraftElement craftElement)
	    {
		    _workshop = workshop;
			_craftElement = craftElement;
	    }

	    protected override bool InternalCheck()
	    {
		    return _workshop.CanStartCraftByPieces(_craftElement);
	    }

	    public override string GetNotificationMessage()
	    {
		    return Localization.Get("LID.Window.Workshop.NotEnoughCraftPieces");
	    }

	    /// <summary>
	    /// The success callback is ignored here. The OK dialog only informs, so the blocked craft
	    /// never continues from this dialog.
	    /// </summary>
	    public override void ShowDialog(System.Action successCallback)
	    {
		    SimpleDialog dialog = Main.Instance.GuiManager.ShowDialog<SimpleDialog>();
		    dialog.InitOkDialog(
				Localization.Get("LID.Attention"),
				GetNotificationMessage(), Localization.Get("LID.Ok"));
        }

	    public override bool HasDialog()
	    {
		    return true;
	    }
	}
}
