/*
 * Sums the AdditionalValue of the AdditionalValueFeature extension across all features held by the
 * integrator, so overlapping sources stack and an empty list gives 0. Expired entries still count
 * until the base Update removes them.
 */
using System;
using Sh.Settings;
using Sh.Utils.Log;
using UnityEngine;
using FeatureType = Sh.Settings.LocationFeature.Types.FeatureType;

namespace Sh
{
	public class AdditionalValueFeatureIntegrator : LocationFeatureIntegrator
	{

		public AdditionalValueFeatureIntegrator(FeatureType type, Action<FeatureType> onFeatureChanged, Action<FeatureType> onBeforeFeatureChange) : base(type, onFeatureChanged, onBeforeFeatureChange)
		{

		}

		public int GetAdditionalValue()
		{
			int additionalValue = 0;
			foreach (var featureByTime in _features)
			{
				AdditionalValueFeature feature = featureByTime._feature.GetExtension<AdditionalValueFeature>(AdditionalValueFeature.Ext);
				additionalValue += feature.AdditionalValue;
			}

			return additionalValue;
		}

	}
}
