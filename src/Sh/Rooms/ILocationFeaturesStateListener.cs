using System.Collections.Generic;
using Sh.Settings;

namespace Sh.Rooms
{
    /// <summary>
    /// A room part whose timing depends on location features (time reductions): it banks its
    /// progress before a feature it listens to changes and refreshes after.
    /// </summary>
    public interface ILocationFeaturesStateListener
    {
        IList<LocationFeature.Types.FeatureType> GetTypesToListen();
        void OnBeforeFeatureChange();
        void OnFeatureChanged();
        void OnFeatureLoaded();
    }
}
