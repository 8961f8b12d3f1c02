/*
 * Holds premium account location features, one integrator per feature type, and tracks the throne
 * room grade of the player's own location to decide whether premium info is shown. SetData merges
 * each account feature into a new or existing integrator and subscribes to the
 * after-location-loaded event. That handler records the current throne grade and hooks room
 * completion and pre-destruction events, and the pre-destruction handler removes both hooks again.
 * Clear drops all integrators and the after-loaded subscription.
 */
using System.Collections.Generic;
using Sh.Settings;
using Sh.Utils;
using Log = Sh.Utils.Log;

namespace Sh.Premium
{
    public class PremiumAccountHelper
    {
        private readonly Dictionary<LocationFeature.Types.FeatureType, LocationFeatureIntegrator> _integrators;
        private bool _initialized;
        private int _currentThroneGradeRoom;

        public PremiumAccountHelper()
        {
            _integrators = new Dictionary<LocationFeature.Types.FeatureType, LocationFeatureIntegrator>();
        }

        public T GetFeature<T>(LocationFeature.Types.FeatureType featureType) where T : LocationFeatureIntegrator
        {
            if (_integrators.ContainsKey(featureType))
            {
                // The as cast returns null without logging if the stored integrator is not of type
                // T.
                return _integrators[featureType] as T;
            }

            Log.Logger.Error("can't find FeatureAggregator with type " + featureType);
            return null;
        }

        public bool HasFeature(LocationFeature.Types.FeatureType featureType)
        {
            return _integrators.ContainsKey(featureType);
        }

        public void SetData(PremiumAccount account)
        {
            _initialized = true;

            foreach (var accFeature in account.FeaturesList)
            {
                LocationFeatureIntegrator feature;
                // An existing integrator for the type is reused, so features of the same type
                // merge into it.
                if (!_integrators.TryGetValue(accFeature.Type, out feature))
                {
                    // New integrators are created with two empty callbacks.
                    feature = LocationFeatureIntegrator.Create(accFeature.Type,
                        a => { }, a => { }
                    );

                    // Keyed by the type the integrator reports rather than by accFeature.Type.
                    _integrators.Add(feature.GetFeatureType(), feature);
                }

                feature.AddFeature(accFeature, int.MaxValue, LocationFeatureIntegrator.FeatureSource.Premium, false);
            }

            // The throne grade is captured only when our location loads; until then the stored
            // grade stays at its previous value, which is 0 at first.
            AfterLocationLoadedCommands.Instance.AfterOurLocationLoaded += OnOurLocationCreated;
        }

        private void OnOurLocationCreated()
        {
            // Only the player's own normal location is tracked; other locations add no handlers.
            if (Game.IsOurNormalLocation())
            {
                _currentThroneGradeRoom = Game.Instance.Location.Rooms.GetThroneRoomGrade();
                Game.Instance.Location.Rooms.OnRoomConstructionComplete += OnRoomConstructionComplete;
                AfterLocationLoadedCommands.Instance.BeforeLocationDestruction += OnBeforeLocationDestroyed;
            }
        }

        private void OnBeforeLocationDestroyed()
        {
            if (Game.IsOurNormalLocation())
            {
                // Removes itself along with the room handler, so the next load subscribes again.
                AfterLocationLoadedCommands.Instance.BeforeLocationDestruction -= OnBeforeLocationDestroyed;
                Game.Instance.Location.Rooms.OnRoomConstructionComplete -= OnRoomConstructionComplete;
            }
        }

        private void OnRoomConstructionComplete(Sh.Rooms.RoomBase room)
        {
            if (room.Room.Type == Room.Types.Type.THRONE)
            {
                // Any throne room completion updates the grade, whatever its value.
                _currentThroneGradeRoom = room.Room.Grade;
            }
        }

        public void Clear()
        {
            _integrators.Clear();
            // Leaves _initialized and the stored throne grade unchanged.
            AfterLocationLoadedCommands.Instance.AfterOurLocationLoaded -= OnOurLocationCreated;
        }

        public bool IsInitialized()
        {
            return _initialized;
        }

        public bool IsShowPremiumInfo()
        {
            // With a minimum of 5, a grade of 5 shows premium info and a grade of 4 does not.
            return _currentThroneGradeRoom >= DataHelper.GlobalSettings.PremiumSettings.MinLevelThroneRoomToshowPremium;
        }
    }
}
