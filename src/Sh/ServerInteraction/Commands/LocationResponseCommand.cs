using System.Collections;
using Sh.Location;
using UnityEngine;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.ServerInteraction.Commands
{
    /// <summary>
    /// Loads the location that the server sends: the scene's location object carrying the Game
    /// and the location's view, then the location built by the factory that fits the response.
    /// </summary>
    public static class LocationResponseCommand
    {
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
            game.OnBeforeDestruction();
            Object.Destroy(_locationRoot);
            _locationRoot = null;
        }

        private class Handler : IServerCommandHandler
        {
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
                ILocationFactory factory = new LocationFactory(Main.Instance.ScreenManager).CreateFactory(response);
                LocationData data = factory.CreateLocationData(response);
                Logger.Log("LocationResponseCommand: loading location of " + response.Type);

                DestroyLocation();
                _locationRoot = new GameObject("Location");
                LocationView view = _locationRoot.AddComponent<LocationView>();
                _locationRoot.AddComponent<Game>();
                // The location's objects start on the next frame, as after a scene load.
                yield return null;

                Game.InitInstance(factory, data, new CustomizeCastleManager(view));
                Logger.Log("LocationResponseCommand: location loaded");
                _complete = true;
            }
        }
    }
}
