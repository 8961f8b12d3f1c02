/*
 * Shows one guidance arrow at a time by running a one-step sub-tutorial that points at a unit, a
 * room or a UI object. The running entity lives in one static field. Each Show call first stops
 * the previous entity through HideArrow, then builds and starts a new one, so arrows never stack.
 */
using Sh.Rooms;
using Sh.Settings;
using Sh.Tutorial;
using Sh.Units;
using UnityEngine.EventSystems;

namespace Sh
{
    public static class NavigationUtils
    {
        private static ScheduledTutorialEntity _scheduledTutorialEntity;

        public static void ShowArrowOnUnit(Unit unit)
        {
            HideArrow();
            _scheduledTutorialEntity =
                new ScheduledTutorialEntity(
                    TutorialStepBuilder.Create()
                        .AddActionShowArrowOnUnit(unit.Id)
                        .Build(),
                    ScheduledTutorialEntity.EnvironmentType.SubTutorial);
            _scheduledTutorialEntity.Start();
        }

        public static void ShowArrowOnRoom(RoomBase room)
        {
            HideArrow();
            _scheduledTutorialEntity =
                new ScheduledTutorialEntity(
                    TutorialStepBuilder.Create()
                        .AddActionShowArrowOnRoom(room.Id)
                        .Build(),
                    ScheduledTutorialEntity.EnvironmentType.SubTutorial);
            _scheduledTutorialEntity.Start();
        }

        public static void ShowArrowOnUi(UIBehaviour ui, ArrowOrientation orientation = ArrowOrientation.DOWN)
        {
            // The UI target is passed on by its GameObject name, so the arrow finds its target by
            // name rather than by reference.
            ShowArrowOnUi(ui.gameObject.name, orientation);
        }

        public static void ShowArrowOnUi(string uiObjectName, ArrowOrientation orientation = ArrowOrientation.DOWN)
        {
            HideArrow();
            _scheduledTutorialEntity =
                new ScheduledTutorialEntity(
                    TutorialStepBuilder.Create()
                        .AddActionShowArrowOnUi(uiObjectName, orientation)
                        .Build(),
                    ScheduledTutorialEntity.EnvironmentType.SubTutorial);
            _scheduledTutorialEntity.Start();
        }

        /// <summary>
        /// Can be called at any time; with no active arrow it only clears the field.
        /// </summary>
        public static void HideArrow()
        {
            if(_scheduledTutorialEntity != null)
            {
                _scheduledTutorialEntity.Stop();
            }

            _scheduledTutorialEntity = null;
        }
    }
}
