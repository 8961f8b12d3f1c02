/*
 * Shows one battle history entry as a carousel item and drives its replay, revenge, share and
 * statistics buttons. Awake builds the battle info panel and six unit slots per side once, and
 * each Init call refills them, the clan info and the result panels for a new entry. InitResults
 * must run before CorrectResultsForDuelOrTourney, which overrides part of its layout for duel and
 * tourney battles. The dialog supplies the replay delegates through SetReplayHandlers before any
 * click, and Clear undoes the per-entry state so the panel can be reused.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Scripts.UnityUI.Dialogs.Clans;
using Sh.Battle;
using Sh.Checkers;
using Sh.ServerInteraction;
using Sh.Settings;
using static Sh.Settings.Resources.Types;
using Sh.UI;
using Sh.UnityUI.BattleInfo;
using Sh.UnityUI.BattleStatistic;
using Sh.UnityUI.Dialogs.ShareToChat;
using Sh.UnityUI.GuiSystem;
using Sh.Units.Photo;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    /// <summary>
    /// Items are reused: Clear followed by Init moves the panel to another entry, so per-entry
    /// state is either reset in Clear or overwritten in Init.
    /// </summary>
    public class AttackLogPanel : CarouselItem<BattleHistoryResponse.Types.HistoryEntry>
    {
        [SerializeField]
        private AttackLogSlot _unitSlotPrefab;
        [SerializeField]
        private LogInfo _you;
        [SerializeField]
        private LogInfo _opponent;
        [SerializeField]
        private Result _result;
        [SerializeField]
        private Button _battleStatisticButton;
        [SerializeField]
        private RectTransform _battleInfoBattleContainer;
        [SerializeField]
        private BattleInfoPanel _battleInfoPanelPrefab;
        [SerializeField]
        private RectTransform _battleInfoTabs;
        [SerializeField]
        private IconWithTooltip _spellSlot;
        [SerializeField]
        private IconWithTooltip _defenceIconPrefab;
        /// <summary>
        /// Passed to the battle info panel in Awake and applied to its attacker side.
        /// </summary>
        [SerializeField]
        private float _attackerYOffset;
        [SerializeField]
        private float _defenderYOffset;
        /// <summary>
        /// The three delegates come from the owning dialog through SetReplayHandlers and are
        /// invoked directly by the click handlers, so they have to be set before the first click.
        /// </summary>
        private AttackLogDialog.WaitForResponseDelegate _onReplayButtonClicked;
        private AttackLogDialog.ReplayErrorDelegate _onReplayError;
        private AttackLogDialog.IsResponseWaitingDelegate _checkWaitingForReplayResponse;
        private ClanEmblemView _clanEmblem;
        private ClanEmblemView _opponentClanEmblem;
        /// <summary>
        /// Original colour of each clan name Text, captured before any empty-clan colour is
        /// applied, so a later entry that has a clan can restore it.
        /// </summary>
        private readonly Dictionary<Text, Color> _clanNameColors = new Dictionary<Text, Color>();
        private CheckerCase _revengeCheckerCase;
        private Action _clickShareReplayHandler;
        /// <summary>
        /// Set by the replay error callback to hide replay controls for the current entry; Clear
        /// resets it.
        /// </summary>
        private bool _notAvailable;
        /// <summary>
        /// Captured in Awake and restored by CorrectResultsForDuelOrTourney whenever the result
        /// text is not centred.
        /// </summary>
        private Vector3 _originalResultTextAnchoredPosition;
        private BattleInfoPanel _battleInfoPanel;
        /// <summary>
        /// A button that is a key here is treated as disabled. DisableButton checks it so the
        /// Desaturation component is never added twice, and Clear removes every entry.
        /// </summary>
        private readonly Dictionary<Button, Desaturation> _desaturations = new Dictionary<Button, Desaturation>();
        /// <summary>
        /// Each side has exactly this many slots, so an entry with more unit views shows only its
        /// first six.
        /// </summary>
        private const int MaxWarriorsCount = 6;
        /// <summary>
        /// Icon pools that only grow: GetOrCreate reuses the instance at an index and creates one
        /// only when the index is past the end.
        /// </summary>
        private readonly List<IconWithTooltip> _spellsPool = new List<IconWithTooltip>();
        private readonly List<IconWithTooltip> _defencesPool = new List<IconWithTooltip>();
        private List<AttackLogSlot> _attackerUnitSlots;
        private List<AttackLogSlot> _defenderUnitSlots;

        public override BattleHistoryResponse.Types.HistoryEntry Data { get; protected set; }

        /// <summary>
        /// The local player always goes into the _you view and the battle info panel's Attacker
        /// side, whatever role they had. The isAttacker flag tells InitWarriors whether to list
        /// spells or defence objects. For example, after a defence the player's defender entry
        /// fills the left side with isAttacker false, so their defences are shown.
        /// </summary>
        public override void Init(BattleHistoryResponse.Types.HistoryEntry data)
        {
            Data = data;

            var youAreAttacker = data.BattleEntry.Attacker.Character.Id == Game.Id;
            // Resets the panel to the units tab before refilling, so a reused item does not open
            // on the tab left over from the previous entry.
            _battleInfoPanel.SetCurrentTabAsUnits();

            if (youAreAttacker)
            {
                InitWarriors(data.BattleEntry.Attacker, _you, _battleInfoPanel.Attacker, true, _attackerUnitSlots);
                InitWarriors(data.BattleEntry.Defender, _opponent, _battleInfoPanel.Defender, false, _defenderUnitSlots);
            }
            else
            {
                InitWarriors(data.BattleEntry.Defender, _you, _battleInfoPanel.Attacker, false, _attackerUnitSlots);
                InitWarriors(data.BattleEntry.Attacker, _opponent, _battleInfoPanel.Defender, true, _defenderUnitSlots);
            }

            // Runs only after both sides are filled, so the views are refreshed once with the
            // complete data.
            _battleInfoPanel.RefreshViews();
            _battleInfoPanel.ShowTabs();

            // The order matters: InitResults shows the clan resource delta whenever one exists,
            // and the correction step then hides it again for duels.
            InitResults(data);
            CorrectResultsForDuelOrTourney(data);
        }

        /// <summary>
        /// Called by the dialog so that button clicks can ask whether a response is pending, start
        /// waiting for one, or report a replay error.
        /// </summary>
        public void SetReplayHandlers(AttackLogDialog.WaitForResponseDelegate onReplayButtonClicked,
            AttackLogDialog.ReplayErrorDelegate onReplayError,
            AttackLogDialog.IsResponseWaitingDelegate checkWaitingForReplayResponse)
        {
            _onReplayButtonClicked = onReplayButtonClicked;
            _onReplayError = onReplayError;
            _checkWaitingForReplayResponse = checkWaitingForReplayResponse;
        }

        /// <summary>
        /// Fills one side: its title, unit slots, power, a deferred spell or defence builder, its
        /// clan emblem and its clan name. The gui argument selects the side, and its emblem
        /// container identifies which emblem field to use.
        /// </summary>
        private void InitWarriors(BattleEntry.Types.CharacterEntry characterEntry, LogInfo gui, BattleInfoPanel.IPlayerInfo playerInfo, bool isAttacker, List<AttackLogSlot> slots)
        {
            playerInfo.SetTitle(characterEntry.Character.Name);

            var power = 0;
            // With no unit views the power stays 0 and all six slots are hidden.
            if (!characterEntry.UnitViewsNullOrEmpty)
            {
                power = characterEntry.UnitPowers;
                // Example: with 4 unit views, slots 0 to 3 are activated and initialised, and
                // slots 4 and 5 are deactivated.
                for (var index = 0; index < MaxWarriorsCount; ++index)
                {
                    var hasUnit = index < characterEntry.UnitViewsList.Count;
                    slots[index].gameObject.SetActive(hasUnit);
                    if (hasUnit)
                    {
                        slots[index].Init(characterEntry.UnitViewsList[index]);
                    }
                }
            }
            else
            {
                for (var index = 0; index < MaxWarriorsCount; ++index)
                {
                    slots[index].gameObject.SetActive(false);
                }
            }
            playerInfo.RefreshUnits();
            playerInfo.SetPower(power);

            // Only the delegate is stored here; the battle info panel decides when to run it. The
            // element index picks the pool slot, so a side's icons reuse instances 0, 1, 2 and so
            // on. In each Init exactly one side takes the spell branch and the other the defence
            // branch, so the two sides never share a pool.
            playerInfo.SetSpellsAndDefencesInitDelegate(delegate
            {
                if (isAttacker)
                {
                    playerInfo.SetSpells(
                        characterEntry.SpellsList
                            .Select((spellInfo, index) => GetOrCreateSpellSlot(index, spellInfo.Id).transform)
                            .ToList(), true);
                }
                else
                {
                    playerInfo.SetDefences(
                        characterEntry.DefenceObjectsList
                            .Select((defence, index) => GetOrCreateDefenceSlot(index, defence.Id).transform)
                            .ToList(), false);
                }
            });

            // Each side's emblem is instantiated once, on the first InitWarriors call for that
            // side, into that side's container and then reused on later calls.
            var isYou = gui._clanEmblemContainer == _you._clanEmblemContainer;
            // Picks the emblem field for this side; it is null only before the side's first call.
            var emblem = isYou ? _clanEmblem : _opponentClanEmblem;
            if (emblem == null)
            {
                emblem = Instantiate(gui._emblemPrefab, gui._clanEmblemContainer, false);
                if (isYou)
                {
                    _clanEmblem = emblem;
                }
                else
                {
                    _opponentClanEmblem = emblem;
                }
            }

            // Captured only on the first sighting of this Text, while it still has its designed
            // colour.
            if (!_clanNameColors.ContainsKey(gui._clanName))
            {
                _clanNameColors[gui._clanName] = gui._clanName.color;
            }

            var hasClanInfo = characterEntry.HasClanInfo;
            if (hasClanInfo)
            {
                // Restores the captured colour in case an earlier entry without a clan left the
                // empty-clan colour on this Text.
                emblem.Init(characterEntry.ClanInfo.Standard);
                gui._clanName.text = characterEntry.ClanInfo.Name;
                gui._clanName.color = _clanNameColors[gui._clanName];
            }
            else
            {
                // The empty-clan colour is replaced by the original one when a later entry with a
                // clan reuses this panel.
                gui._clanName.text = Localization.Get("LID.Clans.EmptyClan");
                gui._clanName.color = Palette.EmptyClanName;
                emblem.InitEmpty();
            }
        }

        /// <summary>
        /// The background gets its own colour; the frame, result text, rating delta and clan
        /// resource delta texts and images all share stateColor through the chained assignment.
        /// </summary>
        private void SetResultPanelColors(Color stateColor, Color stateBackColor)
        {
            _result.BattleResultPanel.Background.color = stateBackColor;
            var frame = _result.BattleResultPanel.Frame;
            var color = stateColor;
            _result.BattleResultPanel.ClanResourceDeltaImage.color = _result.BattleResultPanel.ClanResourceDelta.color
                = _result.BattleResultPanel.RatingDeltaImage.color =
                        _result.BattleResultPanel.RatingDelta.color =
                            _result.BattleResultPanel.ResultText.color = frame.color = color;
        }

        /// <summary>
        /// Fills the result, opponent and resources panels from the entry, then sets the revenge,
        /// revenge-complete and replay controls. Time-dependent values use the server time at the
        /// moment of the call.
        /// </summary>
        private void InitResults(BattleHistoryResponse.Types.HistoryEntry data)
        {
            // Every result other than WIN uses the defeat colours and text.
            if (data.BattleEntry.Result == BattleResultType.WIN)
            {
                SetResultPanelColors(Palette.AttackLog.Win, Palette.AttackLog.WinBack);
            }
            else
            {
                SetResultPanelColors(Palette.AttackLog.Defeat, Palette.AttackLog.DefeatBack);
            }

            _result.BattleResultPanel.ResultText.text = Localization.Get(data.BattleEntry.Result != BattleResultType.WIN ? "LID.AttackLog.Defeat" : "LID.AttackLog.Win");
            // Non-negative values get an explicit sign: a delta of 0 shows "+0", 15 shows "+15",
            // and -12 shows "-12" from the number's own sign.
            _result.BattleResultPanel.RatingDelta.text = string.Format(data.BattleEntry.RatingDelta >= 0 ? "+{0}" : "{0}", data.BattleEntry.RatingDelta);
            if (data.BattleEntry.HasClanResourceDelta)
            {
                _result.BattleResultPanel.ClanResourceDeltaObject.SetActive(true);
                _result.BattleResultPanel.ClanResourceDelta.text = string.Format(data.BattleEntry.ClanResourceDelta >= 0 ? "+{0}" : "{0}",
                                                                                 data.BattleEntry.ClanResourceDelta);
            }
            else
            {
                _result.BattleResultPanel.ClanResourceDeltaObject.SetActive(false);
            }

            // The same test as in Init: the local player counts as attacker when their id equals
            // the attacker's character id.
            var youAreAttacker = data.BattleEntry.Attacker.Character.Id == Game.Id;
            var opponent = youAreAttacker ? data.BattleEntry.Defender : data.BattleEntry.Attacker;

            _result.OpponentPanel.Title.text = Localization.Get(youAreAttacker ? "LID.AttackLog.Attack.Title" : "LID.AttackLog.Defense.Title");
            _result.OpponentPanel.Level.text = "" + opponent.Character.Level;

            // Tourney battles show the entry's tourney score delta with the tourney icon; other
            // battles show the opponent's rating with the rating icon.
            var isTourneyBattle = data.BattleEntry.BattleType == BattleType.TOURNEY_BATTLE_TYPE;
            _result.OpponentPanel.RatingImage.SetActive(!isTourneyBattle);
            _result.OpponentPanel.TourneyImage.SetActive(isTourneyBattle);
            _result.OpponentPanel.Rating.text = StringUtils.FormatInt(isTourneyBattle ? data.BattleEntry.TourneyScoreDelta : opponent.Character.Rating);

            _result.OpponentPanel.Name.text = opponent.Character.Name;
            // Elapsed time is the server time minus the battle time in seconds, formatted by
            // DateUtils.
            _result.OpponentPanel.TimeAgoText.text = Localization.Get("LID.AttackLog.Time.Ago", DateUtils.FormatSeconds(GameTime.ServerTime - data.BattleEntry.BattleTime));

            // The title reports stolen or lost resources only when the resource list exists and is
            // non-empty. Otherwise it uses the attack or defence empty text.
            _result.ResourcesPanel.Title.text = data.BattleEntry.StolenResources != null && !data.BattleEntry.StolenResources.ValuesNullOrEmpty ? Localization.Get(youAreAttacker ? "LID.AttackLog.Resources.Stolen" : "LID.AttackLog.Resources.Lost") : Localization.Get(youAreAttacker ? "LID.AttackLog.Resources.Attack.Empty" : "LID.AttackLog.Resources.Defense.Empty");
            if (data.BattleEntry.StolenResources != null)
            {
                // New price views are created on every call and removed only by Clear, which
                // destroys the grid's children, so Clear keeps them from piling up across entries.
                foreach (var outResource in data.BattleEntry.StolenResources.ValuesList)
                {
                    var priceView = Instantiate(_result.ResourcesPanel.PriceViewPrefab);
                    priceView.Init(outResource.Type, outResource.Value, false, true);
                    priceView.transform.SetParent(_result.ResourcesPanel.Grid.transform, false);
                }
            }

            // Availability is judged once here; OnClickRevenge checks it again at click time.
            SetRevengeButtonVisibility(IsRevengeAvailable());
            SetRevengeCompleteLabelVisibility(IsRevengeComplete());
            UpdateButtons();
        }

        /// <summary>
        /// Replay availability toggles four controls together: the not-available label on one side,
        /// and the replay, statistics and share buttons on the other.
        /// </summary>
        private void UpdateButtons()
        {
            bool replayAvailable = IsReplayAvailable();
            _result.ReplayNotAvailableLabel.gameObject.SetActive(!replayAvailable);
            _result.ReplayButton.gameObject.SetActive(replayAvailable);
            _battleStatisticButton.gameObject.SetActive(replayAvailable);
            _result.ShareReplayButton.gameObject.SetActive(replayAvailable);

            UpdateShareReplayButtonState();
        }

        /// <summary>
        /// Duel and tourney battles hide the resources title and the rating delta row and show the
        /// duel/tourney panel with the matching text. Duels also never show the clan resource
        /// delta.
        /// </summary>
        private void CorrectResultsForDuelOrTourney(BattleHistoryResponse.Types.HistoryEntry data)
        {
            var showClanResource = data.BattleEntry.HasClanResourceDelta && data.BattleEntry.BattleType != BattleType.DUEL_BATTLE_TYPE;
            _result.BattleResultPanel.ClanResourceDeltaObject.SetActive(showClanResource);

            var correctResultScreen = data.BattleEntry.BattleType == BattleType.DUEL_BATTLE_TYPE || data.BattleEntry.BattleType == BattleType.TOURNEY_BATTLE_TYPE;

            var rt = _result.BattleResultPanel.ResultText.rectTransform;
            // Duels always end up centred, because showClanResource is false for them. Tourney
            // results are centred only when no clan delta is shown; all other cases return to the
            // position saved in Awake.
            rt.anchoredPosition = correctResultScreen && !showClanResource ? Vector2.zero : (Vector2)_originalResultTextAnchoredPosition;

            _result.ResourcesPanel.Title.gameObject.SetActive(!correctResultScreen);
            _result.BattleResultPanel.RatingDelta.transform.parent.gameObject.SetActive(!correctResultScreen);
            _result.DuelOrTourneyPanel.gameObject.SetActive(correctResultScreen);

            _result.DuelText.gameObject.SetActive(data.BattleEntry.BattleType == BattleType.DUEL_BATTLE_TYPE);
            _result.TourneyText.gameObject.SetActive(data.BattleEntry.BattleType == BattleType.TOURNEY_BATTLE_TYPE);
            if (data.BattleEntry.BattleType == BattleType.TOURNEY_BATTLE_TYPE)
            {
                // Tourney entries hide the battle info tabs after Init has shown them.
                _battleInfoPanel.HideTabs();
            }
        }

        /// <summary>
        /// Revenge is offered only to a defender who lost, still inside the revenge TTL, and only
        /// when no revenge time is recorded or it is 0. Duels never qualify.
        /// </summary>
        private bool IsRevengeAvailable()
        {
            if (Data.BattleEntry.BattleType == BattleType.DUEL_BATTLE_TYPE)
            {
                return false;
            }

            bool isUserDefender = Data.BattleEntry.Defender.Character.Id == Game.Id;
            bool userIsLosed = Data.BattleEntry.Result != Settings.BattleResultType.WIN;
            // Despite its name, this is true while time remains. Example: with a TTL of 86400 and
            // a battle 3600 seconds ago, 3600 < 86400 gives true.
            bool timeIsUp = GameTime.ServerTime - Data.BattleEntry.BattleTime < DataHelper.Pvp.GetPvpSettings().RevengeTtlSeconds;
            return isUserDefender && userIsLosed && timeIsUp &&
                   (!Data.BattleEntry.HasRevengeTime || Data.BattleEntry.RevengeTime == 0);
        }

        /// <summary>
        /// Counts as complete for a defender who lost when the recorded revenge time is positive
        /// and equal to the battle time; duels never qualify.
        /// </summary>
        private bool IsRevengeComplete()
        {
            if (Data.BattleEntry.BattleType == BattleType.DUEL_BATTLE_TYPE)
            {
                return false;
            }

            bool isUserDefender = Data.BattleEntry.Defender.Character.Id == Game.Id;
            bool userIsLosed = Data.BattleEntry.Result != Settings.BattleResultType.WIN;
            return isUserDefender && userIsLosed && Data.BattleEntry.RevengeTime > 0 && Data.BattleEntry.BattleTime == Data.BattleEntry.RevengeTime;
        }

        private void SetRevengeButtonVisibility(bool visible)
        {
            _result.RevengeButton.gameObject.SetActive(visible);
        }

        private void SetRevengeCompleteLabelVisibility(bool visible)
        {
            _result.RevengeCompleteLabel.gameObject.SetActive(visible);
        }

        /// <summary>
        /// Marks a button as disabled by adding a Desaturation component once. remainInteractable
        /// keeps it clickable, as for the share button, whose click handler then explains why
        /// sharing is unavailable.
        /// </summary>
        private void DisableButton(Button button, bool remainInteractable)
        {
            if (_desaturations.ContainsKey(button))
            {
                return;
            }

            _desaturations.Add(button, button.gameObject.AddComponent<Desaturation>());

            if (!remainInteractable)
            {
                button.interactable = false;
            }
        }

        /// <summary>
        /// The replay window is seven days from the battle time, end exclusive. Example: a battle
        /// at time T stays replayable while the server time is below T + 7 * SecsInDay. A replay
        /// error sets _notAvailable, which overrides the window.
        /// </summary>
        private bool IsReplayAvailable()
        {
            return !_notAvailable &&
                   Data.ReplaySupported &&
                   Data.BattleEntry.HasReplayId &&
                   Data.BattleEntry.ReplayId > 0 && GameTime.ServerTime < Data.BattleEntry.BattleTime + 7 * GameScheduler.SecsInDay;
        }

        /// <summary>
        /// Called after a revenge or replay request is sent. All four buttons are greyed, but only
        /// share stays interactable.
        /// </summary>
        private void DisableButtons()
        {
            DisableButton(_result.RevengeButton, false);
            DisableButton(_result.ReplayButton, false);
            DisableButton(_battleStatisticButton, false);
            DisableButton(_result.ShareReplayButton, true);
        }

        /// <summary>
        /// Polled every frame, because chat replay-sharing availability can change while the panel
        /// is open.
        /// </summary>
        private void Update()
        {
            UpdateShareReplayButtonState();
        }

        /// <summary>
        /// Chooses the share click handler and the button's look from current chat availability. It
        /// does nothing while the button is inactive in the hierarchy, including when replay is
        /// unavailable.
        /// </summary>
        private void UpdateShareReplayButtonState()
        {
            if (!_result.ShareReplayButton.gameObject.activeInHierarchy)
            {
                return;
            }

            if (Main.Instance.Session.Chat.IsReplaySharingAvailable())
            {
                // When sharing becomes available again, removing the Desaturation restores the
                // normal look. Interactable needs no reset, because this button is always disabled
                // with remainInteractable set.
                _clickShareReplayHandler = OnShareReplay;
                Desaturation desaturation;
                if(_desaturations.TryGetValue(_result.ShareReplayButton, out desaturation))
                {
                    Destroy(desaturation);
                    _desaturations.Remove(_result.ShareReplayButton);
                }
            }
            else
            {
                _clickShareReplayHandler = OnShareReplayNotAvailable;
                DisableButton(_result.ShareReplayButton, true);
            }
        }

        public void OnClickYourPower()
        {
            var tooltip = Main.Instance.GuiManager.ShowTooltip<SimpleTooltip>(GetComponentInParent<GuiBase>(), _result.BattleResultPanel.YourPowerButtonTransform.position);
            tooltip.Init(Localization.Get("LID.YourPowerHint"), SimpleTooltip.ArrowPointing.Down);
        }

        public void OnClickOpponentPower()
        {
            var tooltip = Main.Instance.GuiManager.ShowTooltip<SimpleTooltip>(GetComponentInParent<GuiBase>(), _result.BattleResultPanel.OpponentPowerButtonTransform.position);
            tooltip.Init(Localization.Get("LID.EnemiesPowerHint"), SimpleTooltip.ArrowPointing.Down);
        }

        /// <summary>
        /// Runs a series of gates in order: the lazily created spell-readiness checker, a
        /// pending-response check, and a fresh revenge availability check. Only then is the revenge
        /// request sent.
        /// </summary>
        public void OnClickRevenge()
        {
            if (_revengeCheckerCase == null)
            {
                // Created once per panel; the callbacks hide the attack log dialog or show it
                // again.
                _revengeCheckerCase = CheckerCaseFactory.CreateForAllReadySpellsInUse(
                    () => { Main.Instance.GuiManager.TryPerformActionOnActiveDialog<AttackLogDialog>(dialog => dialog.Hide(false)); },
                    () => { Main.Instance.GuiManager.ShowDialog<AttackLogDialog>(); });
            }

            // The checker receives this method as its argument; a false result ends the click
            // here.
            if (!_revengeCheckerCase.CheckAndShowDialog(OnClickRevenge))
            {
                return;
            }

            if (_checkWaitingForReplayResponse())
            {
                Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.AttackLog.Wait.Response"));
                return;
            }

            // Checked again because the TTL may have expired since InitResults ran.
            if (IsRevengeAvailable())
            {
                BattleCommands.SendScoutRevenge(Data.BattleEntry.BattleTime, Data.BattleEntry.Attacker.Character.Id);
                // The buttons are disabled before the dialog is told to start waiting for the
                // response.
                DisableButtons();
                _onReplayButtonClicked();
            }
            else
            {
                Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.AttackLog.Revenge.Not.Exists"));
            }
        }

        /// <summary>
        /// Sends a replay request with its own error callback. On failure, the callback marks
        /// replay unavailable for this entry, rebuilds the button visibility and informs the
        /// dialog.
        /// </summary>
        public void OnClickReplay()
        {
            if (_checkWaitingForReplayResponse())
            {
                Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.AttackLog.Wait.Response"));
                return;
            }

            if (IsReplayAvailable())
            {
                BattleCommands.SendGetReplayWithCustomErrorHandler(Data.BattleEntry.ReplayId, () =>
                {
                    _notAvailable = true;
                    UpdateButtons();
                    _onReplayError();
                });
                DisableButtons();
                _onReplayButtonClicked();
            }
            else
            {
                BattleCommands.ShowDefaultNoReplayMessage();
            }
        }

        /// <summary>
        /// Forwards to whichever handler UpdateShareReplayButtonState chose last.
        /// </summary>
        public void OnClickShareReplay()
        {
            _clickShareReplayHandler();
        }

        private void OnShareReplay()
        {
            // Shares the replay id together with the entry's copied location changes.
            Main.Instance.GuiManager.ShowDialog<ShareToChatDialog>().Init(new ShareReplayController(Data.BattleEntry.ReplayId, Data.BattleEntry.CopiedLocationChanges));
        }

        public void OnClickBattleStatistic()
        {
            var statisticDialog = Main.Instance.GuiManager.ShowDialog<BattleStatisticDialog>();
            // Tells the statistics dialog which side the local player was on.
            bool isAttacker = (Data.BattleEntry.Attacker.Character.Id == Game.Id);
            statisticDialog.Init(Data.BattleEntry.ReplayId, isAttacker);
            statisticDialog.HideHomeButton();
        }

        /// <summary>
        /// Shows the time until the earlier of the clan and global chat replay cooldowns ends.
        /// Example: if the clan cooldown ends in 120 seconds and the global one ended 30 seconds
        /// ago, the minimum is in the past, so the difference is negative and clamps to 0.
        /// </summary>
        private static void OnShareReplayNotAvailable()
        {
            var clanCooldown = Main.Instance.Session.Chat.Clan.GetReplayCooldown().GetEndTime();
            var globalCooldown = Main.Instance.Session.Chat.Global.GetReplayCooldown().GetEndTime();
            var futureShareAvailableTime = Math.Min(clanCooldown, globalCooldown);
            var timeLeftTillStop = futureShareAvailableTime - GameTime.ServerTime;

            if (timeLeftTillStop < 0)
                timeLeftTillStop = 0;

            Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.AttackLog.Replay.SharingNotAvailable",
                DateUtils.FormatSeconds(timeLeftTillStop)));
        }

        /// <summary>
        /// Builds a tooltip context for the opponent, including copied location changes when the
        /// entry has them. The tooltip is shown only when that context has buttons; its back action
        /// reopens this dialog.
        /// </summary>
        public void OnClickOpponent()
        {
            var youAreAttacker = Data.BattleEntry.Attacker.Character.Id == Game.Id;
            var opponent = youAreAttacker ? Data.BattleEntry.Defender : Data.BattleEntry.Attacker;
            CharacterTooltipContext context;
            if (Data.BattleEntry.HasCopiedLocationChanges)
            {
                context = CharacterTooltipContext.CreateDefaultWithCopyChanges(opponent.Character,
                                                                               Data.BattleEntry.CopiedLocationChanges);
                context.SetBackAction(OnBackToDialog);

            }
            else
            {
                context = CharacterTooltipContext.CreateDefault(opponent.Character);
                context.SetBackAction(OnBackToDialog);
            }

            if (context.HasButtons())
            {
                var tooltip = Main.Instance.GuiManager.ShowTooltip<CharacterTooltip>(GetComponentInParent<GuiBase>(), _result.OpponentPanel.InfoButtonImage.transform.position);
                tooltip.Init(context);
            }
        }

        private void OnBackToDialog()
        {
            var dialog = Main.Instance.GuiManager.ShowDialog<AttackLogDialog>();
            // Reopens the tab the entry came from: the attack tab for attacks, the defence tab for defences.
            dialog.SelectTab(Data.BattleEntry.Attacker.Character.Id == Game.Id ? AttackLogPageType.Attack : AttackLogPageType.Defense);
        }

        /// <summary>
        /// Resets per-entry state before the panel is reused: clears the replay error flag, makes
        /// every disabled button interactable again, removes its Desaturation and destroys the
        /// resource price views. Unit slots, emblems and icon pools are kept for reuse.
        /// </summary>
        public override void Clear()
        {
            _notAvailable = false;

            foreach (var it in _desaturations)
            {
                it.Key.interactable = true;
                Destroy(it.Value);
            }

            _desaturations.Clear();
            _result.ResourcesPanel.Grid.transform.DestroyChildren();
        }

        /// <summary>
        /// Instantiates six slots coloured from the side's palette entries and hands their
        /// transforms to the battle info side. The slots are then read back from those transforms
        /// in the same order.
        /// </summary>
        private List<AttackLogSlot> InitWarriorSlots(LogInfo gui, BattleInfoPanel.IPlayerInfo playerInfo)
        {
            var unitTransforms = new List<Transform>();
            for (int i = 0; i < MaxWarriorsCount; i++)
            {
                var unit = Instantiate(_unitSlotPrefab);
                unit.InitColor(Palette.GetColor(gui._backgroundSlotColor),
                               Palette.GetColor(gui._frameSlotColor));
                unitTransforms.Add(unit.transform);
            }

            playerInfo.SetUnits(unitTransforms);

            return unitTransforms.Select(element => element.GetComponent<AttackLogSlot>()).ToList();
        }

        /// <summary>
        /// Callers pass indices 0, 1, 2 and so on in sequence, so when a new instance is needed the
        /// index equals pool.Count and the new instance lands at that index. Existing instances are
        /// re-initialised with the new icon and name.
        /// </summary>
        private static IconWithTooltip GetOrCreate(IList<IconWithTooltip> pool, IconWithTooltip prefab, int index, string icon, string name)
        {
            IconWithTooltip instance;
            if (index >= pool.Count)
            {
                instance = Instantiate(prefab);
                pool.Add(instance);
            }
            else
            {
                instance = pool[index];
            }

            instance.Init(icon,
                          name,
                          true);
            return instance;
        }

        private IconWithTooltip GetOrCreateSpellSlot(int index, int spellId)
        {
            // Looks up the spell's icon and name by id and takes the icon from the spell pool.
            var spellToDisplay = DataHelper.Spells.GetSpell(spellId);
            return GetOrCreate(_spellsPool, _spellSlot, index, spellToDisplay.Icon, spellToDisplay.Name);
        }

        private IconWithTooltip GetOrCreateDefenceSlot(int index, int defenceId)
        {
            // Defence icons and names come from the defence subtype for the id.
            var subtype = DataHelper.DefenceData.GetSubtype(defenceId);
            return GetOrCreate(_defencesPool, _defenceIconPrefab, index, subtype.Icon, subtype.Name);
        }

        /// <summary>
        /// Builds the per-panel objects once: the battle info panel with its tabs and offsets, and
        /// both sides' unit slots. It saves the result text position before any correction can move
        /// it. The photo cache lock is released in OnDestroy.
        /// </summary>
        protected void Awake()
        {
            UnitsPhotoContainer.Instance.LockCache();

            var rt = _result.BattleResultPanel.ResultText.rectTransform;
            _originalResultTextAnchoredPosition = rt.anchoredPosition;

            _battleInfoPanel = Instantiate(_battleInfoPanelPrefab, _battleInfoBattleContainer, false);
            _battleInfoPanel.SetTabsPosition(_battleInfoTabs, false);
            _battleInfoPanel.SetAttackerYOffset(_attackerYOffset);
            _battleInfoPanel.SetDefenderYOffset(_defenderYOffset);
            // Places the tabs at sibling index 1 after the battle info panel has been set up with
            // them.
            _battleInfoTabs.SetSiblingIndex(1);
            _attackerUnitSlots = InitWarriorSlots(_you, _battleInfoPanel.Attacker);
            _defenderUnitSlots = InitWarriorSlots(_opponent, _battleInfoPanel.Defender);
        }

        protected void OnDestroy()
        {
            UnitsPhotoContainer.Instance.UnlockCache();
        }

        /// <summary>
        /// Inspector-assigned references for the result area, grouped into nested serializable
        /// panels.
        /// </summary>
        [Serializable]
        private struct Result
        {
            public ResultPanel BattleResultPanel;
            public OpponentInfoPanel OpponentPanel;
            public ResourcesInfoPanel ResourcesPanel;
            public Button ReplayButton;
            public Button RevengeButton;
            public Button ShareReplayButton;
            public Text RevengeCompleteLabel;
            public Text ReplayNotAvailableLabel;
            public GameObject DuelOrTourneyPanel;
            public GameObject TourneyPanel;
            public GameObject DuelText;
            public GameObject TourneyText;

            [Serializable]
            public struct OpponentInfoPanel
            {
                public Text Title;
                public Text Name;
                public Text Level;
                public GameObject RatingImage;
                public GameObject TourneyImage;
                public Text Rating;
                public Text TimeAgoText;
                public Image InfoButtonImage;
            }

            [Serializable]
            public struct ResourcesInfoPanel
            {
                public Text Title;
                public GridLayoutGroup Grid;
                public PriceView PriceViewPrefab;
            }

            [Serializable]
            public struct ResultPanel
            {
                public RectTransform YourPowerButtonTransform;
                public RectTransform OpponentPowerButtonTransform;
                public Image Background;
                public Image Frame;
                public Text ResultText;
                public Text RatingDelta;
                public Image RatingDeltaImage;
                public Text ClanResourceDelta;
                public GameObject ClanResourceDeltaObject;
                public Image ClanResourceDeltaImage;
            }
        }

        /// <summary>
        /// Per-side references. _clanEmblemContainer also tells the sides apart in InitWarriors,
        /// and the two palette entries colour that side's unit slots.
        /// </summary>
        [Serializable]
        private struct LogInfo
        {
            public RectTransform _clanEmblemContainer;
            public Text _clanName;
            public ClanEmblemView _emblemPrefab;
            public Palette.Unit _backgroundSlotColor;
            public Palette.Unit _frameSlotColor;
        }
    }
}
