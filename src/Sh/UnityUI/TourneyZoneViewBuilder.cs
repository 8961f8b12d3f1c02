/*
 * Tells the travel map how to present the tourney zone, deriving its lock and disable states from
 * the tourney manager's current state. Only an unavailable state matters. The requirements reason
 * locks the zone, the maintenance or disabled reasons disable it, and any other state leaves it
 * open.
 */
using UnityEngine;
using Sh.Checkers;
using Sh.ServerInteraction;
using Sh.Tourney.States;
using Sh.UnityUI.Dialogs.Tourney;
using Sh.Settings;
using Sh.UnityUI.Screens.BattleMap;
using Sh.Tourney;

namespace Sh.UnityUI
{
	public class TourneyZoneViewBuilder : IZoneViewBuilder
	{
		public string TitleLid
		{
			get
			{
				return "LID.TravelMap.Arena.Title";
			}
		}

		public TitleType LockedTitleType
		{
			get
			{
				return TitleType.Tape;
			}
		}

		public bool IsLocked()
		{
			// Any state other than unavailable, including null, gives false.
			var unavailableState = Main.Instance.Session.TourneyManager.GetState() as Sh.Tourney.States.TourneyStateUnavailable;
			if (unavailableState == null)
			{
				return false;
			}

			return unavailableState.GetReason() == Sh.ServerInteraction.TourneyStateUnavailable.Types.Reason.TOURNEY_UNAVAILABLE_REASON_REQUIREMENTS;
		}

		/// <summary>
		/// Adds no descriptions to the container.
		/// </summary>
		public void BuildDescriptions(Transform descContainer, TravelZoneDescription descPrefab)
		{
		}

		public bool IsDisabled()
		{
			var unavailableState = Main.Instance.Session.TourneyManager.GetState() as Sh.Tourney.States.TourneyStateUnavailable;
			if (unavailableState == null)
			{
				return false;
			}

			var reason = unavailableState.GetReason();
			return reason == Sh.ServerInteraction.TourneyStateUnavailable.Types.Reason.TOURNEY_UNAVAILABLE_REASON_MAINTENANCE ||
			       reason == Sh.ServerInteraction.TourneyStateUnavailable.Types.Reason.TOURNEY_UNAVAILABLE_REASON_DISABLED;
		}

		public void SetObjectNames(GameObject mainObject, GameObject buttonObject)
		{
			mainObject.name = "TourneyZone";
			buttonObject.name = "ZoneButton";
		}

		public string GetUnlockAnimationDisplayedKey()
		{
			return "TourneyZoneView.UnlockAnimationDisplayedKey ";
		}

		public bool IsFakeSpaceEnabled()
		{
			return false;
		}
	}
}
