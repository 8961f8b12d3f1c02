using UnityEngine;

namespace Sh.UnityUI.LocationObjectsElements
{
    /// <summary>
    /// What a battle popup over a unit shows: it builds its content in the popup's container and
    /// gives it back when the popup is done.
    /// </summary>
    public interface IUnitBattlePopupRecord
    {
        void CreateContent(RectTransform container);
        void ReleaseContent();
    }
}
