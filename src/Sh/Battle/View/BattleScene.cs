/*
 * Holds the loaded battle scene's root objects and prepares them for each battle. The constructor
 * fits the camera. Init refits it, fills the prisoner cage with the unit rewards for the battle's
 * travel point and lays out the scrolling background at zone 0. For tourney battles Init also
 * shows the arena score and timer. Clear and OnBattleFinished drive the cage after the battle.
 */
using System.Linq;
using Sh.ServerInteraction;
using UnityEngine;

namespace Sh.Battle.View {
    public class BattleScene {
        private readonly GameObject[] _rootObjects;
        private readonly BattleCageWithPrisoners _cageWithPrisoners;
        private readonly BattleCamera _camera;
        private TourneyArenaDecorator _tourneyDecorator;

        private bool _shiftBattleground;

        public BattleScene(GameObject rootObject, Transform backgroundTransform, GameObject[] rootObjects) {
            RootObject = rootObject;
            BackgroundTransform = backgroundTransform;
            _rootObjects = rootObjects;

            _cageWithPrisoners = new BattleCageWithPrisoners();
            _camera = new BattleCamera();
            _camera.CorrectPointOfViewAndPosition();
        }

        public GameObject RootObject { get; }

        public Transform BackgroundTransform { get; }

        private GameObject FindObjectByName(string objectName) {
            // Matches by substring and skips null or destroyed entries; returns the first match,
            // or null.
            return _rootObjects.FirstOrDefault(item => item != null && item.name.Contains(objectName));
        }

        public void Init(BattleInitialState initialState, DisplayController.IBattleTimer timer, OpponentChanges attackerChanges) {
            _camera.CorrectPointOfViewAndPosition();
            var rewards = Main.Instance.Session.TravelMap.PvE.HasRewardsForPoint(initialState.TravelPointId)
                ? Main.Instance.Session.TravelMap.PvE.GetRewardsForPoint(initialState.TravelPointId)
                : new System.Collections.Generic.List<Settings.Reward>();
            _cageWithPrisoners.Init(rewards);
            InitBattleGroundController();
            if (initialState.BattleType == Settings.BattleType.TOURNEY_BATTLE_TYPE) {
                ShowTourneyArenaDecorations(initialState, attackerChanges, timer);
            }
        }

        /// <summary>
        /// Read only by InitBattleGroundController, so it must be set before Init to affect that
        /// battle.
        /// </summary>
        public void SetBattlegroundShifted(bool shifted) {
            _shiftBattleground = shifted;
        }

        private void InitBattleGroundController() {
            var bgController = BackgroundTransform.gameObject.GetComponent<BattleGroundController>();

            if (bgController == null) {
                // The controller is added on first use and reused afterwards, so its parts are
                // created only once.
                bgController = BackgroundTransform.gameObject.AddComponent<BattleGroundController>();
            }

            bgController.Init(_shiftBattleground);
            // Zone 0 lies inside the range Init just set, so this call only positions the back
            // parts and sky.
            bgController.SetZoneNum(0);
        }

        private void ShowTourneyArenaDecorations(BattleInitialState initialState, OpponentChanges attackerChanges, DisplayController.IBattleTimer timer) {
            if (_tourneyDecorator == null) {
                // Created once and reused in later tourney battles.
                _tourneyDecorator = new TourneyArenaDecorator(FindObjectByName("Battle_Background"));
            }
            _tourneyDecorator.InitScoreTimer(initialState, attackerChanges == null ? 0: attackerChanges.TourneyScore, timer);
        }

        public void Clear() {
            _cageWithPrisoners.Clear();
        }

        public void OnBattleFinished(bool win) {
            if (win) {
                _cageWithPrisoners.Open();
            }
        }

    }
}
