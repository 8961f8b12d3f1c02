/*
 * Drives the battle HUD. Init sets up side colors, the name/wave view, the speed button and
 * modifier badges from the battle data. InitBattleData hooks the BattleCalculator and builds the
 * spell buttons. Registered units report health changes, which Refresh sums per side into the two
 * health bars and "current / max" labels. Spell presses go to the calculator, whose
 * OnUsePlayerAbility callback vibrates and can forward the use to the server. The speed button
 * cycles the global Time.timeScale through 1x, 1.5x and 2x and stores the choice per account, and
 * Init must run before the first Update, which reads the timer Init stores.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BattleEmulation;
using Sh.Battle;
using Sh.Battle.DisplayController;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UnityUI.Dialogs.Premium;
using Sh.UnityUI.GuiSystem;
using Sh.UnityUI.ProgressBars;
using Sh.Utils;
using UnityEngine;
using UnityEngine.UI;
using BattleObject = Sh.ServerInteraction.BattleObject;
using BattleUnit = Sh.Battle.BattleUnit;

namespace Sh.UnityUI.Screens
{
    public class BattleScreen : BaseScreen
    {
        [SerializeField] CanvasGroup _canvasGroup;

        [SerializeField] private BaseProgressBar _attackerHealthBar;
        [SerializeField] private BaseProgressBar _defenderHealthBar;
        [SerializeField] private Text _attackerHealthText;
        [SerializeField] private Text _defenderHealthText;
        [SerializeField] private Text _timeScaleText;
        [SerializeField] private Text _timerText;
        [SerializeField] private AbilityButton _abilityButtonPrefab;
        [SerializeField] private RectTransform _homeButton;
        [SerializeField] private RectTransform _backButton;

        [SerializeField] private Image _attackerProgressImage;
        [SerializeField] private Image _defenderProgressImage;

        [SerializeField] private SimpleNameWaveView _simpleNameWaveView;
        [SerializeField] private ClanWarNameWaveView _clanWarNameWaveView;

        [SerializeField] private DropAbilityButton _dropAbilityButtonPrefab;

        [SerializeField] private ModifierView _attackerDebuff;
        [SerializeField] private ModifierView _defenderDebuff;
        [SerializeField] private ModifierView _defenderBuff;

        [SerializeField] private Sprite _roundProgressBar;
        [SerializeField] private Sprite _squareProgressBar;

        [SerializeField, Header("Speed Button")] private RectTransform _speedButton;
        [SerializeField] private Image _speedButtonBack;
        [SerializeField] private Image _speedButtonArrow;
        [SerializeField] private Text _speedButtonText;

        /// <summary>
        /// Per-side health totals used as the bar maximum. AddUnit adds each non-summon unit's
        /// MaxHealth, Refresh raises a total when current health exceeds it, and DropMaxHealth
        /// resets one to zero.
        /// </summary>
        private int _defenderMaxHealth;
        private int _attackerMaxHealth;
        
        private readonly List<BattleUnit> _units = new List<BattleUnit>();
        /// <summary>
        /// Speed multipliers cycled by SpeedScale. _timeScaleIndex indexes this array and is
        /// persisted under the "timeScaleIndex" key, which is why LoadCorrectTimeScaleIndex clamps
        /// the stored value to 0..2.
        /// </summary>
        private readonly float[] _timeScalesDefault = { 1f, 1.5f, 2f };

        private bool _isReplay;
        private int _timeScaleIndex;
        private IBattleTimer _battleTimer;

        private BattleCalculator _battleCalculator;
        private readonly List<AbilityButton> _abilityButtons = new List<AbilityButton>();
        private readonly List<DropAbilityButton> _dropAbilityButtons = new List<DropAbilityButton>();

        /// <summary>
        /// When true, each ability use reported by the calculator is also sent to the server
        /// through BattleCommands.
        /// </summary>
        private bool _sendCommandsToServer;
        /// <summary>
        /// Either the clan-war view or the simple name/wave view, chosen in Init by battle type;
        /// ChangeZone pushes zone numbers into it.
        /// </summary>
        private IZoneNumView _zoneNumView;
        public int ZoneNum { get; private set; }

        /// <summary>
        /// Set by SetCustomReturnHandler. When it is non-null, GoToHome calls it instead of
        /// reloading the scene.
        /// </summary>
        private Action _customReturnCallback;

        public BattleScreen()
        {
        }

        private float[] TimeScales
        {
            get { return _timeScalesDefault; }
        }

        public void SetVisible(bool visible)
        {
            // Only the alpha changes here; the canvas group's other settings stay as they are.
            _canvasGroup.alpha = visible ? 1 : 0;
        }

        public void Init(BattleData battleData, int lastWaveNum, bool playerIsAttacker, IBattleTimer battleTimer)
        {
            // In this tutorial stage the attacker and defender bar, label and image references
            // trade places for the rest of this instance's life. Everything later written to the
            // "attacker" fields then lands on the other side's widgets.
            if (Main.Instance.Session.Tutorial.IsUnderMainTutorial(1))
            {
                Helpers.Swap(ref _attackerHealthBar, ref _defenderHealthBar);
                Helpers.Swap(ref _attackerHealthText, ref _defenderHealthText);
                Helpers.Swap(ref _attackerProgressImage, ref _defenderProgressImage);
            }

            Main.Instance.Audio.PlayMusic(null);

            _battleTimer = battleTimer;

            _isReplay = battleData.IsReplay;
            _homeButton.gameObject.SetActive(!Main.Instance.Session.Tutorial.IsUnderMainTutorial(1) && _isReplay);

            // Exchanges sprite and color between the two progress images when the player defends
            // or the tutorial is active. In the tutorial the image references were already
            // exchanged above, so these two swaps combine.
            if (playerIsAttacker == false || Main.Instance.Session.Tutorial.IsUnderMainTutorial(1))
            {
                var imageTemp = _attackerProgressImage.sprite;
                _attackerProgressImage.sprite = _defenderProgressImage.sprite;
                _defenderProgressImage.sprite = imageTemp;

                var colorTemp = _attackerProgressImage.color;
                _attackerProgressImage.color = _defenderProgressImage.color;
                _defenderProgressImage.color = colorTemp;
            }

            // Time.timeScale is global in Unity, so this speed applies to everything running until
            // it is changed again. A battle that cannot be accelerated always starts at index 0
            // (1x).
            _timeScaleIndex = LoadCorrectTimeScaleIndex();
            Time.timeScale = TimeScales[_timeScaleIndex];

            SetTimeScaleText();

            var initialState = battleData.InitialState;
            // Clan battles show a back button instead of home. The highest WaveNum among each
            // side's unit-bearing objects is passed to the clan-war view, and Max throws if a side
            // has no such object.
            if (initialState.BattleType == BattleType.CLAN_BATTLE_TYPE)
            {
                _homeButton.gameObject.SetActive(false);
                _backButton.gameObject.SetActive(true);
                _zoneNumView = _clanWarNameWaveView;

                _clanWarNameWaveView.Init(initialState.Attacker, initialState.Defender,
                    initialState.ObjectsList.Where(o => o.HasUnit && o.Side == BattleObject.Types.Side.ATTACKER)
                        .Select(o => o.WaveNum).Max(), initialState.ObjectsList
                        .Where(o => o.HasUnit && o.Side == BattleObject.Types.Side.DEFENDER)
                        .Select(o => o.WaveNum).Max(), initialState.ClanWarBattleSlots);

                _simpleNameWaveView.Hide();
            }
            else
            {
                _zoneNumView = _simpleNameWaveView;

                // An empty attacker name falls back to a localization id. Both names then go
                // through Localization.SilentGet.
                var attackerNameMetaId = !string.IsNullOrEmpty(initialState.Attacker.Name) ? initialState.Attacker.Name : "LID.DefaultContact.You";
                
                _simpleNameWaveView.Init(
                    Localization.SilentGet(attackerNameMetaId),
                    Localization.SilentGet(GetDefenderName(initialState)), lastWaveNum);

                _clanWarNameWaveView.Hide();
            }
            
            var showPremiumInfo = false;
            // Outside the tutorial, the speed button shows when premium info is enabled or the
            // battle can be accelerated. A shown but non-accelerable button is greyed out, and
            // SpeedScale answers a press on it with a tooltip.
            if (!Main.Instance.Session.Tutorial.IsUnderMainTutorial(-1))
            {
                showPremiumInfo = DataHelper.PremiumAccountHelper.IsShowPremiumInfo() || BattleCanBeAccelerated();
            }

            _speedButton.gameObject.SetActive(showPremiumInfo);
            if (!BattleCanBeAccelerated())
            {
                DesaturateSpeedButton();
            }

            // Visibility is set here only for battles without a travel point id; under the main
            // tutorial this hides the HUD.
            if (!battleData.InitialState.HasTravelPointId)
            {
                SetVisible(!Main.Instance.Session.Tutorial.IsUnderMainTutorial(-1));
            }

            InitModifierViews(initialState.ModifiersList);
        }

        public void SetCustomReturnHandler(Action callback, String caption)
        {
            _customReturnCallback = callback;
            _homeButton.GetComponentInChildren<Text>().text = caption;
            var localizator = _homeButton.GetComponentInChildren<Localizator>();
            if (localizator != null)
            {
                Destroy(localizator);
            }
        }

        private void InitModifierViews(IList<BattleModifier> modifiers)
        {
            // && binds tighter than ||. The buff therefore shows when the defender cooldown
            // multiplier is below 1 or the defender heal multiplier is above 1. For example, a
            // cooldown value of 0.8 shows it, while 1.2 alone does not.
            if (modifiers.Any(m => 
                m.Type == BattleModifier.Types.BattleModifierType.ABILITY_COOLDOWN_MULTIPLIER
                && m.GetExtension<ValueMultiplierModifier>(ValueMultiplierModifier.Ext).DefenderValue < 1
                || m.Type == BattleModifier.Types.BattleModifierType.HEAL_MULTIPLIER
                && m.GetExtension<ValueMultiplierModifier>(ValueMultiplierModifier.Ext).DefenderValue > 1))
            {
                _defenderBuff.gameObject.SetActive(true);
                _defenderBuff.InitBuff(this);
            }
        }

        /// <summary>
        /// Portal battles format a level caption with the defender id, and invasions use a fixed
        /// caption. Other types return the raw defender name, which Init passes through SilentGet.
        /// </summary>
        private static String GetDefenderName(BattleInitialState initialState)
        {
            switch (initialState.BattleType)
            {
                case BattleType.PORTAL_BATTLE_TYPE:          return Localization.Get("LID.Portal.Slot.Level", initialState.Defender.Id);
                case BattleType.INVASION_BATTLE_TYPE:        return Localization.Get("LID.Invasion.TravelPoint");
                default:                                     return initialState.Defender.Name;
            }
        }

        private void DesaturateSpeedButton()
        {
            _speedButtonBack.color = Palette.GetColor(Palette.Button.Disabled);
            _speedButtonArrow.color = Palette.GetColor(Palette.Background.Dark);
            _speedButtonText.color = Palette.GetColor(Palette.Text.Inverted);
        }

        /// <summary>
        /// Subscribes to calculator events, which OnDestroy later unsubscribes, then builds the
        /// initial ability buttons. DropAbilityButton does nothing until this has run.
        /// </summary>
        public void InitBattleData(BattleCalculator battleCalculator, bool sendCommandsToServer)
        {
            _sendCommandsToServer = sendCommandsToServer;
            _battleCalculator = battleCalculator;
            _battleCalculator.OnUsePlayerAbility += OnPlayerAbilityProcess;

            _battleCalculator.BattleEvents.OnEventAdded += OnAddBattleEvent;

            InitAbilityButtons();
        }

        /// <summary>
        /// Spawns a drop button at a world position for the player ability with this id.
        /// abilityData is null when no ability matches, and SingleOrDefault throws if several
        /// match. Outside the Fight state the drop is collected immediately.
        /// </summary>
        public void DropAbilityButton(int objectAbilityId, Vector3 pos, string iconId)
        {
            if (_battleCalculator == null)
            {
                return;
            }

            var dropAbilityButn = Instantiate(_dropAbilityButtonPrefab,
                _dropAbilityButtonPrefab.transform.parent, true);

            var abilityData = _battleCalculator.GetPlayerAbilities()
                .SingleOrDefault(abilityData1 => abilityData1.ObjectAbilityId == objectAbilityId);

            dropAbilityButn.Init(abilityData, iconId, this);

            dropAbilityButn.gameObject.SetActive(true);
            dropAbilityButn.transform.position = pos;
            if (_battleCalculator.CurBattleState != BattleCalculator.BattleState.Fight)
            {
                dropAbilityButn.Collect();
            }

            _dropAbilityButtons.Add(dropAbilityButn);
        }

        /// <summary>
        /// Linear search over the created buttons by id; Vector3.zero is returned when no button
        /// has that id.
        /// </summary>
        public Vector3 GetTargetAbilityPos(int objectAbilityId)
        {
            foreach (var abilityButton in _abilityButtons)
            {
                if (abilityButton.Id == objectAbilityId)
                {
                    return abilityButton.transform.position;
                }
            }

            return Vector3.zero;
        }


        public void AddAbilityButton(BattleAbilityData abilityData, bool show, bool refreshLayout)
        {
            // An existing button matching this ability data is reused, so repeated calls only show
            // or blink it.
            var abilityButton = GetAbilityButton(abilityData);
            if (abilityButton == null)
            {
                abilityButton = Instantiate(_abilityButtonPrefab, _abilityButtonPrefab.transform.parent,
                    true);
                string iconId;
                // The icon is looked up in a different spell table per source type: portal,
                // crusade-purchased, or the regular table.
                switch (abilityData.SourceType)
                {
                    case BattleObject.Types.AbilitySourceType.PORTAL:
                        iconId = DataHelper.Spells.GetPortalSpellByAbilityId(abilityData.Ability.Id).Icon;
                        break;
                    case BattleObject.Types.AbilitySourceType.CRUSADE_PURCHASED:
                        iconId = DataHelper.Spells.GetCrusadeSpellByAbilityId(abilityData.Ability.Id).Icon;
                        break;
                    default:
                        iconId = DataHelper.Spells.GetSpellByAbilityId(abilityData.Ability.Id).Icon;
                        break;
                }

                abilityButton.Init(_battleCalculator, abilityData, iconId);
                abilityButton.OnAbility += OnPlayerAbility;

                // Portal spells move to the first sibling slot, so the layout places them first.
                if (abilityData.SourceType == BattleObject.Types.AbilitySourceType.PORTAL)
                {
                    abilityButton.transform.SetSiblingIndex(0);
                }

                _abilityButtons.Add(abilityButton);
            }

            if (show)
            {
                // The layout is rebuilt only for a button that becomes visible now, and only if
                // the caller asks for it. InitAbilityButtons passes false and rebuilds once after
                // its loop.
                var isAdjustLayout = refreshLayout && !abilityButton.gameObject.activeInHierarchy;
                abilityButton.gameObject.SetActive(true);
                abilityButton.Blink();

                if (isAdjustLayout)
                {
                    RefreshButtonsLayout();
                }
            }
        }

        /// <summary>
        /// A dropped ability gets its button created hidden (show is false). A zone change collects
        /// every dropped ability still on screen.
        /// </summary>
        private void OnAddBattleEvent(BattleEvent battleEvent)
        {
            if (battleEvent.Type == BattleEventType.DropAbility)
            {
                var dropAbilityEvent = battleEvent as BattleEventDropAbility;
                AddAbilityButton(_battleCalculator.GetPlayerAbilities()
                    .SingleOrDefault(abilityData => abilityData.ObjectAbilityId == dropAbilityEvent.ObjectAbilityId),
                    false, true);
            }
            else if (battleEvent.Type == BattleEventType.ChangeZone)
            {
                CollectAllAbilities();
            }
        }

        public void ChangeZone(int zoneNum)
        {
            ZoneNum = zoneNum;
            _zoneNumView.UpdateZoneNum(ZoneNum);
        }

        /// <summary>
        /// Shows one badge with the distance of the multiplier from 1. A multiplier of 0.7 or 1.3
        /// gives 0.3 on the chosen side and hides the other badge. A multiplier within
        /// Mathf.Epsilon of 1 hides both.
        /// </summary>
        public void SetGlobalDebuff(BattleObject.Types.Side side, float multiplier)
        {
            var deltaValue = Math.Abs(1 - multiplier);
            if (deltaValue < Mathf.Epsilon)
            {
                _attackerDebuff.gameObject.SetActive(false);
                _defenderDebuff.gameObject.SetActive(false);

                return;
            }

            var isForAttacker = side == BattleObject.Types.Side.ATTACKER;
            _attackerDebuff.gameObject.SetActive(isForAttacker);
            _defenderDebuff.gameObject.SetActive(!isForAttacker);

            if (isForAttacker)
            {
                _attackerDebuff.InitDebuff(this, deltaValue);
            }
            else
            {
                _defenderDebuff.InitDebuff(this, deltaValue);
            }
        }

        private void InitAbilityButtons()
        {
            var abilitiesData = _battleCalculator.GetPlayerAbilities();
            if (abilitiesData == null)
            {
                return;
            }

            foreach (var abilityData in abilitiesData)
            {
                // Used-up abilities and sub-abilities get no button.
                if (abilityData.UseCount <= 0 ||
                    abilityData.Ability.ActivateType == ActivateType.SUB_ABILITY)
                {
                    continue;
                }

                AddAbilityButton(abilityData, true, false);
            }

            RefreshButtonsLayout();
        }

        private void RefreshButtonsLayout()
        {
            // Forces the layout to settle now, so the world corners read below reflect the current
            // button positions.
            LayoutRebuilder.ForceRebuildLayoutImmediate(_abilityButtonPrefab.transform.parent as RectTransform);
            
            // shift 'accelerate' button if the last active spell button reaches it
            Transform lastChild = null;
            // Scans children from the last one down to index 1 and stops at the first active one.
            for (int i = _abilityButtonPrefab.transform.parent.childCount - 1; i > 0; i--)
            {
                var child = _abilityButtonPrefab.transform.parent.GetChild(i);
                if (child.gameObject.activeInHierarchy)
                {
                    lastChild = child;
                    break;
                }
            }

            if (lastChild != null)
            {
                var cornersOfLastChild = new Vector3[4];
                (lastChild as RectTransform).GetWorldCorners(cornersOfLastChild);

                var cornersAccelerateButton = new Vector3[4];
                (_speedButton.transform as RectTransform).GetWorldCorners(cornersAccelerateButton);
                // GetWorldCorners orders the corners bottom-left, top-left, top-right,
                // bottom-right. This compares the last button's right edge plus 10 with the speed
                // button's left edge. On overlap the speed button's anchored y becomes 318,
                // otherwise 117.
                var newPosY = cornersOfLastChild[3].x + 10 >= cornersAccelerateButton[0].x ? 318 : 117;

                _speedButton.anchoredPosition = new Vector2(_speedButton.anchoredPosition.x, newPosY);
            }
            else
            {
                _speedButton.anchoredPosition = new Vector2(_speedButton.anchoredPosition.x, 117);
            }
        }

        private void CollectAllAbilities()
        {
            foreach (var dropAbilityButton in _dropAbilityButtons
            )
            {
                dropAbilityButton.Collect();
            }
        }

        /// <summary>
        /// Returns null when no button matches and throws if more than one does.
        /// </summary>
        private AbilityButton GetAbilityButton(BattleAbilityData abilityData)
        {
            return _abilityButtons.SingleOrDefault(abilityButton => abilityButton.CheckAbilityData(abilityData));
        }

        /// <summary>
        /// Rounds the remaining time up to whole seconds and rewrites the label only when the
        /// formatted text changes. It relies on Init having stored the timer.
        /// </summary>
        private void Update()
        {
            var currentString = DateUtils.FormatTimer(Mathf.CeilToInt(_battleTimer.GetLeftTime()));

            if (!currentString.Equals(_timerText.text))
            {
                _timerText.text = currentString;
            }
        }

        /// <summary>
        /// Summons are excluded: they add nothing to the totals and their health changes are not
        /// listened to. For example, two defenders with MaxHealth 100 and 150 give a defender max
        /// of 250.
        /// </summary>
        public void AddUnit(BattleUnit unit)
        {
            if (unit.Summon)
            {
                return;
            }

            _units.Add(unit);
            unit.HealthChanged += UnitHealthChanged;
            var max = unit.MaxHealth;
            if (unit.Side == BattleObject.Types.Side.DEFENDER)
            {
                _defenderMaxHealth += max;
            }
            else if (unit.Side == BattleObject.Types.Side.ATTACKER)
            {
                _attackerMaxHealth += max;
            }

            Refresh();
        }

        /// <summary>
        /// Zeroing the max lets Refresh raise it to the side's current health sum, so the bar then
        /// reads full. With 80 health left, the label becomes "80 / 80".
        /// </summary>
        public void DropMaxHealth(BattleObject.Types.Side side)
        {
            if (side == BattleObject.Types.Side.ATTACKER)
            {
                _attackerMaxHealth = 0;
            }
            else if (side == BattleObject.Types.Side.DEFENDER)
            {
                _defenderMaxHealth = 0;
            }

            Refresh();
        }

        /// <summary>
        /// Presses are ignored while PlayerAbilityUsages is non-empty, and a null ability is
        /// ignored too.
        /// </summary>
        private void OnPlayerAbility(BattleAbilityData abilityData)
        {
            if (_battleCalculator.PlayerAbilityUsages.Count > 0)
            {
                return;
            }

            if (abilityData != null)
            {
                _battleCalculator.UsePlayerAbility(abilityData.ObjectAbilityId);
            }
        }

        /// <summary>
        /// Runs on the calculator's OnUsePlayerAbility event. The server request carries the
        /// ability id, a fixed 0 and the time supplied by the event.
        /// </summary>
        private void OnPlayerAbilityProcess(int objectAbilityId, double time)
        {
            VibroHelper.Vibrate(VibroPattern.LIGHT_SHORT);

            if (_sendCommandsToServer)
            {
                BattleCommands.SendUsePlayerAbilityRequest(objectAbilityId, 0, time);
            }
        }

        /// <summary>
        /// Sums Health per side, clamps negatives to 0, and raises a side's max when the sum
        /// exceeds it, so a bar never goes past full. For example, 210 health against a max of 200
        /// makes the max 210.
        /// </summary>
        private void Refresh()
        {
            var attackerHealth = 0;
            var defenderHealth = 0;
            foreach (var unit in _units)
            {
                var health = unit.Health;
                if (unit.Side == BattleObject.Types.Side.DEFENDER)
                {
                    defenderHealth += health;
                }
                else if (unit.Side == BattleObject.Types.Side.ATTACKER)
                {
                    attackerHealth += health;
                }
            }

            defenderHealth = defenderHealth <= 0 ? 0 : defenderHealth;
            attackerHealth = attackerHealth <= 0 ? 0 : attackerHealth;
            if (attackerHealth > _attackerMaxHealth)
            {
                _attackerMaxHealth = attackerHealth;
            }

            UpdateBar(attackerHealth, _attackerMaxHealth, _attackerHealthBar);

            if (defenderHealth > _defenderMaxHealth)
            {
                _defenderMaxHealth = defenderHealth;
            }

            UpdateBar(defenderHealth, _defenderMaxHealth, _defenderHealthBar);

            _attackerHealthText.text = string.Format("{0} / {1}", attackerHealth, _attackerMaxHealth);
            _defenderHealthText.text = string.Format("{0} / {1}", defenderHealth, _defenderMaxHealth);
        }
        
        /// <summary>
        /// The round sprite is used only at 99% or more. With max 0 and current 0, the float
        /// division yields NaN, the comparison is false, and the round sprite is shown.
        /// </summary>
        private void UpdateBar(float current, int max, BaseProgressBar bar)
        {
            bar.SetProgress(max, Mathf.RoundToInt(current));
            bar.SetSprite(current / max < 0.99f ? _squareProgressBar : _roundProgressBar);
        }

        /// <summary>
        /// unit != null uses Unity's overloaded check, so destroyed units are skipped.
        /// </summary>
        private void OnDestroy()
        {
            foreach (var unit in _units)
            {
                if (unit != null)
                {
                    unit.GetComponent<BattleUnit>().HealthChanged -= UnitHealthChanged;
                }
            }

            if (_battleCalculator != null)
            {
                _battleCalculator.OnUsePlayerAbility -= OnPlayerAbilityProcess;
                _battleCalculator.BattleEvents.OnEventAdded -= OnAddBattleEvent;
            }
        }

        private void UnitHealthChanged()
        {
            Refresh();
        }

        /// <summary>
        /// Also reached from the portal exit dialog when the player confirms.
        /// </summary>
        public void GoToHome()
        {
            if (_customReturnCallback != null)
            {
                _customReturnCallback();
            }
            else
            {
                Main.Instance.SceneController.Reload(ReloadReason.ReturnFromBattle);
            }
        }

        /// <summary>
        /// Cycles the index 0, 1, 2, 0, which gives 1x, 1.5x, 2x, 1x. When acceleration is
        /// unavailable, it shows a tooltip at the button and leaves the speed unchanged. The index
        /// is saved only when it differs from the stored one.
        /// </summary>
        public void SpeedScale()
        {
            if (!BattleCanBeAccelerated())
            {
                GuiBase parent = gameObject.GetComponentInParent<GuiBase>();
                Main.Instance.GuiManager.ShowTooltip<SpeedUpButtonTooltip>(parent, _speedButton.position);
                return;
            }

            _timeScaleIndex++;
            if (_timeScaleIndex >= TimeScales.Length)
            {
                _timeScaleIndex = 0;
            }

            Time.timeScale = TimeScales[_timeScaleIndex];
            SetTimeScaleText();

            var oldValue = SharedData.AccountDependent.LoadInt("timeScaleIndex", 0);
            if (oldValue != _timeScaleIndex)
            {
                SharedData.AccountDependent.SaveInt("timeScaleIndex", _timeScaleIndex);
            }
        }

        /// <summary>
        /// Clamps the stored index into the array: -1 gives 0, and 5 gives 2 (2x). Non-accelerable
        /// battles always get 0.
        /// </summary>
        public int LoadCorrectTimeScaleIndex()
        {
            if (!BattleCanBeAccelerated())
            {
                return 0;
            }

            var defaultIndex = 0;
            var index = SharedData.AccountDependent.LoadInt("timeScaleIndex", defaultIndex);
            if (index < 0)
            {
                return defaultIndex;
            }

            if (index >= TimeScales.Length)
            {
                return TimeScales.Length - 1;
            }

            return index;
        }

        /// <summary>
        /// Replays can always be sped up; other battles need the SPEED_UP_BATTLE feature.
        /// </summary>
        private bool BattleCanBeAccelerated()
        {
            return _isReplay
                   || Main.Instance.Session.Features.HasFeature(LocationFeature.Types.FeatureType.SPEED_UP_BATTLE);
        }

        /// <summary>
        /// Only portal battles react to back, by asking for confirmation; other battle types ignore
        /// it.
        /// </summary>
        public override void HandleBack()
        {
            if (_battleCalculator != null && _battleCalculator.BattleType == BattleType.PORTAL_BATTLE_TYPE)
            {
                var dlg = Main.Instance.GuiManager.ShowDialog<SimpleDialog>();
                dlg.OnYesNo = ExitFromPortalBattle;
                dlg.InitYesNoDialog(
                    Localization.Get("LID.PortalBattle.ExitDialogTitle"),
                    Localization.Get("LID.PortalBattle.ExitDialogDescription"),
                    Localization.Get("LID.Yes"),
                    Localization.Get("LID.No"));
            }
        }

        public override bool ShouldBeCached()
        {
            return false;
        }

        private void ExitFromPortalBattle(bool isExit)
        {
            if (isExit)
            {
                GoToHome();
            }
        }

        /// <summary>
        /// Formats the multiplier with the current culture, e.g. 1.5 becomes "1.5x".
        /// </summary>
        private void SetTimeScaleText()
        {
            _timeScaleText.text = string.Format("{0}x", TimeScales[_timeScaleIndex]);
        }
    }
}
