using UnityEngine;

namespace Sh.UnityUI
{
    /// <summary>
    /// Moves a view into another container of a dialog, when the dialog's prefab has it.
    /// </summary>
    public static class EquipmentContainerHelper
    {
        public static bool TryChangeParent(RectTransform view, RectTransform container, int siblingIndex)
        {
            if (container == null)
            {
                return false;
            }

            view.SetParent(container, false);
            view.SetSiblingIndex(siblingIndex);
            return true;
        }
    }
}
