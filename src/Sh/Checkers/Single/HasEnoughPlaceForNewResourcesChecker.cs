/*
 * Checks whether a set of incoming resources fits into the location's storage. On failure, a
 * yes/no dialog asks the player to go ahead anyway, with texts the caller can override. Confirming
 * calls AddThisToCache before the success callback, and the dialog exists only when
 * Game.IsOurNormalLocation() is true.
 */
using Sh.UnityUI;
using Sh.UnityUI.GuiSystem;

namespace Sh.Checkers.Single
{
    public class HasEnoughPlaceForNewResourcesChecker : CachedSingleChecker
    {
	    private readonly ResourcesCollection _resources;
	    private readonly DialogCaptions _captions;

	    public HasEnoughPlaceForNewResourcesChecker(ResourcesCollection resources, DialogCaptions captions)
	    {
		    _resources = resources;
		    _captions = captions;
	    }

	    protected override bool InternalCheck()
	    {
		    return Game.Instance.Location.OurResources.HasEnoughPlaceForAllResources(_resources);
	    }

	    public override string GetNotificationMessage()
	    {
		    return Localization.Get("LID.HasNotCapacity.Description");
	    }

	    public override void ShowDialog(System.Action successCalback)
	    {
		    SimpleDialog dialog = Main.Instance.GuiManager.ShowDialog<SimpleDialog>();
		    // Each caption falls back to its localized default when null or empty. A
		    // default-initialized DialogCaptions therefore shows only default texts.
		    dialog.InitYesNoDialog(
			    !string.IsNullOrEmpty(_captions.Caption) ? _captions.Caption : Localization.Get("LID.HasNotCapacity.Label"),
			    !string.IsNullOrEmpty(_captions.Description) ? _captions.Description : Localization.Get("LID.HasNotCapacity.Description"),
			    !string.IsNullOrEmpty(_captions.OkButton) ? _captions.OkButton : Localization.Get("LID.Window.Button.Ok"),
			    !string.IsNullOrEmpty(_captions.CancelButton) ? _captions.CancelButton : Localization.Get("LID.Window.Button.Cancel"));
		    dialog.OnYesNo = value =>
		    {
			    if (value)
			    {
				    AddThisToCache();
					successCalback();
				}
		    };
	    }

	    public override bool HasDialog()
	    {
		    return Game.IsOurNormalLocation();
	    }

	    /// <summary>
	    /// Optional caller-supplied texts for the dialog. Unset fields mean defaults.
	    /// </summary>
	    public struct DialogCaptions
	    {
			public string Caption;
		    public string Description;
			public string OkButton;
			public string CancelButton;
		}
    }
}
