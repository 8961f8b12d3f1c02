/*
 * Places a tourney score display in the battle arena, anchored to a new child of the given
 * background object. Later calls feed the display the tourney settings, a result value and the
 * battle timer. The constructor does all the placement, so InitScoreTimer relies on it having been
 * given a background. With a null background, only an error is logged and no display is made.
 */
using UnityEngine;
using Sh.Utils.Log;
using Sh.ServerInteraction;
using Sh.UnityUI;
using Sh.UnityUI.LocationObjectsElements;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.Battle.View
{
    public class TourneyArenaDecorator
    {
        private BattleTourneyScoreUI _scoreDisplay;
        private GameObject _battleBackground;

        public TourneyArenaDecorator(GameObject battleBackground)
        {
            ShowContent(battleBackground);
        }

        private void ShowContent(GameObject battleBackground)
        {
            if (battleBackground == null)
            {
                Logger.Error("Can't find battle background object on scene!");
                return;
            }

            _battleBackground = battleBackground;
            ShowTourneyScoreDisplay();
        }

        private void ShowTourneyScoreDisplay()
        {
            // The position is set before parenting with worldPositionStays false, so these
            // coordinates become the anchor's local offset from the background.
            var attachmentObjectForContent = new GameObject("Tourney_Score_Display");
            attachmentObjectForContent.transform.position = new Vector3(8.98f, 5.77f, 4.37f);
            attachmentObjectForContent.transform.SetParent(_battleBackground.transform, false);
            var anchoredUiObject = Main.Instance.GuiFactory.CreateAnchoredUiObject<BattleTourneyScoreUI>();

            var scoreDisplayObject = anchoredUiObject.GetAnchoredUiObject().gameObject;
            var scoreDisplayLabels = scoreDisplayObject.GetComponentsInChildren<UnityEngine.UI.Text>(true);
            Material scoreDisplayLabelMaterial = null;
            Material scoreDisplayBackMaterial = null;

            for (int i = 0; i < scoreDisplayLabels.Length; i++)
            {
                // Every label, inactive ones included, shares one copy of the first label's
                // material, so the render queue change affects only this display and not the
                // source material.
                if (scoreDisplayLabelMaterial == null)
                {
                    scoreDisplayLabelMaterial = new Material(scoreDisplayLabels[i].material);
                    scoreDisplayLabelMaterial.renderQueue = 2000;
                }

                scoreDisplayLabels[i].material = scoreDisplayLabelMaterial;
            }

            var scoreDisplayImages = scoreDisplayObject.GetComponentsInChildren<UnityEngine.UI.Image>(true);
            for (int i = 0; i < scoreDisplayImages.Length; i++)
            {
                // Images get a separate shared copy, built from the first image's material, with
                // the same render queue.
                if (scoreDisplayBackMaterial == null)
                {
                    scoreDisplayBackMaterial = new Material(scoreDisplayImages[i].material);
                    scoreDisplayBackMaterial.renderQueue = 2000;
                }

                scoreDisplayImages[i].material = scoreDisplayBackMaterial;
            }

            _scoreDisplay = anchoredUiObject.GetComponent();
            _scoreDisplay.transform.Rotate(new Vector3(1, 0.69f, -5.4f));
            var ui = anchoredUiObject.GetAnchoredUiObject();
            ui.SetSortOrder(AnchoredUiObject.SortOrder.ROOM_PLACEHOLDER);
            ui.Init(attachmentObjectForContent.transform);
            ui.IsDynamicSize = false;
        }

        public void InitScoreTimer(BattleInitialState battleInitialState, int resultValue, Sh.Battle.DisplayController.IBattleTimer battleTimer)
        {
            if (!battleInitialState.HasTourneySettings)
            {
                Logger.Error("TourneyArenaDecorator.InitScoreTimer no tourneySettings");
            }
            // Missing tourney settings are logged and then replaced by fixed settings built here,
            // so the display is still initialised.
            var tourneySettings = battleInitialState.HasTourneySettings ? battleInitialState.TourneySettings : new BattleInitialState.Types.BattleTourneySettings(new Sh.Settings.IntRange(50, 100), 10, 30);
            _scoreDisplay.Init(tourneySettings, resultValue, battleTimer);
        }
    }
}
