/*
 * Loads the battle scene as a loading task and exposes the resulting BattleScene to later tasks.
 * Perform starts a coroutine that switches to the "Battle" scene. It then either reuses a
 * BattlefieldGraphicLoader already present, or attaches a new one to the root object that holds a
 * camera and waits for its callback. OnGraphicsLoaded builds the BattleScene from that root, the
 * loader's background transform and all scene roots, then calls Finished.
 */
using System;
using System.Collections;
using System.Linq;
using Sh.Battle.View;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace Sh.Battle.LoadingTasks {
    public class LoadBattleSceneTask : LoadingBaseTask, IBattleSceneProvider {

        private const string BattleSceneName = "Battle";
        private readonly IBattlegroundLoaderImpl _loader;
        private BattlefieldGraphicLoader _graphicsLoader;
        private Scene _scene;
        private GameObject _rootSceneObject;
        private BattleScene _battleScene;

        public LoadBattleSceneTask(IBattlegroundLoaderImpl loader) {
            _loader = loader;
        }

        /// <summary>
        /// Returns null until OnGraphicsLoaded has run.
        /// </summary>
        public BattleScene GetBattleScene() {
            return _battleScene;
        }

        protected override void Perform() {
            StartCoroutine(Start());
        }

        private IEnumerator Start() {
            yield return Main.Instance.SceneController.SwitchScene(BattleSceneName);
            _scene = SceneManager.GetSceneByName(BattleSceneName);
            // Throwing here ends the coroutine, so Finished is never called.
            if (!_scene.isLoaded) {
                throw new ArgumentException("battle scene must be loaded!");
            }

            _graphicsLoader = FindExistingGraphicsLoader();

            if (_graphicsLoader == null) {
                _graphicsLoader = GetRootObject().AddComponent<BattlefieldGraphicLoader>();
                // The new loader gets OnGraphicsLoaded as its completion callback and SetProgress
                // for progress reports.
                _graphicsLoader.Init(_loader, OnGraphicsLoaded, SetProgress);
            } else {
                OnGraphicsLoaded();
            }
        }

        private void OnGraphicsLoaded() {
            _battleScene = new BattleScene(GetRootObject(), _graphicsLoader.GetBackgroundTransform(),
                _scene.GetRootGameObjects());
            Finished();
        }

        private static BattlefieldGraphicLoader FindExistingGraphicsLoader() {
            return Object.FindObjectOfType<BattlefieldGraphicLoader>();
        }

        private GameObject GetRootObject() {
            // Picks the first root whose hierarchy contains a Camera, or null if none does.
            return _scene.GetRootGameObjects().FirstOrDefault(gameObject => gameObject.GetComponentInChildren<Camera>() != null);
        }
    }
}
