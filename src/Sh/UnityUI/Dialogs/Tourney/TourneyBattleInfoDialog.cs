/*
 * Dialog that compares the player's tourney team with one opponent at a time, and lets the player
 * step through opponents and start an attack. An IDataProvider supplies everything: GetData builds
 * the screen, StepForward and StepBack move to another opponent before the screen is redrawn, and
 * GetCurrentPosition with GetTotalPositions drive the row of position dots. Refresh turns unit
 * entries into fake Unit objects and keeps them between redraws: attacker units in one list,
 * opponent units in lists keyed by the defender's position, each matched by Id. These cached units
 * are destroyed in OnDestroy, and the unit info dialog, opened lazily from a slot click and then
 * reused, is closed on Hide and on destroy.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Scripts.UnityUI.Dialogs.Clans;
using Sh.ServerInteraction;
using Sh.ServerInteraction.OfflineMode;
using Sh.Settings;
using Sh.UI;
using Sh.Units;
using Sh.Units.Power;
using Sh.UnityUI;
using Sh.UnityUI.BattleInfo;
using Sh.UnityUI.Dialogs.Components;
using Sh.UnityUI.Dialogs.Tourney.ActiveOrFinishedScreen.Ui;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Dialogs.Tourney
{
    public class TourneyBattleInfoDialog : BaseDialog
    {
        [SerializeField]
        private GameObject _rewardObject;

        [SerializeField]
        private GameObject _winObject;

        [SerializeField]
        private GameObject _loseObject;

        [SerializeField]
        private GameObject _touneyEndObject;

        [SerializeField]
        private Text _rewardText;

        [SerializeField]
        private Text _attackerPosition;

        [SerializeField]
        private Text _defenderPosition;

        [SerializeField]
        private Text _defenderLevel;

        [SerializeField]
        private Text _defenderName;

        [SerializeField]
        private Text _defenderClanName;

        [SerializeField]
        private RectTransform _defenderClanIconParent;

        [SerializeField]
        private ClanEmblemView _clanEmblemPrefab;

        [SerializeField]
        private Desaturation _attackButtonDesaturation;

        [SerializeField]
        private UnitWarriorSlot _unitSlotPrefab;

        [SerializeField] private RectTransform _battleInfoBattleContainer;
        [SerializeField] private BattleInfoPanel _battleInfoPanelPrefab;

        [SerializeField] private SelectUnitPoint[] _points;

        [SerializeField] private RectTransform _infoRect;

        /// <summary>
        /// Assigned nowhere in this class.
        /// </summary>
        private int _selectedPointIndex = 0;

        /// <summary>
        /// Cached fake attacker units, at most one per unit Id and shared by every redraw.
        /// </summary>
        private readonly List<Unit> _attackerUnits = new List<Unit>();
        /// <summary>
        /// Fake opponent units grouped by defender position, so going back to an earlier opponent
        /// reuses that opponent's units.
        /// </summary>
        private readonly Dictionary<int, List<Unit>> _opponentsUnits = new Dictionary<int, List<Unit>>();
        private BattleInfoPanel _battleInfoPanel;
        private IDataProvider _dataProvider;
        /// <summary>
        /// Opened on the first unit slot click and reused afterwards; DestroyUnitInfoDialog hides
        /// it and clears the reference.
        /// </summary>
        private UnitInfoDialog _unitInfoDialog;
        private const string EmptyClanIconColor = "#C1C1C1";

        /// <summary>
        /// Chooses which status block Refresh shows; only TourneyActive leaves the attack button at
        /// full colour.
        /// </summary>
        public enum TourneyBattleState
        {
            TourneyActive,
            PhaseEnding,
            BattleWin,
            BattleLose,
            TourneyEnd
        }

        public struct TourneyDialogBattleData
        {
            public ReadOnlyCollection<UnitEntry> AttackerUnits;
            public int AttackerPosition;
            public ReadOnlyCollection<UnitEntry> DefenderUnits;
            public int DefenderPosition;
            public int DefenderLevel;
            public string DefenderName;
            public ClanInfo DefenderClan;
            public TourneyBattleState State;
            public IntRange Reward;

        }

        /// <summary>
        /// Data source and action handler for the dialog; the dialog never moves between opponents
        /// itself and only reads positions back after each step.
        /// </summary>
        public interface IDataProvider
        {
            TourneyDialogBattleData GetData();

            void StepBack();

            void StepForward();

            int GetCurrentPosition();

            int GetTotalPositions();

            void AttackButtonClick();

            ITooltipCharacterInfo GetTooltipCharacterInfo();
        }

        /// <summary>
        /// The battle panel is created before the first Refresh, which writes into it. The state
        /// panel is cloned under this dialog and moved to first sibling, so the rest of the
        /// dialog's children are drawn over it.
        /// </summary>
        public void Init(IDataProvider dataProvider, ITourneyDialogStatePanel statePanelOrigin)
        {
            _battleInfoPanel = Instantiate(_battleInfoPanelPrefab, _battleInfoBattleContainer, false);
            _battleInfoPanel.IsShowOnlyDefenderUnits = true;
            _dataProvider = dataProvider;
            var statePanel = statePanelOrigin.CloneView(transform);
            statePanel.SetAsFirstSibling();
            Refresh(_dataProvider.GetData());
        }

        /// <summary>
        /// The provider moves first, then GetData returns the new opponent; reversing these calls
        /// would redraw the old opponent.
        /// </summary>
        public void OnNextclick()
        {
            _dataProvider.StepForward();
            Refresh(_dataProvider.GetData());
        }

        public void OnPrevClick()
        {
            _dataProvider.StepBack();
            Refresh(_dataProvider.GetData());
        }

        public void OnAttackClick()
        {
            _dataProvider.AttackButtonClick();
        }

        /// <summary>
        /// Resets all four status blocks and both titles before the switch turns one block on, so
        /// nothing from the previous opponent stays visible.
        /// </summary>
        private void Refresh(TourneyDialogBattleData battleData)
        {
            _rewardObject.gameObject.SetActive(false);
            _winObject.gameObject.SetActive(false);
            _loseObject.gameObject.SetActive(false);
            _touneyEndObject.gameObject.SetActive(false);

            _battleInfoPanel.Attacker.SetTitle(string.Empty);
            _battleInfoPanel.Defender.SetTitle(string.Empty);

            _attackButtonDesaturation.SetDesaturate(battleData.State != TourneyBattleState.TourneyActive);

            switch (battleData.State)
            {
                case TourneyBattleState.TourneyActive:
                case TourneyBattleState.PhaseEnding:
                {
                    _rewardObject.gameObject.SetActive(true);
                    // Shows the reward as a range, e.g. a Min of 10 and a Max of 25 become
                    // "10-25".
                    _rewardText.text = $"{battleData.Reward.Min}-{battleData.Reward.Max}";
                    break;
                }
                case TourneyBattleState.BattleWin:
                {
                    _winObject.gameObject.SetActive(true);
                    break;
                }
                case TourneyBattleState.BattleLose:
                {
                    _loseObject.gameObject.SetActive(true);
                    break;
                }
                case TourneyBattleState.TourneyEnd:
                {
                    _touneyEndObject.gameObject.SetActive(true);
                    break;
                }
                default:
                {
                    // An unknown state only logs an error; the rest of the screen is still drawn.
                    Sh.Utils.Log.Logger.Error($"{nameof(TourneyBattleInfoDialog)}.{nameof(Refresh)}");
                    break;
                }
            }

            _battleInfoPanel.HideTabs();

            var attackUnitTransforms = new List<Transform>();
            foreach (var entry in battleData.AttackerUnits)
            {
                // A fake unit is created only for an Id not yet cached, and First then takes the
                // cached instance, so each redraw shows the same Unit objects for the same ids.
                if (_attackerUnits.All(u => u.Id != entry.Id))
                {
                    _attackerUnits.Add(OfflineUnitGenerator.CreateFakeUnit(entry, true));
                }

                var unit = _attackerUnits.First(u => u.Id == entry.Id);
                // New slot views are made on every Refresh, one per unit entry.
                var unitSlotView = Instantiate(_unitSlotPrefab);
                attackUnitTransforms.Add(unitSlotView.transform);
                unitSlotView.InitwithClickHandler(unit, false, false, (u) =>
                {
                    if (_unitInfoDialog == null)
                    {
                        _unitInfoDialog = Main.Instance.GuiManager.ShowDialog<UnitInfoDialog>();
                    }

                    // The attacker slot handler sends the clicked unit with the whole cached
                    // attacker list to the unit info dialog.
                    _unitInfoDialog.InitOnlyView(u, false, _attackerUnits);
                });
            }

            _battleInfoPanel.Attacker.SetUnits(attackUnitTransforms);
            // Team power is the sum of PowerHelper.FromUnitEntry over the entries received, not
            // over the cached units.
            _battleInfoPanel.Attacker.SetPower(battleData.AttackerUnits.Sum(PowerHelper.FromUnitEntry));
            _attackerPosition.text = Localization.Get("LID.TourneyParticipantDialog.Place$1", battleData.AttackerPosition);

            // The list is reused for the defender slot transforms.
            attackUnitTransforms = new List<Transform>();
            if (!_opponentsUnits.ContainsKey(battleData.DefenderPosition))
            {
                _opponentsUnits[battleData.DefenderPosition] = new List<Unit>();
            }

            foreach (var entry in battleData.DefenderUnits)
            {
                if (!_opponentsUnits.ContainsKey(battleData.DefenderPosition))
                {
                    _opponentsUnits[battleData.DefenderPosition] = new List<Unit>();
                }

                if (_opponentsUnits[battleData.DefenderPosition].All(u => u.Id != entry.Id))
                {
                    _opponentsUnits[battleData.DefenderPosition].Add(OfflineUnitGenerator.CreateFakeUnit(entry, true));
                }

                // As for attackers, ids are looked up in the list for this defender position, so
                // two opponents with the same unit Id get separate Unit objects.
                var unit = _opponentsUnits[battleData.DefenderPosition].First(u => u.Id == entry.Id);
                var unitSlotView = Instantiate(_unitSlotPrefab);
                attackUnitTransforms.Add(unitSlotView.transform);
                unitSlotView.InitwithClickHandler(unit, false, true, (u) =>
                {
                    if (_unitInfoDialog == null)
                    {
                        _unitInfoDialog = Main.Instance.GuiManager.ShowDialog<UnitInfoDialog>();
                    }

                    // The lambda captures battleData, so a click always uses the unit list of the
                    // opponent shown when that slot was made.
                    _unitInfoDialog.InitOnlyView(u, false, _opponentsUnits[battleData.DefenderPosition]);
                });
            }

            _battleInfoPanel.Defender.SetUnits(attackUnitTransforms);
            _battleInfoPanel.Defender.SetPower(battleData.DefenderUnits.Sum(PowerHelper.FromUnitEntry));

            _defenderClanName.text = (battleData.DefenderClan == null)
                ? Localization.Get("LID.Clans.EmptyClan")
                : battleData.DefenderClan.Name;

            // Clears old emblems before adding the one for the current defender.
            Sh.UI.UIUtils.DestroyChildren(_defenderClanIconParent);

            var clanEmblemView = Instantiate(_clanEmblemPrefab, _defenderClanIconParent, false);
            clanEmblemView.Init(battleData.DefenderClan == null ? null : battleData.DefenderClan.Standard);

            // The clan name colour is set only when there is no clan; a defender with a clan keeps
            // whatever colour the text already has.
            if (battleData.DefenderClan == null)
            {
                _defenderClanName.color = Palette.EmptyClanName;
            }

            _defenderLevel.text = battleData.DefenderLevel.ToString();
            _defenderName.text = battleData.DefenderName;
            _defenderPosition.text = Localization.Get("LID.TourneyParticipantDialog.Place$1", battleData.DefenderPosition);
            UpdatePoints();
        }

        /// <summary>
        /// Maps the provider's 1-based position onto the fixed dots. The first and second positions
        /// and the last two get their own dots, and every other position lights the middle dot. The
        /// checks run in order, so with 5 dots and 10 positions, position 1 lights dot 0, 2 lights
        /// dot 1, 9 lights dot 3, 10 lights dot 4, and 5 lights dot 2; with 3 positions, position 2
        /// lights dot 1, not the second-to-last dot.
        /// </summary>
        private void UpdatePoints()
        {
            var currentPosition = _dataProvider.GetCurrentPosition();
            var totalPositions = _dataProvider.GetTotalPositions();

            for (int i = 0; i < _points.Length; i++)
            {
                _points[i].SetSelected(false);
            }

            if (currentPosition == 1)
            {
                _points[0].SetSelected(true);
            }
            else if (currentPosition == 2)
            {
                _points[1].SetSelected(true);
            }
            else if (totalPositions - currentPosition == 1) // Нашли pred last
            {
                _points[_points.Length - 2].SetSelected(true);
            }
            else if (totalPositions - currentPosition == 0) // Нашли last
            {
                _points[_points.Length - 1].SetSelected(true);
            }
            else // Ищем где то в середине
            {
                _points[_points.Length / 2].SetSelected(true);
            }
        }
        
        /// <summary>
        /// Closes the unit info dialog before the base hide, so it does not outlive this dialog.
        /// </summary>
        public override void Hide(bool immediate = false)
        {
            DestroyUnitInfoDialog();
            base.Hide(immediate);
        }

        /// <summary>
        /// The cached fake units are destroyed here; a Unity-null entry, one whose object is
        /// already gone, is skipped.
        /// </summary>
        protected void OnDestroy()
        {
            foreach (var key in _attackerUnits)
            {
                if (key == null)
                {
                    continue;
                }

                Destroy(key.gameObject);
            }

            _attackerUnits.Clear();

            foreach (var attackerUnitsList in _opponentsUnits.Values)
            {
                foreach (var u in attackerUnitsList)
                {
                    if (u == null)
                    {
                        continue;
                    }

                    Destroy(u.gameObject);
                }

                attackerUnitsList.Clear();
            }

            _opponentsUnits.Clear();
            DestroyUnitInfoDialog();
        }

        private void DestroyUnitInfoDialog()
        {
            if (_unitInfoDialog != null)
            {
                _unitInfoDialog.Hide(true);
                _unitInfoDialog = null;
            }
        }

        public void OnCharacterInfoClick()
        {
            var tooltipContext = CreateTooltipContext();

            if (tooltipContext.HasButtons())
            {
                tooltipContext.HideButtonByType(CharacterTooltipContext.ButtonType.Visit);
                var tooltip = Main.Instance.GuiManager.ShowTooltip<CharacterTooltip>(GetComponentInParent<GuiBase>(), _infoRect.position);
                tooltip.Init(tooltipContext);
            }
        }

        private CharacterTooltipContext CreateTooltipContext()
        {
            // The tooltip is built from the provider's character info, not from the opponent data
            // passed to Refresh.
            var tooltipContext = new CharacterTooltipContext(CharacterTooltipContext.Type.Default, _dataProvider.GetTooltipCharacterInfo());
            tooltipContext.SetHideAllDialogsOnAboutClan(false);
            return tooltipContext;
        }
    }
}
