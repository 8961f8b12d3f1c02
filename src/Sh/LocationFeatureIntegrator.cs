/*
 * Aggregates timed location features of a single type, keeping at most one entry per FeatureSource
 * together with its end time. Create picks a subclass by feature type, and each subclass reads the
 * shared _features list to produce its own aggregate value. AddFeature appends or extends an
 * entry, and Update drops entries whose end time has passed by server time. Both methods wrap
 * their changes in the before and after callbacks. ApplyFeature is a subclass hook that runs only
 * after an added feature is dispatched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.Settings;
using Sh.Utils.Log;
using FeatureType = Sh.Settings.LocationFeature.Types.FeatureType;

namespace Sh
{
	public class LocationFeatureIntegrator
	{
		public enum FeatureSource
		{
			None,
			Premium,
		}

		/// <summary>
		/// Holds one active grant: the feature data, the server time it ends, and where it came
		/// from. _endTime is mutable so that a repeat grant from the same source can extend the
		/// entry in place.
		/// </summary>
		protected class FeatureByTime
		{
			internal FeatureByTime(int endTime, LocationFeature feature, FeatureSource source)
			{
				_endTime = endTime;
				_feature = feature;
				_source = source;
			}

			internal int _endTime;

			internal LocationFeature _feature;

			internal FeatureSource _source;
		}


		private readonly FeatureType _type;

		protected List<FeatureByTime> _features;

		private readonly Action<FeatureType> _onFeatureChanged;
		private readonly Action<FeatureType> _onBeforeFeatureChange;

		protected LocationFeatureIntegrator(FeatureType type, Action<FeatureType> onFeatureChanged, Action<FeatureType> onBeforeFeatureChange)
		{
			_type = type;
			_features = new List<FeatureByTime>();
			_onFeatureChanged = onFeatureChanged;
			_onBeforeFeatureChange = onBeforeFeatureChange;
		}

		/// <summary>
		/// Any type not listed falls back to the base class, which tracks and expires entries but
		/// exposes no aggregate value.
		/// </summary>
		public static LocationFeatureIntegrator Create(FeatureType type, Action<FeatureType> onFeatureChanged, Action<FeatureType> onBeforeFeatureChange)
		{
			switch (type)
			{
				case FeatureType.BUILD_TIME_REDUCTION:
				case FeatureType.CRAFT_TIME_REDUCTION:
				case FeatureType.SPELL_PRODUCTION_TIME_REDUCTION:
				case FeatureType.SPELL_UPGRADE_TIME_REDUCTION:
				case FeatureType.CRAFT_PIECE_DIFFUSE_TIME_REDUCTION:
					{
						return new TimeReductionFeatureIntegrator(type, onFeatureChanged, onBeforeFeatureChange);
					}

				case FeatureType.ADDITIONAL_FRIENDS_GIFT:
				case FeatureType.ADDITIONAL_SPELL_PRODUCTION_SLOTS:
				case FeatureType.ADDITIONAL_HAPPINESS:
					{
						return new AdditionalValueFeatureIntegrator(type, onFeatureChanged, onBeforeFeatureChange);
					}
				case FeatureType.ADDITIONAL_RESOURCES_FROM_PVE:
				case FeatureType.ADDITIONAL_RESOURCES_FROM_PVP:
					{
						return new BonusResourcesCoefficients(type, onFeatureChanged, onBeforeFeatureChange);
					}
				case FeatureType.LOCATION_RESOURCES_SAFE:
					{
						return new LocationResourcesSafeFeatureIntegrator(type, onFeatureChanged, onBeforeFeatureChange);
					}

				default:
					{
						return new LocationFeatureIntegrator(type, onFeatureChanged, onBeforeFeatureChange);
					}
			}
		}

		public void AddFeature(LocationFeature feature, int time, FeatureSource source, bool dispatchChanges)
		{
			if (feature.Type != _type)
			{
				Logger.Error("Incorrect feature type to aggregate ! " + _type);
				return;
			}

			// A second grant from a source that is already present only overwrites the end time.
			// The first feature object is kept, and no callbacks are raised even when
			// dispatchChanges is true.
			if (_features.Any(item => item._source == source))
			{
				FeatureByTime featureByTime = _features.Find(item => item._source == source);
				featureByTime._endTime = time;
				return;
			}

			if (dispatchChanges)
			{
				DispatchBeforeChange();
			}
			_features.Add(new FeatureByTime(time, feature, source));
			// Update runs right after the add, so a feature whose time is already at or before
			// server time is removed again at once. For example, time 100 at server time 120 is
			// removed immediately, with its own before and after callbacks.
			Update();

			if (dispatchChanges)
			{
				ApplyFeature();
				DispatchChanged();
			}
		}

		private void DispatchBeforeChange()
		{
			_onBeforeFeatureChange?.Invoke(_type);
		}

		private void DispatchChanged()
		{
			_onFeatureChanged?.Invoke(_type);
		}

		public LocationFeature.Types.FeatureType GetFeatureType()
		{
			return _type;
		}

		public void Update()
		{
			List<FeatureByTime> itemsForRemove = new List<FeatureByTime>();
			// Expired items are first copied into a separate list so that _features is not
			// modified while it is being enumerated. The callbacks fire only when something was
			// actually removed.
			itemsForRemove.AddRange(_features.Where(feature => feature._endTime <= GameTime.ServerTime));
			if (itemsForRemove.Any())
			{
				DispatchBeforeChange();
			}
			
			foreach (FeatureByTime featureByTime in itemsForRemove)
			{
				_features.Remove(featureByTime);
			}

			if (itemsForRemove.Any())
			{
				DispatchChanged();
			}
		}

		protected virtual void ApplyFeature()
		{

		}

		public bool Empty()
		{
			return !_features.Any();
		}
	}
}
