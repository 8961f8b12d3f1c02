using UnityEngine;

namespace Sh.UnityUI.Dialogs.UnitInfo {

    /// <summary>
    /// One marker of a unit's potential level: lit for the levels the unit has reached.
    /// </summary>
    public class PotentialRare : MonoBehaviour {

        [SerializeField]
        private GameObject _enabled;

        [SerializeField]
        private GameObject _disabled;

        public void SetEnabled( bool isEnabled ) {
            _enabled.SetActive( isEnabled );
            _disabled.SetActive( !isEnabled );
        }

    }

}
