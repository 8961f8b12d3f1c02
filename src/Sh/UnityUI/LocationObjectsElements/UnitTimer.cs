/*
 * Shows a countdown above a unit that waits in a queue. It registers with the game's timed-objects
 * collection in Awake and unregisters in OnDestroy. Each tick lowers the remaining seconds and
 * either updates an mm:ss label or destroys the timer object.
 */
using Sh.Units;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.LocationObjectsElements {

    public class UnitTimer : AnchoredUiObject, ITimeDependentBehaviour {

        [SerializeField]
        private Text _timerLabel;
        
        private Unit _unit;
        private int _secondsLeft;

        protected void Awake() {
            Game.Instance.TimedGameObjectsCollection.AddBehaviour( this );
        }

        protected void OnDestroy() {
            // Checked because Game.Instance can already be null when this object is destroyed.
            if ( Game.Instance != null ) {
                Game.Instance.TimedGameObjectsCollection.RemoveBehaviour( this );
            }
        }

        public void InitUnitTimer( Unit unit, int secondsLeft ) {
            _unit = unit;
            _secondsLeft = secondsLeft;
        }

        public void UpdateGameTime() {
            // The decrement comes before the check, so a timer started with 1 second is destroyed
            // on its first tick.
            _secondsLeft--;
            // The timer also removes itself once the unit is gone or has left the queue, whatever
            // time remains.
            if ( _unit == null || !_unit.InQueue || _secondsLeft <= 0 ) {
                Destroy( gameObject );
                return;
            }
            // Example: 125 seconds left becomes 124, giving 2 minutes and 4 seconds, shown as
            // "02:04".
            int minutes = _secondsLeft / 60;
            int seconds = _secondsLeft % 60;
            _timerLabel.text = string.Format( "{0:00}:{1:00}", minutes, seconds );
        }

        public TimeDependentType GetTimeDependentType() {
            return TimeDependentType.LocationBehaviour;
        }

        public int GetTimeDependentId() {
            return 13;
        }
    }

}
