using System;
using System.Collections;
using System.Collections.Generic;
using Sh.Battle;
using Sh.Battle.LoadingTasks;
using Sh.UnityUI.Screens;
using UnityEngine;
using UnityEngine.SceneManagement;
using Logger = Sh.Utils.Log.Logger;

namespace Sh
{
    public enum ReloadReason
    {
        Debug,
        FromError,
        FromClanError,
        Refund,
        ReturnFromBattle,
        ReturnFromBattleByAds,
        ReturnFromCrusade,
        ReturnFromVisit,
        SwitchLanguage
    }

    /// <summary>
    /// Runs the game's loading sequences, one task after another: the start (initialization, the
    /// statistics consent, authorization, the resources manifest, the localization, settings, the
    /// player's location, the main screen), the
    /// reload, and the ways into a battle or a crusade. The loading screen is shown while a
    /// sequence runs.
    /// </summary>
    public class SceneController
    {
        private readonly Queue<LoadingBaseTask> _tasks = new Queue<LoadingBaseTask>();
        private LoadingBaseTask _currentTask;
        private LoadingScreen _loadingScreen;

        /// <summary>
        /// Raised when the player's location is loaded and shown.
        /// </summary>
        public event Action OnGameInitComplete;

        public Camera PortraitsCamera { get; }

        public SceneController()
        {
            GameObject portraitsCamera = new GameObject("PortraitsCamera");
            portraitsCamera.transform.SetParent(Main.Instance.transform, false);
            PortraitsCamera = portraitsCamera.AddComponent<Camera>();
            PortraitsCamera.enabled = false;
        }

        public void StartLoading()
        {
            ShowLoadingScene();
            RunTasks(new LoadingBaseTask[]
                     {
                             new InitializationTask(),
                             new CheckGDPRTask(),
                             new AuthorizeTask(),
                             new LoadResourcesManifestTask(),
                             new LoadLocalizationTask(),
                             new LoadSettingsTask(),
                             new LoadLocationTask(),
                             new ShowMainScreenTask()
                     });
        }

        /// <summary>
        /// Drops the location and the session and runs the start again (back from a battle, the
        /// location only).
        /// </summary>
        public void Reload(ReloadReason reason)
        {
            Logger.Log("SceneController.Reload " + reason);
            AbortLoadingTasks();
            ErrorHandler.Instance.GetState().StartReloading();
            Main.Instance.GuiManager.CloseAndUnloadAll();
            Main.Instance.BattleState.ClearBattle();
            ServerInteraction.Commands.LocationResponseCommand.DestroyLocation();
            if (reason == ReloadReason.ReturnFromBattle)
            {
                // Back from a battle the session goes on (its last battle result with it): only the
                // location is loaded again.
                ShowLoadingScene();
                RunTasks(new LoadingBaseTask[] { new LoadLocationTask(), new ShowMainScreenTask() });
                return;
            }
            StartLoading();
        }

        public void ShowLoadingScene()
        {
            _loadingScreen = Main.Instance.GuiManager.ShowLoadingScreen();
        }

        public void HideLoadingProgress()
        {
            if (_loadingScreen != null)
            {
                _loadingScreen.HideProgress();
            }
        }

        public void AbortLoadingTasks()
        {
            _tasks.Clear();
            _currentTask = null;
        }

        public IEnumerator SwitchScene(string sceneName)
        {
            Logger.Log("SceneController.SwitchScene " + sceneName);
            AsyncOperation operation = SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);
            while (!operation.isDone)
            {
                yield return null;
            }
        }

        /// <summary>
        /// The task asks the server for the battle; its answer leads on to GoToBattle.
        /// </summary>
        public void StartGoToBattle(LoadingBaseTask goToBattleTask)
        {
            ShowLoadingScene();
            RunTasks(new[] { goToBattleTask });
        }

        public void GoToBattle(BattleData data, ResourcesCollection travelPrice)
        {
            ErrorHandler.Instance.GetState().StartLoadingBattle();
            ShowLoadingScene();
            LoadBattleSceneTask sceneTask = new LoadBattleSceneTask(new BattlegroundLoader(data));
            RunTasks(new LoadingBaseTask[]
                     {
                             new PreloadBattleGraphicsTask(data),
                             sceneTask,
                             new ActionTask(() => Main.Instance.BattleState.ShowBattle(data, sceneTask.GetBattleScene(), Main.Instance.ScreenManager, travelPrice))
                     });
        }

        /// <summary>
        /// The task brings the crusade's state; then the battle scene opens under the crusade's
        /// management screen.
        /// </summary>
        public void GoToCrusade(LoadingBaseTask crusadeTask)
        {
            ErrorHandler.Instance.GetState().StartLoadingBattle();
            ShowLoadingScene();
            LoadBattleSceneTask sceneTask = new LoadBattleSceneTask(new BattlegroundLoader(CrusadeBackgroundId, false));
            RunTasks(new LoadingBaseTask[]
                     {
                             crusadeTask,
                             sceneTask,
                             new ShowCrusadeManagementTask(sceneTask)
                     });
        }

        /// <summary>
        /// The next crusade battle is played in the crusade's own battle scene (already loaded under
        /// its management screen): the enemies' skeletons are warmed, the server is asked for the
        /// battle, and its initial state is shown there.
        /// </summary>
        public void StartCrusadeBattle(IBattleSceneProvider battleSceneProvider, IList<ServerInteraction.BattleUnit> enemyUnits)
        {
            ShowLoadingScene();
            RunTasks(new LoadingBaseTask[] { new StartCrusadeBattleTask(battleSceneProvider, enemyUnits) });
        }

        public void ShowMaintenance()
        {
            RunTasks(new LoadingBaseTask[] { new ShowMaintenanceDialogTask() });
        }

        /// <summary>
        /// Called by the start's last step once the main screen is shown.
        /// </summary>
        public void CompleteGameInit()
        {
            Logger.Log("SceneController: game init complete");
            OnGameInitComplete?.Invoke();
        }

        public string GetDebugString()
        {
            return "loading: " + (_currentTask != null ? _currentTask.GetType().Name : "none") + ", queued: " + _tasks.Count;
        }

        private const string CrusadeBackgroundId = "CRUSADE";

        private void RunTasks(IEnumerable<LoadingBaseTask> tasks)
        {
            AbortLoadingTasks();
            foreach (LoadingBaseTask task in tasks)
            {
                _tasks.Enqueue(task);
            }

            RunNextTask();
        }

        private void RunNextTask()
        {
            if (_tasks.Count == 0)
            {
                _currentTask = null;
                return;
            }

            _currentTask = _tasks.Dequeue();
            _currentTask.Run(OnTaskFinished, OnTaskProgress);
        }

        private void OnTaskFinished(LoadingBaseTask task)
        {
            // A task of an aborted sequence may still finish; it no longer leads anywhere.
            if (task != _currentTask)
            {
                return;
            }

            RunNextTask();
        }

        private void OnTaskProgress(float value)
        {
            if (_loadingScreen != null)
            {
                _loadingScreen.SetProgress(value);
            }
        }

        private class StartCrusadeBattleTask : LoadingBaseTask
        {
            private readonly IBattleSceneProvider _battleSceneProvider;
            private readonly IList<ServerInteraction.BattleUnit> _enemyUnits;

            public StartCrusadeBattleTask(IBattleSceneProvider battleSceneProvider, IList<ServerInteraction.BattleUnit> enemyUnits)
            {
                _battleSceneProvider = battleSceneProvider;
                _enemyUnits = enemyUnits;
            }

            protected override void Perform()
            {
                foreach (ServerInteraction.BattleUnit unit in _enemyUnits)
                {
                    if (!string.IsNullOrEmpty(unit.Skeleton))
                    {
                        Sh.Animations.AnimationUtils.GetSkeleton(unit.Skeleton).GetSkeletonData(false);
                    }
                }

                var request = new ServerInteraction.EmptyGameRequest(ServerInteraction.BaseRequest.Types.Type.START_CRUSADE_BATTLE);
                request.SetCustomCompleteDelegate(ServerInteraction.AttackResultResponse.Cmd, OnBattle, OnError, response => OnError("no battle: " + response.Type));
                ServerInteraction.ServerConnector.Instance.Send(request);
            }

            private void OnBattle(ServerInteraction.AttackResultResponse response)
            {
                Main.Instance.BattleState.ShowBattle(BattleData.CreateWithInitialState(response.Battle), _battleSceneProvider.GetBattleScene(),
                    Main.Instance.ScreenManager, ResourcesCollection.CreateEmpty());
                Finished();
            }

            private void OnError(string error)
            {
                Logger.Warning("StartCrusadeBattleTask: " + error);
                Main.Instance.Session.CrusadeManager.Active.ShowManagementUi();
                Finished();
            }
        }

        /// <summary>
        /// A step that does its work at once.
        /// </summary>
        private class ActionTask : LoadingBaseTask
        {
            private readonly Action _action;

            public ActionTask(Action action)
            {
                _action = action;
            }

            protected override void Perform()
            {
                _action();
                Finished();
            }
        }
    }
}
