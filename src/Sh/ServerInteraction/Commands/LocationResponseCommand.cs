/*
 * Loads a location when a server response arrives: the handler runs a coroutine on Main that
 * builds the location data, destroys any loaded location, switches to the location scene, waits a
 * frame and initializes the Game. Callers poll IsHandlingComplete to learn when loading has ended,
 * and Abort stops it.
 */
using System.Collections;
using Sh.Location;
using UnityEngine;
using UnityEngine.SceneManagement;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.ServerInteraction.Commands
{
    /// <summary>
    /// Loads the location that the server sends: the location scene, whose root object carries
    /// the Game and the location's view, then the location built by the factory that fits the
    /// response.
    /// </summary>
    public static class LocationResponseCommand
    {
        private const string LocationSceneName = "Location";

        /// <summary>
        /// Root object of the loaded location scene; null when none is loaded, which makes
        /// DestroyLocation return at once.
        /// </summary>
        private static GameObject _locationRoot;

        public static IServerCommandHandler CreateHandler()
        {
            return new Handler();
        }

        /// <summary>
        /// Destroys the loaded location, if any.
        /// </summary>
        public static void DestroyLocation()
        {
            if (_locationRoot == null)
            {
                return;
            }

            Game game = _locationRoot.GetComponent<Game>();
            // The Game is told before its scene unloads, and the root is cleared so a second call
            // returns early.
            game.OnBeforeDestruction();
            SceneManager.UnloadSceneAsync(LocationSceneName);
            _locationRoot = null;
        }

        private class Handler : IServerCommandHandler
        {
            /// <summary>
            /// Starts true so a handler never given a response counts as finished; Handle sets it
            /// false until Load ends or Abort runs.
            /// </summary>
            private bool _complete = true;
            private Coroutine _loading;

            public void Handle(BaseResponse response)
            {
                _complete = false;
                _loading = Main.Instance.StartCoroutine(Load(response));
            }

            public bool IsHandlingComplete()
            {
                return _complete;
            }

            public void Abort()
            {
                if (_loading != null)
                {
                    Main.Instance.StopCoroutine(_loading);
                }

                _complete = true;
            }

            private IEnumerator Load(BaseResponse response)
            {
                // The factory and the location data come from the response before the old location
                // is destroyed.
                ILocationFactory factory = new LocationFactory(Main.Instance.ScreenManager).CreateFactory(response);
                LocationData data = factory.CreateLocationData(response);
                Logger.Log("LocationResponseCommand: loading location of " + response.Type);

                DestroyLocation();
                yield return Main.Instance.SceneController.SwitchScene(LocationSceneName);
                // The location's object is taken as the scene's first root object.
                _locationRoot = SceneManager.GetSceneByName(LocationSceneName).GetRootGameObjects()[0];
                LocationView view = _locationRoot.GetComponent<LocationView>();
                _locationRoot.GetComponent<Game>();
                // The scene's objects start before the location is built on them.
                yield return null;

                Game.InitInstance(factory, data, new CustomizeCastleManager(view));
                Logger.Log("LocationResponseCommand: location loaded");
                _complete = true;
            }
        }
    }
}
