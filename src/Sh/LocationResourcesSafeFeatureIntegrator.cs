/*
 * Sums the coefficients of all active resource-safe features per resource type and uses the sum to
 * set how much of each resource is protected. Both getters walk the base class's _features list.
 * For each feature they add the coefficient of the first entry whose type matches, and features
 * without a matching entry are skipped. ApplyFeature then sets each current resource's safe
 * deposit to the smaller of the current amount and the maximum scaled by the capacity coefficient.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Sh.Settings;

namespace Sh
{
    public class LocationResourcesSafeFeatureIntegrator : LocationFeatureIntegrator
    {
        public LocationResourcesSafeFeatureIntegrator(LocationFeature.Types.FeatureType type, Action<LocationFeature.Types.FeatureType> onFeatureChanged,
            Action<LocationFeature.Types.FeatureType> onBeforeFeatureChange) : base(type, onFeatureChanged, onBeforeFeatureChange) {}

        public float GetMaxCapacityCoefficient(ResourceType type)
        {
            // With no features or no matching entries the sum stays 0, which makes ApplyFeature
            // set that resource's deposit to 0.
            float integratedCoefficient = 0;

            foreach (FeatureByTime feature in _features)
            {
                LocationResourcesSafeFeature safeFeature = feature._feature.GetExtension(LocationResourcesSafeFeature.Ext);
                // FirstOrDefault reads only the first entry for the type in each feature; any
                // later entries of the same type in that feature are ignored.
                ResourceCoefficient resourceCoef = safeFeature.CapacityCoefficientsList.FirstOrDefault(item => item.Type == type);

                if (resourceCoef != null)
                {
                    integratedCoefficient += resourceCoef.Coefficient;
                }
            }

            return integratedCoefficient;
        }

        /// <summary>
        /// Same summing as the capacity getter, but over each feature's collect coefficient list;
        /// nothing in this class calls it.
        /// </summary>
        public float GetCollectResourceCoefficient(ResourceType type)
        {
            float integratedCoefficient = 0;

            foreach (FeatureByTime feature in _features)
            {
                LocationResourcesSafeFeature safeFeature = feature._feature.GetExtension(LocationResourcesSafeFeature.Ext);
                ResourceCoefficient resourceCoef = safeFeature.CollectCoefficientsList.FirstOrDefault(item => item.Type == type);

                if (resourceCoef != null)
                {
                    integratedCoefficient += resourceCoef.Coefficient;
                }
            }

            return integratedCoefficient;
        }

        protected override void ApplyFeature()
        {
            LocationResourcesCollection locationResources = Game.Instance.Location.OurResources;
            ResourcesCollection safeFeatureResources = locationResources.Current;
            ResourcesCollection maxResources = locationResources.Max;
            
            foreach (KeyValuePair<ResourceType, int> rc in safeFeatureResources)
            {
                // Example: current 500, max 1000, coefficient 0.3 gives Min(500, 300) = 300. The
                // int cast truncates, so a product of 333.7 becomes 333.
                locationResources.SafeDeposit[rc.Key] =
                    (int) Math.Min(safeFeatureResources[rc.Key], maxResources[rc.Key] * GetMaxCapacityCoefficient(rc.Key));
            }
        }
    }
}
