/*
 * Adds up the ReductionValue of every feature in the base class's _features list. With no features
 * the result is 0; features of 0.1 and 0.2 give about 0.3, with float rounding.
 */
using System;
using Sh.Settings;

namespace Sh
{
    public class TimeReductionFeatureIntegrator : LocationFeatureIntegrator
    {
        public TimeReductionFeatureIntegrator(LocationFeature.Types.FeatureType type, Action<LocationFeature.Types.FeatureType> onFeatureChanged, Action<LocationFeature.Types.FeatureType> onBeforeFeatureChange)
            : base(type, onFeatureChanged, onBeforeFeatureChange) {}

        public float GetIntegratedTimeReduction()
        {
            float integratedCoefficient = 0;

            foreach (FeatureByTime feature in _features)
            {
                ReductionTimeFeature rtf = feature._feature.GetExtension(ReductionTimeFeature.Ext);
                integratedCoefficient += rtf.ReductionValue;
            }

            return integratedCoefficient;
        }
    }
}
