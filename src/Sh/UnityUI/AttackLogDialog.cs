/*
 * Fetches the player's battle history, splits it into attacks the player made and defences against
 * the player, and shows the list for the selected tab in one of two carousels. Start requests the
 * log, and Init receives the history. Init builds and sorts both lists, sets _init and loads the
 * current tab. LoadAttackLog and LoadDefense do nothing until that has happened. Both carousels
 * get the same three replay callbacks, which share one waiting flag for replay requests. A
 * separate timer shows how long the player stays available for attack and re-checks itself when
 * that time runs out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using JetBrains.Annotations;
using Sh.Battle;
using Sh.Defence;
using Sh.ResourceLoading.Icons;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UI;
using Sh.UnityUI.GuiSystem;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
    public class AttackLogDialog : BaseDialog
    {
        public delegate void WaitForResponseDelegate();
        public delegate void ReplayErrorDelegate();
        public delegate bool IsResponseWaitingDelegate();

        [SerializeField]
        private AttackLogPageControl _pageControl;
		[SerializeField]
        private Image _logEmptyImage;
	    [SerializeField]
	    private Text _logEmptyLabel;
        [SerializeField]
        private Text _waitForResponseText;
        [SerializeField]
        private AttackLogCarousel _attackCarousel;
        [SerializeField]
        private AttackLogCarousel _defenseCarousel;
        [SerializeField]
        private AccountButton _replayDebugModeButton;
        [SerializeField]
        private RawIconLoader _iconLoader;
        [SerializeField]
        private Timer _timer;
        [SerializeField]
        private Transform _tooltipRoot;

	    /// <summary>
	    /// Set once Init has built both lists; until then, tab loads and the empty-image callback
	    /// show nothing.
	    /// </summary>
	    private bool _init;

	    private readonly List<BattleHistoryResponse.Types.HistoryEntry> _attackList = new List<BattleHistoryResponse.Types.HistoryEntry>();
	    private readonly List<BattleHistoryResponse.Types.HistoryEntry> _defenseList = new List<BattleHistoryResponse.Types.HistoryEntry>();

        /// <summary>
        /// Shared by both carousels through the replay callbacks: SetWaitForResponse sets it, and
        /// in this class only ReplayErrorHandler clears it.
        /// </summary>
        private bool _waitForResponse;

        private void SetWaitForResponse()
        {
            _waitForResponse = true;
        }

        private bool IsWaitingForResponse()
        {
            return _waitForResponse;
        }

        /// <summary>
        /// Shows the default no-replay message and clears the waiting flag that
        /// IsWaitingForResponse reports.
        /// </summary>
        private void ReplayErrorHandler()
        {
            BattleCommands.ShowDefaultNoReplayMessage();
            _waitForResponse = false;
        }

        public static event VoidDelegate Opened;


        protected void Start()
        {
            // The waiting text stays visible until Init receives the history and hides it.
            _waitForResponseText.gameObject.SetActive(true);
            _logEmptyImage.gameObject.SetActive(false);
            ServerInteraction.AttackLogCommand.BattleHistory.GetAttackLog();
            if (Opened != null)
            {
                Opened();
            }

            _replayDebugModeButton.gameObject.SetActive(false);
            // Subscribes to changes in the attack availability time and applies the current value
            // at once; OnDestroy removes the handler.
            Main.Instance.Session.Owner.OnAvailableForAttackTimeChanged += UpdateTimer;
            UpdateTimer(Main.Instance.Session.Owner.AvailableForAttackTimeLeft);
        }

        private void OnDestroy()
        {
            Main.Instance.Session.Owner.OnAvailableForAttackTimeChanged -= UpdateTimer;
        }


        public void Init(IList<BattleHistoryResponse.Types.HistoryEntry> data)
        {
            _waitForResponseText.gameObject.SetActive(false);
			_attackList.Clear();
			_defenseList.Clear();

            foreach (BattleHistoryResponse.Types.HistoryEntry responseEntry in data)
            {
                // Entries where the player is the attacker go into the attack list unchanged;
                // every other entry is treated as a defence.
                if (responseEntry.BattleEntry.Attacker.Character.Id == Game.Id)
                {
                    _attackList.Add(responseEntry);
                }
                else
                {
					// The battle entry is rebuilt with the result seen from the defender's side:
					// WIN becomes LOSE and any other result becomes WIN. Optional fields are
					// passed as null when their Has flag is unset.
					BattleEntry battleEntry 
						= new BattleEntry(
							responseEntry.BattleEntry.BattleTime, 
							responseEntry.BattleEntry.Attacker,	
							responseEntry.BattleEntry.Defender,
                            responseEntry.BattleEntry.Result == BattleResultType.WIN ? BattleResultType.LOSE : BattleResultType.WIN, 
							responseEntry.BattleEntry.HasReplayId ? responseEntry.BattleEntry.ReplayId : (long?)null, 
							responseEntry.BattleEntry.HasRatingDelta ? responseEntry.BattleEntry.RatingDelta : (int?)null, 
							responseEntry.BattleEntry.StolenResources, 
							responseEntry.BattleEntry.CopiedLocationChanges, 
							responseEntry.BattleEntry.HasRevengeTime ? responseEntry.BattleEntry.RevengeTime : (int?)null, 
							responseEntry.BattleEntry.BattleType, 
							responseEntry.BattleEntry.HasTourneyScoreDelta ? responseEntry.BattleEntry.TourneyScoreDelta : (int?)null, 
							responseEntry.BattleEntry.HasClanResourceDelta ? responseEntry.BattleEntry.ClanResourceDelta : (int?)null);
                    // Wraps the rebuilt entry with the original replay support flag, and with its
                    // location changes or null when it has none.
                    _defenseList.Add(new BattleHistoryResponse.Types.HistoryEntry(
						battleEntry,
                        responseEntry.ReplaySupported,
                        responseEntry.HasLocationChanges ? responseEntry.LocationChanges : null));
                }
            }

            _attackList.Sort(AttackLogEntryComparator);
            _defenseList.Sort(AttackLogEntryComparator);

            // _init is set before the refresh so that the guarded load methods go ahead.
            _init = true;
            RefreshCurrentTab();
        }

        /// <summary>
        /// A positive number of seconds shows and starts the timer and schedules a re-check when it
        /// expires; zero or a negative value hides it. Each positive call starts another coroutine.
        /// </summary>
        private void UpdateTimer(int time)
        {
            if (time > 0)
            {
                _timer.gameObject.SetActive(true);
                _timer.Init(time, DateUtils.FormatTimer);
                StartCoroutine(WaitForEndOfTime(time));
            }
            else
            {
                _timer.gameObject.SetActive(false);
            }
        }

        private IEnumerator WaitForEndOfTime(int seconds)
        {
            yield return new WaitForSeconds(seconds);
            // After the wait, the remaining time is read again instead of being assumed zero, so a
            // time that was extended in the meantime restarts the timer.
            UpdateTimer(Main.Instance.Session.Owner.AvailableForAttackTimeLeft);
        }

        /// <summary>
        /// Sorts by BattleTime, newest first: with left at 100 and right at 200 the sign is +1, so
        /// left goes after right. Math.Sign turns the difference into -1, 0 or 1 for the int
        /// result.
        /// </summary>
        private int AttackLogEntryComparator(BattleHistoryResponse.Types.HistoryEntry left, BattleHistoryResponse.Types.HistoryEntry right)
        {
			return Math.Sign(right.BattleEntry.BattleTime - left.BattleEntry.BattleTime);
        }

        /// <summary>
        /// Loads the list for whichever tab the page control reports; an unknown tab type is only
        /// logged.
        /// </summary>
        private void RefreshCurrentTab()
        {
            switch (_pageControl.GetCurrentPageType())
            {
                case AttackLogPageType.Attack:
                    LoadAttackLog();
                    break;

                case AttackLogPageType.Defense:
                    LoadDefense();
                    break;
                default:
                    Utils.Log.Logger.Error("unknown attack log tab");
                    break;
            }
        }

	    /// <summary>
	    /// Shows the empty-state image only once its sprite exists. With no sprite yet, it loads
	    /// "attentionBack" and, in the callback, checks again that _init is set and that the tab
	    /// current at that moment is empty, because tabs or data may change while the image loads.
	    /// The &amp;&amp; terms bind before ||, so each tab is checked against its own carousel.
	    /// </summary>
	    private void UpdateEmptyAttackLogImage(bool empty)
	    {
            _logEmptyImage.gameObject.SetActive(empty && _logEmptyImage.sprite != null);
	        if (empty && _logEmptyImage.sprite == null)
	        {
                _iconLoader.Load(_logEmptyImage, () =>
	            {
	                _logEmptyImage.gameObject.SetActive(_init
	                                                    && (_pageControl.GetCurrentPageType() == AttackLogPageType.Attack
                                                            && _attackCarousel.GetDataList().Count == 0
	                                                        || _pageControl.GetCurrentPageType() == AttackLogPageType.Defense
	                                                            && _defenseCarousel.GetDataList().Count == 0));
	            }, "attentionBack");
	        }

	        // The label text follows the current tab.
	        _logEmptyLabel.text = _pageControl.GetCurrentPageType() == AttackLogPageType.Attack 
                ? Localization.Get("LID.AttackLog.Empty") 
                : Localization.Get("LID.DefenceLog.Empty");
	    }

        /// <summary>
        /// Called from Init and from the page control's tab handler. It does nothing before the
        /// history arrives or while another tab is active. Otherwise it rebuilds the attack
        /// carousel from _attackList.
        /// </summary>
        public void LoadAttackLog()
        {
	        if (_init && _pageControl.GetCurrentPageType() == AttackLogPageType.Attack)
	        {
	            _attackCarousel.Init(_attackList, SetWaitForResponse, ReplayErrorHandler, IsWaitingForResponse);
	            UpdateEmptyAttackLogImage(_attackList.Count == 0);
	        }
        }

        /// <summary>
        /// Works like LoadAttackLog, but for the defence list and carousel.
        /// </summary>
        public void LoadDefense()
        {
	        if (_init && _pageControl.GetCurrentPageType() == AttackLogPageType.Defense)
	        {
	            _defenseCarousel.Init(_defenseList, SetWaitForResponse, ReplayErrorHandler, IsWaitingForResponse);
	            UpdateEmptyAttackLogImage(_defenseList.Count == 0);
	        }
        }

        /// <summary>
        /// Selects the tab whose index equals the numeric value of type, then loads that tab's
        /// list.
        /// </summary>
        public void SelectTab(AttackLogPageType type)
        {
            _pageControl.SelectTab((int)type);
            RefreshCurrentTab();
        }

        public void OnTimerClick()
        {
            // Places the tooltip at _tooltipRoot with its arrow pointing up.
            SimpleTooltip tooltip = Main.Instance.GuiManager.ShowTooltip<SimpleTooltip>(this, _tooltipRoot.position);
            tooltip.Init(Localization.Get("LID.AttackLog.AvailableForAttackTimer"), SimpleTooltip.ArrowPointing.Up);
        }

        public void OnReplayDebugModeToggled()
        {
        }
    }
}
