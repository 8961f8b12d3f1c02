/*
 * Shows the battle statistic dialog: two side views, a strip of spell icons and navigation
 * buttons. Loading happens in two steps. The replay-id Init resets both views, shows the throbber
 * and asks BattleHistory for the statistic. The data Init hides the throbber and then fills the
 * views or shows the empty message. The side flag stored by the first step decides which side's
 * data goes to the attacker view, so a caller that skips the first step gets the attacker default.
 */
using System;
using System.Collections.Generic;
using Sh.ServerInteraction;
using static Sh.ServerInteraction.AttackLogCommand;
using Sh.Settings;
using UnityEngine;
using UnityEngine.UI;
using EnemyGenerationSettings = Sh.Settings.EnemyGenerationSettings;
using CrusadeSpell = Sh.Settings.CrusadeSpell;

namespace Sh.UnityUI.BattleStatistic
{
    public class BattleStatisticDialog : BaseDialog
    {
        [SerializeField] private BattleStatisticPlayerView _attacker;
        [SerializeField] private BattleStatisticPlayerView _defender;
        [SerializeField] private IconWithTooltip _spellSlot;
        [SerializeField] private RectTransform _spellContainer;
        [SerializeField] private ScrollRect _spellScroll;
        [SerializeField] private RectTransform _infoButtonTransform;
        [SerializeField] private Text _spellsText;
        [SerializeField] private Button _homeButton;
        [SerializeField] private GameObject _throbber;
        [SerializeField] private GameObject _emptyStatisticMessage;

        [SerializeField] private LayoutGroup _buttonsLayout;

        private bool _isIAmAttacker = true;

        internal void Init(long replayId, bool isIAmAttacker = true)
        {
            _isIAmAttacker = isIAmAttacker;
            _attacker.ResetPlayerInfo();
            _defender.ResetPlayerInfo();
            // The throbber stays on until the data Init runs; the spell caption and the empty
            // message stay hidden meanwhile.
            _throbber.SetActive(true);
            _spellsText.gameObject.SetActive(false);
            _emptyStatisticMessage.SetActive(false);

            BattleHistory.GetBattleStatistic(replayId);
        }

        internal void Init(BattleInitialState initialState, ClientBattleStatistic data)
        {
            _throbber.SetActive(false);

            // If either value is null, the empty-statistic message is shown instead and the side
            // views and spell strip are left untouched.
            if (initialState != null && data != null)
            {
                bool isClanBattle = (initialState.BattleType == BattleType.CLAN_BATTLE_TYPE);
                // Clan battles center the button row; all other battle types align it to the
                // right.
                _buttonsLayout.childAlignment = isClanBattle ? TextAnchor.MiddleCenter : TextAnchor.MiddleRight;
                _emptyStatisticMessage.SetActive(false);

                // списочек приходит от атакующего. 
                // если мы в качестве защитника то поменять местами
                _attacker.Init(initialState, _isIAmAttacker ? data.Attacker : data.Defender, _isIAmAttacker);
                // The _attacker view always shows the local player's side and is flagged as
                // attacker exactly when the local player attacked; the _defender view gets the
                // opposite side and flag.
                _defender.Init(initialState, _isIAmAttacker ? data.Defender : data.Attacker, !_isIAmAttacker);

                // на эту хрень всегда смотрят со стороны атакуюшего
                InitSpells(data.Attacker.SpellUsagesList);
            }
            else
            {
                _emptyStatisticMessage.SetActive(true);
            }
        }

        public void HideHomeButton()
        {
            _homeButton.gameObject.SetActive(false);
        }

        /// <summary>
        /// Creates one icon per distinct AbilityId in first-seen order and counts how often each
        /// was used. Example: usages 7, 7, 3, 7 give an icon for 7 labelled "x3" and an icon for 3
        /// with an empty label.
        /// </summary>
        private void InitSpells(System.Collections.ObjectModel.ReadOnlyCollection<ClientBattleStatistic.Types.BattleStatisticSpellUsage> spellsList)
        {
            _spellsText.gameObject.SetActive(spellsList.Count > 0);
            Dictionary<int, IconWithTooltip> spellsDictionary = new Dictionary<int, IconWithTooltip>();
            Dictionary<int, int> spellsCount = new Dictionary<int, int>();

            foreach (var spellUsage in spellsList)
            {
                if (!spellsDictionary.ContainsKey(spellUsage.AbilityId))
                {
                    IconWithTooltip spellObject = CreateSpellObject(spellUsage);
                    spellsDictionary.Add(spellUsage.AbilityId, spellObject);
                    spellsCount.Add(spellUsage.AbilityId, 0);
                }

                spellsCount[spellUsage.AbilityId]++;
            }

            foreach (var spellPair in spellsDictionary)
            {
                spellPair.Value.SetCount((spellsCount[spellPair.Key] <= 1) ? String.Empty : String.Format("x{0}", spellsCount[spellPair.Key]));
            }

            // Scrolling is enabled only with more than eight distinct icons; with eight or fewer
            // the strip stays fixed.
            _spellScroll.enabled = spellsDictionary.Count > 8;
        }

        /// <summary>
        /// The usage's source type picks the lookup table: portal spells, purchased crusade spells,
        /// or the general spell table for every other source. The icon is parented without keeping
        /// world position, and its scale is reset to one.
        /// </summary>
        private IconWithTooltip CreateSpellObject(ClientBattleStatistic.Types.BattleStatisticSpellUsage spellUsage)
        {
            IconWithTooltip spellView = Instantiate(_spellSlot, _spellContainer, false);

            string icon, name;

            switch (spellUsage.SourceType)
            {
                case BattleObject.Types.AbilitySourceType.PORTAL:
                    PortalSpell portalSpell = DataHelper.Spells.GetPortalSpellByAbilityId(spellUsage.AbilityId);
                    icon = portalSpell.Icon;
                    name = portalSpell.Name;
                    break;
                case BattleObject.Types.AbilitySourceType.CRUSADE_PURCHASED:
                    CrusadeSpell crusadeSpell = DataHelper.Spells.GetCrusadeSpellByAbilityId(spellUsage.AbilityId);
                    icon = crusadeSpell.Icon;
                    name = crusadeSpell.Name;
                    break;
                default:
                    Spell spell = DataHelper.Spells.GetSpellByAbilityId(spellUsage.AbilityId);
                    icon = spell.Icon;
                    name = spell.Name;
                    break;
            }

            spellView.Init(icon, name, true);
            spellView.transform.localScale = Vector3.one;

            return spellView;
        }

        public override bool ShouldBeClosedByClickOutside()
        {
            return false;
        }

        public override bool ForcedBlurNoCanvas()
        {
            return true;
        }

        public override bool IgnoreTutorialRule()
        {
            return true;
        }

        public void OnBackButtonClick()
        {
            Hide();
        }

        public void OnHomeButtonClick()
        {
            // Hides the dialog before reloading the scene with the return-from-battle reason.
            Hide();
            Main.Instance.SceneController.Reload(ReloadReason.ReturnFromBattle);
        }

        public void OnInfoButtonClick()
        {
            Main.Instance.GuiManager.ShowTooltip<BattleStatisticTooltip>(this, _infoButtonTransform.position);
        }

        public void OnAttackerPowerInfoClick()
        {
            // Each power tooltip is parented to the enclosing GuiBase and anchored at the matching
            // side view's power button, with its arrow pointing down.
            SimpleTooltip simpleTooltip = Main.Instance.GuiManager.ShowTooltip<SimpleTooltip>(GetComponentInParent<GuiBase>(), _attacker.PowerButtonPosition);
            simpleTooltip.Init(Localization.Get("LID.YourPowerHint"), SimpleTooltip.ArrowPointing.Down);
        }

        public void OnDefenderPowerInfoClick()
        {
            SimpleTooltip simpleTooltip = Main.Instance.GuiManager.ShowTooltip<SimpleTooltip>(GetComponentInParent<GuiBase>(), _defender.PowerButtonPosition);
            simpleTooltip.Init(Localization.Get("LID.EnemiesPowerHint"), SimpleTooltip.ArrowPointing.Down);
        }
    }
}
