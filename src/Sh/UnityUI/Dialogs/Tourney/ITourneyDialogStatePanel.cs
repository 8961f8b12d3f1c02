using UnityEngine;

namespace Sh.UnityUI.Dialogs.Tourney
{
    /// <summary>
    /// The tourney's state panel as other dialogs show a copy of it.
    /// </summary>
    public interface ITourneyDialogStatePanel
    {
        RectTransform CloneView(Transform parentTransform);
    }
}
