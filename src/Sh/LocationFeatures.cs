/*
 * Keeps one feature integrator per location feature type, lets callers look one up by type, and
 * rebroadcasts integrator changes through public events. AddFromPremiumAccount feeds every feature
 * of a premium account into the matching integrator and creates that integrator on first use, but
 * only while the given end time is still ahead of server time. Each integrator is created with
 * this class's OnChanged and OnBeforeChange callbacks, so listeners to the two events hear about
 * changes in any integrator. As a session time-dependent behaviour, UpdateGameTime updates every
 * integrator and drops those left empty, so HasFeature turns false once a feature type runs out.
 */
using System.Collections.Generic;
using Sh.Settings;
using Sh.Utils.Log;

namespace Sh
{
    public class LocationFeatures : ITimeDependentBehaviour
    {
        public delegate void OnFeatureChanged(LocationFeature.Types.FeatureType featureType);
        public delegate void OnBeforeFeatureChange(LocationFeature.Types.FeatureType featureType);
        public delegate void OnFeatureLoaded(LocationFeature.Types.FeatureType featureType);
        public event OnFeatureChanged _onFeatureChanged;
        public event OnBeforeFeatureChange _onBeforeFeatureChange;
        public event OnFeatureLoaded _onFeatureLoaded;

        /// <summary>
        /// Holds at most one integrator per key, keyed by the type the integrator itself reports.
        /// </summary>
        private readonly Dictionary<LocationFeature.Types.FeatureType, LocationFeatureIntegrator> _integrators;

        public LocationFeatures()
        {
            _integrators = new Dictionary<LocationFeature.Types.FeatureType, LocationFeatureIntegrator>();
        }

        public bool HasFeature(LocationFeature.Types.FeatureType featureType)
        {
            return _integrators.ContainsKey(featureType);
        }

        /// <summary>
        /// Returns null in two cases: when no integrator exists, which logs an error, and silently
        /// when the stored integrator is not a T, because of the as cast.
        /// </summary>
        public T GetFeature<T>(LocationFeature.Types.FeatureType featureType) where T : LocationFeatureIntegrator
        {
            if (_integrators.ContainsKey(featureType))
            {
                return _integrators[featureType] as T;
            }

            Logger.Error("can't find FeatureAggregator with type " + featureType);
            return null;
        }

        public void Clear()
        {
            _integrators.Clear();
        }

        public void AddFromPremiumAccount(int premiumId, int endTime, bool fromReward)
        {
            PremiumAccount pa = DataHelper.GetPremiumAccount(premiumId);

            // An already expired premium adds no features, but the premium state below is still
            // initialized with it.
            if (endTime > Sh.GameTime.ServerTime)
            {
                foreach (LocationFeature feature in pa.FeaturesList)
                {
                    LocationFeatureIntegrator integrator;
                    if (!_integrators.TryGetValue(feature.Type, out integrator))
                    {
                        integrator = LocationFeatureIntegrator.Create(feature.Type, OnChanged, OnBeforeChange);
                        _integrators.Add(integrator.GetFeatureType(), integrator);
                    }

                    integrator.AddFeature(feature, endTime, LocationFeatureIntegrator.FeatureSource.Premium, fromReward);
                    // Fires once per listed feature, so a premium carrying two features of the
                    // same type raises it twice for that type; reward grants never raise it.
                    if (!fromReward && _onFeatureLoaded != null)
                    {
                        _onFeatureLoaded(feature.Type);
                    }
                }
            }

            // The third argument is the opposite of fromReward, so it is true for a non-reward
            // premium.
            Main.Instance.Session.PremiumState.Init(pa, endTime, !fromReward);
        }

        private void OnBeforeChange(LocationFeature.Types.FeatureType type)
        {
            if (_onBeforeFeatureChange != null)
            {
                _onBeforeFeatureChange(type);
            }
        }

        private void OnChanged(LocationFeature.Types.FeatureType type)
        {
            if (_onFeatureChanged != null)
            {
                _onFeatureChanged(type);
            }
        }

        public void UpdateGameTime()
        {
            // Empty types are collected first and removed in a second loop, because removing from
            // a Dictionary while enumerating it throws InvalidOperationException.
            List<LocationFeature.Types.FeatureType> featureTypes = new List<LocationFeature.Types.FeatureType>();
            foreach (var pair in _integrators)
            {
                pair.Value.Update();
                if (pair.Value.Empty())
                {
                    featureTypes.Add(pair.Value.GetFeatureType());
                }
            }

            foreach (LocationFeature.Types.FeatureType type in featureTypes)
            {
                _integrators.Remove(type);
            }
        }

        public TimeDependentType GetTimeDependentType()
        {
            return TimeDependentType.SessionBehaviour;
        }

        public int GetTimeDependentId()
        {
            return 6;
        }
    }
}
