using UnityEngine;

namespace Sh.UnityUI.GuiSystem
{
    public interface ITooltipsManager
    {
        /// <summary>
        /// Creates the tooltip of type T and shows it under owner at the world position.
        /// </summary>
        T ShowTooltip<T>(GuiBase owner, Vector3 position) where T : BaseTooltip;
    }
}
