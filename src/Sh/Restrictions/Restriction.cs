/*
 * Turns serialized Restriction records into BaseRestriction objects, checks them against a
 * RestrictionContext, and reports which ones failed. RestrictionsCollection builds its list
 * through BaseRestriction.Create. It either answers with one bool or passes itself to
 * RestrictionsResult, which keeps the failed restrictions. Callers choose what to learn about each
 * failure by passing a projection, such as the restriction itself or its description.
 * RestrictionTimeSinceRegistration is one concrete restriction, comparing the owner's game age
 * with a configured value.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Sh.Restrictions.Context;
using Sh.Settings;
using Sh.Utils.Log;

namespace Sh.Restrictions
{
	public class RestrictionsResult<TNotCompletedData>
	{
		private readonly bool _isRestrictionsComplete;
		private readonly IEnumerable<TNotCompletedData> _notCompletedData;

		public RestrictionsResult (
			RestrictionsCollection restrictions, RestrictionContext context, Func<BaseRestriction, TNotCompletedData> resultGetter)
		{
			// Each restriction's Check runs once here, and the list is built so that the
			// completeness flag and the failure data come from the same pass.
			var notCompletedRestrictions = restrictions
				.Where (r => !r.Check (context))
				.ToList ();
			_isRestrictionsComplete = !notCompletedRestrictions.Any ();
			// Select is deferred, so resultGetter runs again each time NotCompletedData is
			// enumerated, though Check is not re-run.
			_notCompletedData = notCompletedRestrictions.Select (resultGetter);
		}

		public IEnumerable<TNotCompletedData> NotCompletedData
		{
			get { return _notCompletedData; }
		}

		public static implicit operator bool (RestrictionsResult<TNotCompletedData> result)
		{
			// A null result converts to true, as does a result where every restriction passed; an
			// empty collection also gives true.
			return result == null || result._isRestrictionsComplete;
		}
	}

	public class RestrictionsCollection : IEnumerable<BaseRestriction>
	{
		private readonly List<BaseRestriction> _restrictions = new List<BaseRestriction> ();

		public RestrictionsCollection (IEnumerable<Restriction> restrictions)
		{
			_restrictions.AddRange (restrictions.Select (BaseRestriction.Create));
		}

		public RestrictionsCollection (Restriction restriction)
		{
			_restrictions.Add (BaseRestriction.Create (restriction));
		}

		public bool Check (RestrictionContext context)
		{
			// All stops at the first failing restriction, unlike RestrictionsResult, which checks
			// every one; an empty collection passes.
			return _restrictions.All (restriction => restriction.Check (context));
		}

		public RestrictionsResult<TResult> CheckOrGetNotCompletedData<TResult> (
			RestrictionContext context, Func<BaseRestriction, TResult> resultGetter)
		{
			return new RestrictionsResult<TResult> (this, context, resultGetter);
		}

		public RestrictionsResult<BaseRestriction> CheckOrGetNotCompleted (RestrictionContext context)
		{
			return CheckOrGetNotCompletedData (context, restriction => restriction);
		}

		public RestrictionsResult<string> CheckOrGetNotCompletedShortDescriptions (RestrictionContext context)
		{
			return CheckOrGetNotCompletedData (context, restriction => restriction.GetShortDescription ());
		}

		public RestrictionsResult<string> CheckOrGetNotCompletedDescriptions (RestrictionContext context)
		{
			return CheckOrGetNotCompletedData (context, restriction => restriction.GetDescription ());
		}

		public IEnumerator<BaseRestriction> GetEnumerator ()
		{
			return _restrictions.GetEnumerator ();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator ()
		{
			return GetEnumerator ();
		}

		public ReadOnlyCollection<string> GetAllDescriptions ()
		{
			var list = new List<string> ();
			foreach (var restriction in _restrictions) {
				// Restrictions whose HasDescription is false are left out, so the list can be
				// shorter than the collection.
				if (restriction.HasDescription ())
					list.Add (restriction.GetDescription ());
			}
			return list.AsReadOnly ();
		}
	}

	public class RestrictionTimeSinceRegistration : BaseRestriction
	{
		private readonly TimeSinceRegistrationRestriction _concreteRestriction;

		public RestrictionTimeSinceRegistration (Restriction serialized) : base (serialized)
		{
			_concreteRestriction = serialized.GetExtension (TimeSinceRegistrationRestriction.Ext);
		}

		protected override bool InternalCheck (RestrictionContext context)
		{
			if (Game.IsNotOurNormalLocation ()) {
				Logger.Error ("RestrictionTimeSinceRegistration.InternalCheck no game or visit");
				return false;
			}

			// Elapsed time is the server clock minus the owner's game creation time;
			// CheckByCompareType decides how it is compared with the configured threshold.
			var gameTime = GameTime.ServerTime - Main.Instance.Session.Owner.GameCreateTime;
			return CheckByCompareType (_concreteRestriction.CompareType, _concreteRestriction.TimeSinceRegistration, gameTime);
		}
	}
}
