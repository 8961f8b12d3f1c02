/*
 * Fits the battle camera's field of view and height to the screen's aspect ratio, taken as long
 * side over short side so that portrait and landscape behave alike.
 */
using UnityEngine;

namespace Sh.Battle.View {
    public class BattleCamera {

        private const float MinScreenCoefficient = 1.3f;
        private const float MaxScreenCoefficient = 2f;
        private const float MinPointOfView = 16;
        private const float MaxPointOfView = 24;
        private readonly Vector3 _maxCameraPositionOffset = new Vector3(0, -0.75f, 0);
        public static readonly Vector3 DefaultCameraPosition = new Vector3(9, 16.75f, -32.66f);

        public void CorrectPointOfViewAndPosition() {
            float screenHeight = Screen.width <= Screen.height ? Screen.height : Screen.width;
            float screenWidth = Screen.height >= Screen.width ? Screen.width : Screen.height;
            float screenCoefficient = screenHeight / screenWidth;

            float pointOfViewChangingInterval =
                (MaxPointOfView - MinPointOfView) / (MaxScreenCoefficient - MinScreenCoefficient);

            float estimatedPointOfView =
                MaxPointOfView - (screenCoefficient - MinScreenCoefficient) * pointOfViewChangingInterval;
            // Field of view falls linearly from 24 at ratio 1.3 to 16 at ratio 2 and is held at 16
            // beyond that; 16:9 (1.78) gives about 18.5.
            Camera.main.fieldOfView = System.Math.Max(estimatedPointOfView, MinPointOfView);
            // Vector3.Lerp clamps t, so the full 0.75 drop is reached at ratio 2; 16:9 gives t
            // 0.89 and about -0.67.
            Camera.main.transform.position = DefaultCameraPosition + Vector3.Lerp(Vector3.zero, _maxCameraPositionOffset, screenCoefficient / 2);
        }
    }
}
