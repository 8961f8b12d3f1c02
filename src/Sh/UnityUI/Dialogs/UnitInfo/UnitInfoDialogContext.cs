/*
 * Holds the unit info dialog's settings: four flags and a location resources context, each set
 * once by the constructor and read-only from outside.
 */
namespace Sh.UnityUI.Dialogs.UnitInfo {
    public class UnitInfoDialogContext {
        /// <summary>
        /// Arguments are positional, and isEditableUnit comes before destroyOriginal here, the
        /// reverse of the property order, so callers must follow this signature.
        /// </summary>
        public UnitInfoDialogContext(
            bool isOnlyViewMode,
            bool isEditableUnit,
            bool destroyOriginal,
            bool hidePotential,
            ILocationResourcesContext locationResources
        ) {
            IsOnlyViewMode = isOnlyViewMode;
            DestroyOriginal = destroyOriginal;
            IsEditableUnit = isEditableUnit;
            HidePotential = hidePotential;
            LocationResources = locationResources;
        }

        public bool IsOnlyViewMode { get; private set; }
        public bool DestroyOriginal { get; private set; }
        public bool IsEditableUnit { get; private set; }
        public bool HidePotential { get; private set; }
        public ILocationResourcesContext LocationResources { get; private set; }
    }
}
