/*
 * Exposes the global map's clickable targets as events. Scene handlers call the public click
 * methods, which forward to whatever listeners have subscribed. Festival island visibility is
 * passed through to the island controller.
 */
using Sh.UnityUI.Screens.BattleMap;
using Sh.Utils.Log;
using UnityEngine;

namespace Sh.BattleMap {
    public class GlobalMapView : BattleMapView {
        public Transform portalAnchor;
        public Transform torneyAnchor;
        public TravelZoneCollider[] zoneColliders;

        public Animator[] clouds;
        public GlobalMapIslandViewController island;

        public event System.Action<int> OnZoneClicked;
        public event System.Action OnPortalClicked;
        public event System.Action OnTourneyClicked;
        public event System.Action OnFestivalZoneClicked;
		public event System.Action OnCrusadeShipClicked;
		public event System.Action OnOtherZoneClicked;

		/// <summary>
		/// Each click method checks for a subscriber first, so a click with no listener does
		/// nothing instead of throwing a null reference exception.
		/// </summary>
		public void ZoneClicked(int zoneId) {
            if (OnZoneClicked != null) {
                OnZoneClicked(zoneId);
            }
        }

        public void PortalClicked() {
            if (OnPortalClicked != null) {
                OnPortalClicked();
            }
        }

	    public void OtherZoneClicked() {
			if (OnOtherZoneClicked != null) {
		        OnOtherZoneClicked();
	        }
	    }

        public void TourneyClicked() {
            if (OnTourneyClicked != null) {
                OnTourneyClicked();
            }
        }

        public void FestivalZoneClicked() {
            if (OnFestivalZoneClicked != null) {
                OnFestivalZoneClicked();
            }
        }

	    public void CrusadeShipClicked() {
		     if (OnCrusadeShipClicked != null) {
		          OnCrusadeShipClicked();
	          }
	    }

        /// <summary>
        /// Delegates to the island controller, which must be assigned in the scene or this call
        /// throws.
        /// </summary>
        public void SetFestivalIslandActive(bool isFestivalActive) {
            island.SetFestivalIslandActive(isFestivalActive);
        }
    }
}
