using System.Collections;
using Sh.Settings;
using Sh.UnityUI.Screens;
using UnityEngine;

namespace Sh
{
    /// <summary>
    /// What the rest of the game reaches through Game.Instance: the loaded location, its camera,
    /// view and main screen, and its timed objects.
    /// </summary>
    public interface IGame
    {
        Camera MainCamera { get; }
        LocationTouchHandler TouchHandler { get; }
        BaseLocation Location { get; }
        CameraNavigator CameraNavigator { get; }
        ITimeDependedObjectsCollection TimedGameObjectsCollection { get; }

        bool IsAliveWithLocation();
        Vector3 ScreenToRoomCoordinate(Vector2 screen);
        LocationView GetLocationView();
        MainScreen GetMainScreen();
        void TryToUpdateStatsOnMainScreen();
        void TryToPlayEffectWithSprite(Vector3 from, Vector3 to, Sprite sprite, GameObject parentGui, Color spriteColor);
        void TryToPlayResourceCollectEffect(ResourceType? resource, Vector3 screenPos, int max, GameObject parentGui = null);
        void TryToPlayResourceSpendEffect(ResourceType? resource, GameObject consumer, int max, GameObject parentGui = null);
        void PauseAllActivity();
        Coroutine StartCoroutine(IEnumerator coroutine);
        void StopCoroutine(IEnumerator coroutine);
    }
}
