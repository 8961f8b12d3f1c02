/*
 * Drives a battle summary panel that shows an attacker and a defender side by side, each with a
 * units view and a spells-and-defence view, switched by two tab buttons. Tab clicks arrive as
 * events from the tab buttons while the panel is enabled. They update which tab image is
 * highlighted and then call RefreshViews, which first runs any pending lazy fill for each side and
 * then shows the views that match the current tab. Callers fill each side through the IPlayerInfo
 * properties and can register a deferred spells-and-defence fill that runs on the next refresh.
 * Opponent details, tooltips, tab placement and vertical offsets are set through separate public
 * calls.
 */
using System;
using Scripts.UnityUI.Dialogs.Clans;
using Sh.UnityUI.Dialogs;
using Sh.UnityUI.GuiSystem;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.BattleInfo
{
    public class BattleInfoPanel : MonoBehaviour
    {
        [SerializeField] private BattleInfoTab _unitsTabButton;
        [SerializeField] private BattleInfoTab _spellsAndDefenceTabButton;

        [SerializeField] private PlayerInfo _attacker;
        [SerializeField] private PlayerInfo _defender;

        [SerializeField] private RectTransform _tabsRectTransform;
        
        [Header("OpponentInfo")]
        [SerializeField] private RectTransform _enemyLabel;
        [SerializeField] private RectTransform _opponentInfoContainer;
        [SerializeField] private Text _opponentLevel;
        [SerializeField] private Text _opponentName;
        [SerializeField] private RectTransform _clanEmblemContainer;
        [SerializeField] private ClanEmblemView _emblemPrefab;
        [SerializeField] private Text _clanName;

        /// <summary>
        /// Starts at Units, the enum's first value, because no initializer is given.
        /// </summary>
        private BattleInfoTab.BattleTab _currentBattleTab;

        public IPlayerInfo Attacker => _attacker;

        public IPlayerInfo Defender => _defender;

        /// <summary>
        /// When true, the defender keeps its units view and never shows its spells and defences,
        /// whichever tab is current.
        /// </summary>
        public bool IsShowOnlyDefenderUnits { get; set; }

        /// <summary>
        /// Handlers are attached only while enabled and OnDisable removes the same ones, so a
        /// disabled panel ignores tab clicks and re-enabling does not stack handlers.
        /// </summary>
        private void OnEnable()
        {
            _unitsTabButton.OnClick += ChangeTab;
            _spellsAndDefenceTabButton.OnClick += ChangeTab;
        }

        private void OnDisable()
        {
            _unitsTabButton.OnClick -= ChangeTab;
            _spellsAndDefenceTabButton.OnClick -= ChangeTab;
        }

        /// <summary>
        /// A click on the tab that is already current returns early, so neither the highlight nor
        /// the views are rebuilt. Because the field starts at Units, a first request for Units also
        /// returns here without refreshing.
        /// </summary>
        private void ChangeTab(BattleInfoTab.BattleTab tab)
        {
            if (_currentBattleTab == tab)
            {
                return;
            }

            _currentBattleTab = tab;
            _unitsTabButton.SetActive(_currentBattleTab == BattleInfoTab.BattleTab.Units);
            _spellsAndDefenceTabButton.SetActive(_currentBattleTab == BattleInfoTab.BattleTab.SpellsAndDefence);

            RefreshViews();
        }

        public void SetCurrentTabAsUnits()
        {
            ChangeTab(BattleInfoTab.BattleTab.Units);
        }

        /// <summary>
        /// Each side runs its pending fill first, so spells and defences exist before their view is
        /// shown. Example: with SpellsAndDefence current and IsShowOnlyDefenderUnits set, the
        /// attacker shows spells and defences, while the defender shows units and hides spells and
        /// defences.
        /// </summary>
        public void RefreshViews()
        {
            _attacker.TryInitLazy();
            _attacker.UnitsView.gameObject.SetActive(_currentBattleTab == BattleInfoTab.BattleTab.Units);
            _attacker.SpellsAndDefence.gameObject.SetActive(_currentBattleTab == BattleInfoTab.BattleTab.SpellsAndDefence);
            _defender.TryInitLazy();
            _defender.UnitsView.gameObject.SetActive(_currentBattleTab == BattleInfoTab.BattleTab.Units || IsShowOnlyDefenderUnits);
            _defender.SpellsAndDefence.gameObject.SetActive(_currentBattleTab == BattleInfoTab.BattleTab.SpellsAndDefence && !IsShowOnlyDefenderUnits);
        }

        public void OnClickYourPower()
        {
            // Opens the tooltip under the nearest GuiBase ancestor, placed at the attacker's power
            // anchor with its arrow pointing down.
            var tip = Main.Instance.GuiManager.ShowTooltip<SimpleTooltip>(GetComponentInParent<GuiBase>(), _attacker.PowerInfo.position);
            tip.Init(Localization.Get("LID.YourPowerHint"), SimpleTooltip.ArrowPointing.Down);
        }

        public void OnClickOpponentPower()
        {
            var tip = Main.Instance.GuiManager.ShowTooltip<SimpleTooltip>(GetComponentInParent<GuiBase>(), _defender.PowerInfo.position);
            tip.Init(Localization.Get("LID.EnemiesPowerHint"), SimpleTooltip.ArrowPointing.Down);
        }

        /// <summary>
        /// With worldPositionStays true the tab strip keeps its on-screen position; with false it
        /// keeps its local values under the new parent.
        /// </summary>
        public void SetTabsPosition(RectTransform rect, bool worldPositionStays)
        {
            _tabsRectTransform.SetParent(rect, worldPositionStays);
        }

        public void SetAttackerYOffset(float offset)
        {
            _attacker.UnitsView.SetYOffset(offset);
        }

        public void SetDefenderYOffset(float offset)
        {
            _defender.UnitsView.SetYOffset(offset);
        }

        public void ShowTabs()
        {
            _tabsRectTransform.gameObject.SetActive(true);
        }

        public void HideTabs()
        {
            _tabsRectTransform.gameObject.SetActive(false);
        }

        /// <summary>
        /// Changes nothing unless the controller reports a PvP enemy. In that case the defender's
        /// units get a top padding of 95, and the generic enemy label is replaced by the opponent
        /// block. Level, name and clan emblem are then filled from GetOpponent, and a new emblem is
        /// instantiated into the container on every such call.
        /// </summary>
        public void SetOpponent(ITravelInfoController controller)
        {
            if (controller.ContainsPvpEnemy())
            {
                _defender.UnitsView.SetTopIndent(95);
                _enemyLabel.gameObject.SetActive(false);
                _opponentInfoContainer.gameObject.SetActive(true);
                _opponentLevel.text = StringUtils.FormatInt(controller.GetOpponent().Character.Level);
                _opponentName.text = controller.GetOpponent().Character.Name;
                var clanView = Instantiate(_emblemPrefab, _clanEmblemContainer);
                // Without clan info, the emblem is initialised empty and the clan name falls back
                // to a localized empty-clan text in its own palette color.
                if (controller.GetOpponent().ClanInfo != null)
                {
                    clanView.Init(controller.GetOpponent().ClanInfo.Standard);
                    _clanName.text = controller.GetOpponent().ClanInfo.Name;
                }
                else
                {
                    clanView.InitEmpty();
                    _clanName.text = Localization.Get("LID.Clans.EmptyClan");
                    _clanName.color = Palette.EmptyClanName;
                }
            }
        }

        /// <summary>
        /// Toggles the parent of the defender's power anchor, so the whole group containing it is
        /// hidden, not only the anchor.
        /// </summary>
        public void HideEnemyPower()
        {
            _defender.PowerInfo.parent.gameObject.SetActive(false);
        }

        public void ShowEnemyPower()
        {
            _defender.PowerInfo.parent.gameObject.SetActive(true);
        }

        /// <summary>
        /// Public view of one side, exposed through Attacker and Defender, so callers can fill a
        /// side without touching its concrete views.
        /// </summary>
        public interface IPlayerInfo
        {
            void SetTitle(string title);
            void SetPower(int power);
            void SetUnits(System.Collections.Generic.List<Transform> units);
            void RefreshUnits();

            void SetSpells(System.Collections.Generic.List<Transform> spells, bool attacker);
            void SetDefences(System.Collections.Generic.List<Transform> defences, bool attacker);

            void SetSpellsAndDefencesInitDelegate(Action initDelegate);

            void SetLoading();
        }

        /// <summary>
        /// Serializable, so the inspector assigns each side's views; most calls are forwarded
        /// straight to those views.
        /// </summary>
        [Serializable]
        private class PlayerInfo : IPlayerInfo
        {
            public UnitsView UnitsView;
            public SpellsAndDefenceView SpellsAndDefence;
            public Text Power;
            public RectTransform PowerInfo;

            /// <summary>
            /// Pending spells-and-defence fill; null when nothing is waiting.
            /// </summary>
            private Action _initDelegate;

            public void SetTitle(string title)
            {
                UnitsView.SetTitle(title);
            }
            
            public void SetPower(int power)
            {
                Power.text = StringUtils.FormatInt(power);
            }

            public void SetUnits(System.Collections.Generic.List<Transform> units)
            {
                UnitsView.SetUnits(units);
            }

            public void RefreshUnits()
            {
                UnitsView.RefreshUnits();
            }

            public void SetSpells(System.Collections.Generic.List<Transform> spells, bool attacker)
            {
                SpellsAndDefence.SetSpells(spells, attacker);
            }

            public void SetDefences(System.Collections.Generic.List<Transform> defences, bool attacker)
            {
                SpellsAndDefence.SetDefences(defences, attacker);
            }

            public void SetSpellsAndDefencesInitDelegate(Action initDelegate)
            {
                _initDelegate = initDelegate;
            }

            /// <summary>
            /// Only hides the no-units text; the next RefreshUnits sets it again from the unit
            /// count.
            /// </summary>
            public void SetLoading()
            {
                UnitsView.HideNoUnitsText();
            }

            /// <summary>
            /// Runs the pending fill at most once. The view is cleared first so items from an
            /// earlier fill are destroyed rather than added to, then the delegate is dropped, so
            /// later refreshes do nothing until a new one is set.
            /// </summary>
            public void TryInitLazy()
            {
                if (_initDelegate != null)
                {
                    SpellsAndDefence.Clear();
                    _initDelegate();
                    _initDelegate = null;
                }
            }
        }
    }
}
