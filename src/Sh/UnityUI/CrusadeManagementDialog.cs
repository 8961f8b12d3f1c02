/*
 * Shows the state of the active crusade between battles and is the place where the next battle is
 * started. Init reads the active crusade from the session, fills in player info, win progress and
 * earned coins, and switches the visuals between the all-enemies-beaten look and the in-progress
 * look. An optional battle result then either plays the win animation or, when every unit is dead,
 * asks the player to collect rewards or hire mercenaries. Starting a battle goes through
 * StartBattleChecker; only once its checks pass does StartBattle lock the UI and hand control to
 * the crusade. The two tabs switch between the squads and spells content, which share unit pools
 * that Hide clears.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.Battle;
using Sh.Battle.LoadingTasks;
using Sh.Checkers;
using Sh.Crusade;
using Sh.Rewards;
using Sh.Settings;
using Sh.UI;
using Sh.Units;
using Sh.Units.Power;
using Sh.UnityUI.BattleInfo;
using Sh.UnityUI.Dialogs.ClanWars.Squads;
using Sh.Units.Stats;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Sh.Utils;
using Sh.UnityUI.Dialogs.Tourney;
using Sh.UnityUI.ProgressBars;

namespace Sh.UnityUI
{
    public class CrusadeManagementDialog : BaseDialog
    {
        [SerializeField] private BattleInfoTab _squadsTabButton;
        [SerializeField] private BattleInfoTab _spellsTabButton;
        [SerializeField] private CrusadeManagementSquadsContent _squadsContent;
        [SerializeField] private CrusadeManagementSpellsContent _spellsContent;
        [SerializeField] private CrusadeManagementBattleInfoView _battleView;
        [SerializeField] private Text _progressText;
        [SerializeField] private BaseProgressBar _battleProgress;
        [SerializeField] private GameObject _chestAnimation;
        [SerializeField] private Image _chestAnimationIcon;
        [SerializeField] private Image _chestGlow;
        [SerializeField] private Image _chestIcon;
        [SerializeField] private Text _finishCrusadeLabel;
        [SerializeField] private CrusadeManagementPlayerInfo _ourInfo;
        [SerializeField] private Button _goToBattleButton;
        [SerializeField] private Button _infoButton;
        [SerializeField] private GameObject _throbber;
        [SerializeField] private Text _coinCounter;
        [SerializeField] private GameObject _buttonGlow;
        [SerializeField] private GameObject _buttonGlowAnimated;
        [SerializeField] private Text _progressLabel;
        [SerializeField] private Text _progressWonLabel;
        [SerializeField] private Image _buttonImage;
        [SerializeField] private GameObject _buttonGlare;
        [SerializeField] private Sprite _btnOrange;
        [SerializeField] private Sprite _btnGreen;
        [SerializeField] private GameObject _progressGlow;

        private CrusadeEntityManager _activeCrusade;
        private IBattleSceneProvider _battleSceneProvider;
        /// <summary>
        /// These pools are shared by the squads content and the battle view, and Hide empties them.
        /// </summary>
        private readonly UnitsPool _unitsPool = new UnitsPool();
        private readonly BattleUnitsPool _battleUnitsPool = new BattleUnitsPool();
        private BattleInfoTab.BattleTab _currentBattleTab;
        private CanvasGroup _canvasGroup;
        /// <summary>
        /// Set by EnableUi; while it is true, HandleBack ignores the back action.
        /// </summary>
        private bool _uiLocked;

        public override bool ShouldBeClosedByClickOutside()
        {
            return false;
        }

        public override void HandleBack()
        {
            if (_uiLocked)
                return;

            ReturnToLocation();
        }

        public override void Hide(bool immediate = false)
        {
            // Empties the shared pools before the base class hides the dialog.
            _unitsPool.Clear();
            _battleUnitsPool.Clear();
            base.Hide(immediate);
        }

        public void Init(IBattleSceneProvider battleSceneProvider,
                         BattleResultType? battleResult = null)
        {
            _battleSceneProvider = battleSceneProvider;
            // Every other method reads this field, so Init has to run before any button handler.
            _activeCrusade = Main.Instance.Session.CrusadeManager.Active;

            _ourInfo.Init(_activeCrusade.PlayerName,
                          _activeCrusade.PlayerLevel,
                          _activeCrusade.PlayerClan,
                          _activeCrusade.Units.CalculateActiveUnitsPower());

            var winCount = _activeCrusade.GetWinCount();
            var totalCount = _activeCrusade.Enemies.Count;

            // Example: 5 enemies and 5 wins gives true; 3 wins out of 5 gives false.
            var allWinned = totalCount == winCount;

            _battleProgress.SetProgress(totalCount, winCount);
            _progressText.text = Localization.Get("LID.Crusade.Management.WinCounter", winCount, totalCount);

            // A single win is enough to show the collect-reward text instead of the
            // return-with-nothing text.
            _finishCrusadeLabel.text = Localization.Get(winCount > 0
                ? "LID.Crusade.Management.CollectReward"
                : "LID.Crusade.Management.ReturnWithNoRewards");
            _coinCounter.text = _activeCrusade.CalculateEarnedCoins().ToString();

            // Calls UpdateTab rather than ChangeTab, so the Units content is initialized even when
            // Units is already the current tab.
            UpdateTab(BattleInfoTab.BattleTab.Units);
            _battleView.Init(_activeCrusade, _unitsPool, _battleUnitsPool);

            _buttonGlow.SetActive(!allWinned);
            _buttonGlowAnimated.SetActive(allWinned);

            _progressLabel.gameObject.SetActive(!allWinned);
            _progressWonLabel.gameObject.SetActive(allWinned);

            _chestGlow.gameObject.SetActive(!allWinned);
            _chestIcon.gameObject.SetActive(!allWinned);
            _chestAnimation.SetActive(allWinned);

            _buttonGlare.SetActive(allWinned);
            _progressGlow.SetActive(allWinned);

            // The same chest icon goes to the animated image when all enemies are beaten and to
            // the static image otherwise.
            var icon = Main.Instance.ResourcesManager.Icons.Get("chestGradeOctopus");

            if (allWinned)
            {
                _buttonImage.sprite = _btnGreen;
                _chestAnimationIcon.sprite = icon;
            }
            else
            {
                _buttonImage.sprite = _btnOrange;
                _chestIcon.sprite = icon;
            }       

            // A null result means the dialog was opened without a finished battle; any result
            // other than WIN is handled as a loss.
            if (battleResult != null)
            {
                if (battleResult == BattleResultType.WIN)
                    InitWin();
                else
                    InitLose();
            }

            Main.Instance.Session.TourneyManager.NotificationPanelController.RefreshAndDisplay();
        }

        private void InitWin()
        {
            _battleView.ShowWinAnimations(_chestIcon.gameObject);
        }

        private void InitLose()
        {
            // A loss brings up the prompt only when every unit is dead; otherwise nothing extra
            // happens.
            if (!_activeCrusade.Units.AllUnitsDead())
                return;

            var dialog = Main.Instance.GuiManager.ShowDialog<SimpleDialog>();

            // If every mercenary is already bought, the only choice is to take the reward.
            // Otherwise yes collects rewards and no opens the mercenary shop.
            if (_activeCrusade.Shop.Mercenaries.Values.All(m => m.IsBought))
            {
                dialog.InitOkDialog(Localization.Get("LID.Crusade.AllUnitsLost.Title"),
                                    Localization.Get("LID.Crusade.AllUnitsLost.Desc"),
                                    Localization.Get("LID.Crusade.AllUnitsLost.Reward"));
                dialog.OnOk += CollectRewards;
            }
            else
            {
                dialog.InitYesNoDialog(Localization.Get("LID.Crusade.AllUnitsLost.Title"),
                                       Localization.Get("LID.Crusade.AllUnitsLost.Desc"),
                                       Localization.Get("LID.Crusade.AllUnitsLost.Reward"),
                                       Localization.Get("LID.Crusade.AllUnitsLost.Mercenaires"));
                dialog.OnYesNo += takeReward =>
                {
                    if (takeReward)
                        CollectRewards();
                    else
                        ShowMercenaryShop();
                };
            }
        }

        public void TryStartBattle()
        {
            // A new checker is made on each attempt, so its checker case is rebuilt from the
            // current units and spells.
            var checker = new StartBattleChecker(_activeCrusade, this);
            checker.Check();
        }

        private void StartBattle()
        {
            // The captcha check can stop the start before any UI state has changed.
            if (!Main.Instance.Session.Captcha.CheckForBattleDebuff())
                return;

            // Locks input, shows the throbber and hides the go-to-battle button before the crusade
            // begins loading the battle.
            EnableUi(false);
            _throbber.SetActive(true);
            _goToBattleButton.gameObject.SetActive(false);
            _activeCrusade.StartBattle(_battleSceneProvider);
        }

        /// <summary>
        /// Runs the pre-battle checks for the crusade's units and spells and calls the dialog's
        /// StartBattle only once they pass.
        /// </summary>
        private class StartBattleChecker
        {
            private readonly CrusadeEntityManager _crusade;
            private readonly CrusadeManagementDialog _dialog;
            private CheckerCase _checkerCase;

            public StartBattleChecker(CrusadeEntityManager crusade, CrusadeManagementDialog dialog)
            {
                _crusade = crusade;
                _dialog = dialog;
            }

            public void Check()
            {
                // The case is built lazily on the first call, so later calls to Check on the same
                // checker reuse it.
                if (_checkerCase == null)
                {
                    _checkerCase = CheckerCaseFactory.CreateForGoToCrusadeBattle(
                        _crusade.Units,
                        _crusade.Spells,
                        () =>
                        {
                            // Switches the dialog to the spells and defence tab unless it is
                            // already showing.
                            if (_dialog._currentBattleTab != BattleInfoTab.BattleTab.SpellsAndDefence)
                                _dialog.ChangeTab(BattleInfoTab.BattleTab.SpellsAndDefence);
                        });
                }

                // Check itself is passed as the callback, so the check can be re-run from outside;
                // a false result returns without starting the battle.
                if (!ComplexChecker.CheckAndShowDialog(_checkerCase, Check))
                    return;

                StartBattle();
            }

            private void StartBattle()
            {
                _dialog.StartBattle();
            }
        }

        public void EnableUi(bool enable)
        {
            // Locking adds a CanvasGroup that blocks interaction, and unlocking destroys it. The
            // null checks make repeated calls with the same value do nothing.
            _uiLocked = !enable;

            if (_uiLocked && _canvasGroup == null)
            {
                _canvasGroup = gameObject.AddComponent<CanvasGroup>();
                _canvasGroup.interactable = false;
                _squadsContent.EnableUi(false);
                _spellsContent.EnableUi(false);
            }
            else if (!_uiLocked && _canvasGroup != null)
            {
                _squadsContent.EnableUi(true);
                _spellsContent.EnableUi(true);
                _canvasGroup.interactable = true;
                Destroy(_canvasGroup);
                _canvasGroup = null;
            }
        }

        public void ReturnToLocation()
        {
            _activeCrusade.ReturnToLocation();
        }

        public void CollectRewards()
        {
            //Для захвата момента проигрыша
            var lastBattle = _activeCrusade.BattleNum - 1;
            // By default only battles before the current one count. The range extends to the full
            // enemy count only when the current battle is the last one and its enemy is beaten.
            // Example: with 5 enemies and BattleNum 3, lastBattle is 2; with BattleNum 5 and the
            // last enemy beaten, it becomes 5.
            if (_activeCrusade.BattleNum == _activeCrusade.Enemies.Count)
            {
                //Если это фаерварл и мы ДЕЙСТВИТЕЛЬНО выиграли
                if (_activeCrusade.Enemies.Last().IsBeaten())
                    lastBattle = _activeCrusade.Enemies.Count;
            }

            // Each enemy whose BattleNum is within lastBattle adds its reward, and all of them go
            // into one pack.
            var elements = new List<RewardElement>();
            foreach (var enemy in _activeCrusade.Enemies)
            {
                if (enemy.BattleNum > lastBattle)
                    continue;
                elements.Add(new RewardElement(null, null, enemy.Reward));
            }
            var pack = new RewardPack(elements);
            
            // SkipResrictionsCheck is turned on for this pack before it is processed for the chest
            // content dialog.
            var ctx = new ChestContentLogicContext()
            {
                SkipResrictionsCheck = true,
            };
            var data = ChestContentInfoDialogLogic.ProcessPack(pack, logicContext: ctx);

            var dialog = Main.Instance.GuiManager.ShowDialog<CrusadeChestContentInfoDialog>();
            dialog.Init(data);
        }

        public void ShowMercenaryShop()
        {
            var dialog = Main.Instance.GuiManager.ShowDialog<CrusadeShopDialog>();
            dialog.Init(_activeCrusade);
            dialog.ShowMercenaries();
        }

        public void ShowSpellsShop()
        {
            var dialog = Main.Instance.GuiManager.ShowDialog<CrusadeShopDialog>();
            dialog.Init(_activeCrusade);
            dialog.ShowSpells();
        }

        /// <summary>
        /// Pushes the crusade style and subscribes the tab handlers; OnDisable pops and
        /// unsubscribes them in the same pairs.
        /// </summary>
        private void OnEnable()
        {
            Main.Instance.GuiManager.Styles.PushStyle(StyleType.Crusade);

            _squadsTabButton.OnClick += ChangeTab;
            _spellsTabButton.OnClick += ChangeTab;
        }

        private void OnDisable()
        {
            Main.Instance.GuiManager.Styles.PopStyle(StyleType.Crusade);

            _squadsTabButton.OnClick -= ChangeTab;
            _spellsTabButton.OnClick -= ChangeTab;
        }

        private void ChangeTab(BattleInfoTab.BattleTab tab)
        {
            // Ignores clicks on the tab that is already shown, so its content is not initialized
            // again.
            if (_currentBattleTab == tab)
                return;

            UpdateTab(tab);
        }

        /// <summary>
        /// Toggles both tab buttons and both contents, then initializes whichever content is now
        /// visible.
        /// </summary>
        private void UpdateTab(BattleInfoTab.BattleTab tab)
        {
            _currentBattleTab = tab;
            _squadsTabButton.SetActive(_currentBattleTab == BattleInfoTab.BattleTab.Units);
            _squadsContent.gameObject.SetActive(_currentBattleTab == BattleInfoTab.BattleTab.Units);
            _spellsTabButton.SetActive(_currentBattleTab == BattleInfoTab.BattleTab.SpellsAndDefence);
            _spellsContent.gameObject.SetActive(_currentBattleTab == BattleInfoTab.BattleTab.SpellsAndDefence);

            if (_currentBattleTab == BattleInfoTab.BattleTab.Units)
                _squadsContent.Init(_activeCrusade, _unitsPool, _battleUnitsPool);
            else
                _spellsContent.Init(_activeCrusade);
        }

        public void OnInfoClicked()
        {
            // The tooltip is anchored at the info button and attached to the nearest parent
            // GuiBase.
            var tooltip = Main.Instance.GuiManager.ShowTooltip<SimpleTooltipWithHeaderLeftAligned>(GetComponentInParent<GuiBase>(),
                _infoButton.transform.position);
            tooltip.Init(Localization.Get("LID.Crusade.ManagementTooltip.Title"),
                         Localization.Get("LID.Crusade.ManagementTooltip.Description"));
        }

        public void OnPointsClicked()
        {
            // Shows the anchor tooltip just below the coin counter, with its arrow pointing up.
            Main.Instance.GuiManager.ShowTooltip<SimpleTooltip>(this, _coinCounter.transform.position)
                         .Init(Localization.Get("LID.Crusade.AnchorTooltip"), SimpleTooltip.ArrowPointing.Up);
        }
    }
}
