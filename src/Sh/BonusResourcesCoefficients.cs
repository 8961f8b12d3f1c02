/*
 * Adds up, across all held features, the coefficients that each feature's
 * BonusResourcesCoefficiensFeature extension lists for one resource type; entries for other types
 * are ignored, and no match gives 0.
 */
using System;
using System.Linq;
using Sh.Settings;
using Sh.Utils.Log;
using UnityEngine;
using FeatureType = Sh.Settings.LocationFeature.Types.FeatureType;

namespace Sh
{
	public class BonusResourcesCoefficients : LocationFeatureIntegrator
	{
		public BonusResourcesCoefficients(FeatureType type, Action<FeatureType> onFeatureChanged, Action<FeatureType> onBeforeFeatureChange) : base(type, onFeatureChanged, onBeforeFeatureChange)
		{

		}

		public float GetResourceCoefficient(ResourceType type)
		{
			float resultCoefficient = 0;

			foreach (var featureByTime in _features)
			{
				var feature = featureByTime._feature.GetExtension<BonusResourcesCoefficiensFeature>(BonusResourcesCoefficiensFeature.Ext);
				// Several entries for the same type also add up, whether they sit in one feature
				// or in several: 0.1 and 0.2 in one feature plus 0.5 in another give 0.8.
				resultCoefficient += feature.AdditionalCoefficientsList.Where(c => c.Type == type).Sum(c => c.Coefficient);
			}

			return resultCoefficient;
		}
	}
}
