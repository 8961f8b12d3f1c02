/*
 * Fills the detail dialog for one trophy from its TrophyData, choosing a layout by how many levels
 * are reached: none (hidden or visible), some, or all. Init must be called before the buttons are
 * used, because it stores the data and the parent TrophiesDialog that the place and remove
 * handlers rely on. Place and remove buttons are shown only for the viewer's own unlocked
 * trophies, and the pedestal state comes from the location's TrophyManager. Each Setup method sets
 * its own labels, progress bar and model render style on the shared serialized widgets.
 */
using System;
using Sh.UnityUI.ProgressBars;
using Sh.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Trophy
{
    public class TrophyInfoDialog : BaseDialog
    {
        [SerializeField] private TrophyUIModelRenderer _trophyRenderer;
        [SerializeField] private Text _nameTitle;
        [SerializeField] private Text _levelTitle;
        [SerializeField] private Text _receiveConditionsTitle;
        [SerializeField] private Text _receiveConditionsDesc;
        [SerializeField] private Text _maxReceivedLabel;
        [SerializeField] private GameObject _progressBarContainer;
        [SerializeField] private BaseProgressBar _progressBar;
        [SerializeField] private Text _receivedTimestampLabel;
        [SerializeField] private Text _notYetReceivedLabel;
        [SerializeField] private Button _removeTrophyButton;
        [SerializeField] private Button _placeTrophyButton;
        [SerializeField] private GameObject _bottomContent;
        [SerializeField] private Image _lockedIcon;
        [SerializeField] private Image _unknownIcon;
        [SerializeField] private Text _descriptionText;
        [SerializeField] private Image _acceptImage;
        [SerializeField] private Image _glowImage;
        

        private TrophyData _data;
        private TrophiesDialog _trophiesDialog;

        /// <summary>
        /// A null parent means the dialog was opened outside the trophies screen;
        /// OnPlaceButtonClick then opens one itself.
        /// </summary>
        public void Init(TrophyData data, bool isMyTrophy, TrophiesDialog parentDialog = null)
        {
            _trophiesDialog = parentDialog;
            _data = data;
            var isLocked = _data.State == TrophyData.TrophyDataState.Locked;
            var isOnPedestal = Game.Instance.Location.TrophyManager.HasTrophyOnPedestal(_data.Id);
            // Exactly one of the two buttons can show, depending on whether this trophy already
            // sits on a pedestal.
            _removeTrophyButton.gameObject.SetActive(isMyTrophy && !isLocked && isOnPedestal);
            _placeTrophyButton.gameObject.SetActive(isMyTrophy && !isLocked && !isOnPedestal);

            int level = _data.Level;
            int levelCount = _data.LevelCount;
            // Level 0 means no grade is reached. Level equal to LevelCount means the last grade in
            // the list is reached.
            if (level == 0)
            {
                if (_data.IsHidden)
                {
                    SetupHiddenNotReceived();
                }
                else
                {
                    SetupVisibleNotReceived();
                }
            }
            else if (level == levelCount)
            {
                SetupMaxReceived(isMyTrophy);
            }
            else
            {
                SetupReceived(level, levelCount, isMyTrophy);
            }

            // Accept and glow images follow the TrophyData flag rather than the TrophyManager
            // query used for the buttons.
            _acceptImage.gameObject.SetActive(_data.IsOnPedestal);
            _glowImage.gameObject.SetActive(_data.IsOnPedestal);
        }

        public void HideButtons()
        {
            _bottomContent.SetActive(false);
        }

        /// <summary>
        /// A visible but unreached trophy shows its real name, conditions and progress toward the
        /// first grade, with a desaturated model.
        /// </summary>
        private void SetupVisibleNotReceived()
        {
            _receiveConditionsTitle.text = Localization.Get("LID.Trophy.Info.Condition.NeverFulfilled");
            _maxReceivedLabel.gameObject.SetActive(false);
            _lockedIcon.gameObject.SetActive(true);

            _nameTitle.text = Localization.Get("LID.Trophy.Info.Name.Default", _data.Name);
            _receiveConditionsDesc.text = _data.ConditionsDescription;
            SetupDescription();
            _levelTitle.text = Localization.Get("LID.Trophy.Info.LevelTitle.NotReceived");
            SetupProgressBar();
            _notYetReceivedLabel.gameObject.SetActive(true);
            _receivedTimestampLabel.gameObject.SetActive(false);
            _trophyRenderer.EnableDesaturation();
            // The final flag is true only for a hidden trophy that is still locked, so it is false
            // on this visible path.
            _trophyRenderer.RenderOne(_data.ModelName, TrophyUIModelRenderer.GlowType.Grayscale, _data.IsHidden && _data.State==TrophyData.TrophyDataState.Locked);
        }

        /// <summary>
        /// A hidden, unreached trophy hides its name, conditions, level, progress and bottom
        /// buttons, and renders the model as a silhouette.
        /// </summary>
        private void SetupHiddenNotReceived()
        {
            _receiveConditionsTitle.text = Localization.Get("LID.Trophy.Info.Condition.NeverFulfilled");
            _maxReceivedLabel.gameObject.SetActive(false);

            //We have to manually resize a dialog because we hide all the content and there's nothing to calculate size of
            (transform as RectTransform).SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 580);
            _bottomContent.SetActive(false);
            _unknownIcon.gameObject.SetActive(true);

            _nameTitle.text = Localization.Get("LID.Trophy.Info.Name.Secret");
            _receiveConditionsDesc.text = Localization.Get("LID.Trophy.Info.Condition.SecretConditions");
            _levelTitle.gameObject.SetActive(false);
            _progressBarContainer.SetActive(false);
            _receivedTimestampLabel.gameObject.SetActive(false);
            _trophyRenderer.EnableSilhouetteEffect();
            _trophyRenderer.RenderOne(_data.ModelName, TrophyUIModelRenderer.GlowType.Dark, _data.IsHidden && _data.State == TrophyData.TrophyDataState.Locked);
        }

        /// <summary>
        /// At the top level there is nothing to upgrade, so the progress bar is hidden and the
        /// receive date is shown instead.
        /// </summary>
        private void SetupMaxReceived(bool isMyTrophy)
        {
            _levelTitle.text = Localization.Get("LID.Trophy.Info.LevelTitle.MaxReceived");
            _receiveConditionsTitle.text = Localization.Get("LID.Trophy.Info.Condition.MaxFulfilled");
            _maxReceivedLabel.gameObject.SetActive(true);
            _progressBarContainer.SetActive(false);
            SetupTimestampLabel();
            _notYetReceivedLabel.gameObject.SetActive(false);

            // Another player's hidden trophy keeps its conditions and description private even
            // once it is received.
            if (_data.IsHidden && !isMyTrophy)
            {
                _receiveConditionsDesc.text = Localization.Get("LID.Trophy.Info.Condition.UnknownConditions");
                _descriptionText.gameObject.SetActive(false);
            }
            else
            {
                _receiveConditionsDesc.text = _data.ConditionsDescription;
                SetupDescription();
            }
            _nameTitle.text = Localization.Get("LID.Trophy.Info.Name.Default", _data.Name);
            // A nonzero level means a current grade exists, so State is never Locked here and the
            // last flag is false.
            _trophyRenderer.RenderOne(_data.ModelName, TrophyUIModelRenderer.GlowType.Light, _data.IsHidden && _data.State == TrophyData.TrophyDataState.Locked);
        }

        /// <summary>
        /// An intermediate level shows "level of levelMax" and the progress toward the next grade.
        /// </summary>
        private void SetupReceived(int level, int levelMax, bool isMyTrophy)
        {
            _levelTitle.text = Localization.Get("LID.Trophy.Info.LevelTitle.Received", level, levelMax);
            _receiveConditionsTitle.text = Localization.Get("LID.Trophy.Info.Condition.Upgrade");
            _maxReceivedLabel.gameObject.SetActive(false);
            SetupTimestampLabel();
            _notYetReceivedLabel.gameObject.SetActive(false);
            _nameTitle.text = Localization.Get("LID.Trophy.Info.Name.Default", _data.Name);

            // For another player's hidden trophy the progress bar is hidden as well, so progress
            // toward the next grade is not revealed.
            if (_data.IsHidden && !isMyTrophy)
            {
                _progressBarContainer.SetActive(false);
                _receiveConditionsDesc.text = Localization.Get("LID.Trophy.Info.Condition.UnknownConditions");
                _descriptionText.gameObject.SetActive(false);
            }
            else
            {
                SetupProgressBar();

                _receiveConditionsDesc.text = _data.ConditionsDescription;
                SetupDescription();
            }
            _trophyRenderer.RenderOne(_data.ModelName, TrophyUIModelRenderer.GlowType.Light, _data.IsHidden && _data.State == TrophyData.TrophyDataState.Locked);
        }

        private void SetupDescription()
        {
            var desc = _data.Description;
            // The description text is hidden when empty, but its text is still assigned.
            _descriptionText.gameObject.SetActive(!string.IsNullOrEmpty(desc));
            _descriptionText.text = desc;
        }

        private void SetupTimestampLabel()
        {
            _receivedTimestampLabel.gameObject.SetActive(true);
            _receivedTimestampLabel.text = Localization.Get("LID.Trophy.Info.ReceivedTimestamp", DateUtils.GetDate(_data.ReceiveDate, true, true));
        }

        private void SetupProgressBar()
        {
            _progressBarContainer.SetActive(true);
            // CounterLimit and Progress are both rebased for discontinuous counters, so the bar
            // shows progress within the current step.
            _progressBar.SetProgress(_data.CounterLimit, _data.Progress);
        }

        public void OnRemoveButtonClick()
        {
            // Changes the pedestal through the TrophyManager and then closes this dialog.
            Game.Instance.Location.TrophyManager.RemoveTrophyFromPedestal(_data.Id);
            Hide(false);
        }

        public void OnPlaceButtonClick()
        {
            // Closes this dialog first, then hands the trophy to the trophies screen's placement
            // flow.
            Hide(false);
            if (_trophiesDialog == null)
            {
                // A freshly shown TrophiesDialog must be initialised before it can accept a trophy
                // for placement.
                var trophiesDialog = Main.Instance.GuiManager.ShowDialog<TrophiesDialog>();
                trophiesDialog.Init();
                trophiesDialog.TrySetTrophyToPlacement(_data);
            }
            else
            {
                _trophiesDialog.TrySetTrophyToPlacement(_data);
            }
        }
    }
}
