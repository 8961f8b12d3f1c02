/*
 * Adds the location's resource bars next to a dialog. ShowResources parents them to the dialog's
 * parent, not to the dialog, so OnDestroy must destroy them itself, and it does so only when
 * ShowResources has run.
 */
using Sh;
using Sh.UnityUI;
using UnityEngine;

public class BaseDialogWithResources : BaseDialog
{
    private FullScreenResources _resources;
    private bool _resourcesShown;

    protected FullScreenResources resources => _resources;

    protected void ShowResources()
    {
        _resourcesShown = true;
        _resources = Main.Instance.AddResourceProgressBarsTo(transform.parent, Game.Instance.Location.OurResources, ShouldHaveHorizontalScreenSafeFields());
        _resources.MoveDiamondsToFirstGrid();
        _resources.SetGridAnchoredPositionX(-20f); // надо так как панель теперь по ширине
        _resources.DisableHints();
    }
    
    protected virtual void OnDestroy()
    {
        if(_resourcesShown) Destroy(_resources.gameObject);
    }
}
