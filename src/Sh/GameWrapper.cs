/*
 * Passes every IGame member through to the Game it wraps. Apart from IsAliveWithLocation and the
 * equality members, each one reads _game without a check, so it needs a live Game and fails while
 * none is set. Holders keep the same wrapper, and only the nested mutable subclass changes which
 * Game stands behind it. Comparing with null asks whether a Game is present, while any other
 * comparison is by reference.
 */
using System.Collections;
using Sh.Settings;
using Sh.UnityUI.Screens;
using UnityEngine;

namespace Sh
{
    /// <summary>
    /// Game.Instance: stands for the live Game, which may come and go with the location scene.
    /// It compares equal to null while there is no live Game, so callers check it like the Game
    /// itself.
    /// </summary>
    public class GameWrapper : IGame
    {
        protected Game _game;

        public Camera MainCamera => _game.MainCamera;
        public LocationTouchHandler TouchHandler => _game.TouchHandler;
        public BaseLocation Location => _game.Location;
        public CameraNavigator CameraNavigator => _game.CameraNavigator;
        public ITimeDependedObjectsCollection TimedGameObjectsCollection => _game.TimedGameObjectsCollection;

        /// <summary>
        /// This is the only forwarding member that tolerates a missing Game: it returns false
        /// instead of throwing.
        /// </summary>
        public bool IsAliveWithLocation()
        {
            return _game != null && _game.IsAliveWithLocation();
        }

        public Vector3 ScreenToRoomCoordinate(Vector2 screen)
        {
            return _game.ScreenToRoomCoordinate(screen);
        }

        public LocationView GetLocationView()
        {
            return _game.GetLocationView();
        }

        public MainScreen GetMainScreen()
        {
            return _game.GetMainScreen();
        }

        public void TryToUpdateStatsOnMainScreen()
        {
            _game.TryToUpdateStatsOnMainScreen();
        }

        public void TryToPlayEffectWithSprite(Vector3 from, Vector3 to, Sprite sprite, GameObject parentGui, Color spriteColor)
        {
            _game.TryToPlayEffectWithSprite(from, to, sprite, parentGui, spriteColor);
        }

        public void TryToPlayResourceCollectEffect(ResourceType? resource, Vector3 screenPos, int max, GameObject parentGui = null)
        {
            _game.TryToPlayResourceCollectEffect(resource, screenPos, max, parentGui);
        }

        public void TryToPlayResourceSpendEffect(ResourceType? resource, GameObject consumer, int max, GameObject parentGui = null)
        {
            _game.TryToPlayResourceSpendEffect(resource, consumer, max, parentGui);
        }

        public void PauseAllActivity()
        {
            _game.PauseAllActivity();
        }

        public Coroutine StartCoroutine(IEnumerator coroutine)
        {
            // The cast picks Game's IGame implementation of StartCoroutine instead of any other
            // member of that name on Game.
            return ((IGame) _game).StartCoroutine(coroutine);
        }

        public void StopCoroutine(IEnumerator coroutine)
        {
            ((IGame) _game).StopCoroutine(coroutine);
        }

        /// <summary>
        /// Because the right-hand side is object, both wrapper == null and wrapper == someObject
        /// resolve to this operator.
        /// </summary>
        public static bool operator ==(GameWrapper wrapper, object other)
        {
            if (ReferenceEquals(other, null))
            {
                // A destroyed Game compares equal to null as well.
                return ReferenceEquals(wrapper, null) || wrapper._game == null;
            }

            // Two wrappers over the same Game are not equal, and a wrapper is never equal to the
            // Game it wraps.
            return ReferenceEquals(wrapper, other);
        }

        public static bool operator !=(GameWrapper wrapper, object other)
        {
            return !(wrapper == other);
        }

        public override bool Equals(object obj)
        {
            // Equals goes through the operator, so Equals(null) is true while no Game is set.
            return this == obj;
        }

        public override int GetHashCode()
        {
            // A constant hash never contradicts Equals, whatever Game is set, though every wrapper
            // then falls into the same hash bucket.
            return 0;
        }

        /// <summary>
        /// The wrapper that Game itself keeps; the Game registers on Awake.
        /// </summary>
        public class MutableGameWrapper : GameWrapper
        {
            public void SetGame(Game game)
            {
                // Passing null makes the wrapper compare equal to null again.
                _game = game;
            }

            public Game GetGame()
            {
                return _game;
            }
        }
    }
}
