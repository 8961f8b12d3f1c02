using Sh.Units;
using UnityEngine;

namespace Sh.LocationState
{
    /// <summary>
    /// The location with nothing selected. A press on a grown-up unit may become its drag, a press
    /// elsewhere may become the switch to the editor; a tap selects what it hits.
    /// </summary>
    public class MainStateDefault : MainStateBase
    {
        public static readonly MainStateDefault Instance = new MainStateDefault();

        private MainStateDefault()
        {
        }

        protected override bool HasMainButtons()
        {
            return true;
        }

        public override void OnEnter()
        {
            base.OnEnter();
            ShowMainScreenOnly();
        }

        public override void OnStartPress(Vector2 screenPosition, int touchId)
        {
            Unit unit = Game.Instance.Location.Units.SelectionHelper.FindCycled(screenPosition);
            if (unit != null)
            {
                if (Game.Instance.TouchHandler.IsInputAllowed(unit.gameObject))
                    Game.Instance.Location.SetState(new MainStatePreDragUnit(unit, touchId, screenPosition));
                return;
            }

            // A long press on the location, away from rooms' own actions, leads to the editor.
            if (CanOpenEditor(false) && !Main.Instance.Session.Tutorial.IsUnderAnyTutorial())
                Game.Instance.Location.SetState(new MainStateSwitchToEditor(screenPosition));
        }

        public override bool TryForceExitOnShowWindow()
        {
            return false;
        }
    }
}
