using System.Collections.Generic;
using Sh.Rooms;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UnityUI.GuiSystem;
using UnityEngine;

namespace Sh
{
    /// <summary>
    /// A mode of the location (default, room selected, editor, visit...). LocationStateManager
    /// hands it the screen manager, enters and leaves it and passes it the frames; the touch handler
    /// passes it presses, clicks and drags.
    /// </summary>
    public interface ILocationState
    {
        bool SwitchToMainStateDefaultOnApplicationPause { get; }
        TutorialGameStateId TutorialStateId { get; }
        bool DefaultCameraZoomEnabled { get; }
        bool DefaultCameraMoveEnabled { get; }
        bool RewardAnimationEnabled { get; }
        bool DragAllowed { get; }

        bool TryForceExitOnShowWindow();
        bool ContainsContextButtons();
        void DisableContextButtons();

        void Init(IMutableScreenManager screenManager);
        void OnEnter();
        void OnExit();
        void OnLocationDestroy();
        void Update();

        void OnStartPress(Vector2 screenPosition, int touchId);
        void OnEndPress(Vector2 screenPosition, int touchId);
        void OnLocationClick(Vector2 screenPosition);
        void OnLocationDoubleClick(Vector2 screenPosition);
        void StartDrag(Vector3 position, Vector2 screenPosition, int touchId);
        void ContinueDrag(Vector3 position, Vector2 screenPosition, int touchId);
        void EndDrag(Vector3 worldPosition, Vector2 screenPosition, int touchId);
        void CancelDrag(Vector3 position, Vector2 screenPosition, int touchId);

        void OnConstructionComplete(RoomBase room, RoomEntry.Types.BuildType buildType, bool stacked);
        void OnStacked(List<RoomBase> stackedRooms, RoomBase finalRoom);
    }
}
