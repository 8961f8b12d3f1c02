/*
 * Fills one opponent card: player info, read-only unit slots, reward slots, and which of the
 * go-to-battle, go-to-current and passed sections appear. Init is used for browsing, while
 * InitForAnimation prepares the temporary copy used by the win animation, with the checkmark
 * hidden until EnablePassedCheckmark. While the card is enabled it listens to the active crusade's
 * unit count and greys out the battle button at zero units. ShowReplay and ShowStatistics use the
 * opponent's ReplayId, and a value of 0 makes both show the no-replay message.
 */
using Sh.Battle;
using Sh.Clans;
using Sh.Crusade;
using Sh.Rewards;
using Sh.ServerInteraction;
using Sh.UI;
using Sh.UnityUI.BattleStatistic;
using Sh.UnityUI.Dialogs.ClanWars.Squads;
using Sh.UnityUI.Dialogs.Components;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Sh.UnityUI
{
	public class CrusadeManagementEnemyView : MonoBehaviour
	{
		void OnEnable()
		{
			// The subscription goes to the crusade reached through Main, not to the _crusade given
			// to Init. It is undone in OnDisable.
			Main.Instance.Session.CrusadeManager.Active.Units.ActiveUnitsCountChanged += OnUnitCountChanged;
		}

		void OnDisable()
		{
			Main.Instance.Session.CrusadeManager.Active.Units.ActiveUnitsCountChanged -= OnUnitCountChanged;
		}

		public void Init(CrusadeEntityManager activeCrusade, int enemyIndex, CrusadeOpponentWrapper opponent, UnitsPool unitsPool, BattleUnitsPool battleUnitsPool)
		{
			_crusade = activeCrusade;
			_currentOpponent = opponent;
			_unitsPool = unitsPool;
			_battleUnitsPool = battleUnitsPool;

			InitOpponentInfo();
			InitUnits();

			// This uses the same passed rule as the battle info view: an earlier battle, or the
			// current battle once it is beaten.
			bool passed = _crusade.BattleNum > enemyIndex ||
				_crusade.BattleNum == enemyIndex && opponent.IsBeaten();

			InitRewards(opponent, passed);

			// Go-to-current appears only for future battles. The battle button appears only for
			// the current battle while it is unbeaten.
			_goToCurrentContainer.SetActive(enemyIndex > _crusade.BattleNum);
			_goToBattleButton.gameObject.SetActive(enemyIndex == _crusade.BattleNum && !opponent.IsBeaten());
			_battlePassedContent.SetActive(passed);

			// Applies the greying at once, since the event fires only when the count changes.
			OnUnitCountChanged(_crusade.Units.GetActiveCrusadeUnitCount());
		}

		public void InitForAnimation(CrusadeEntityManager activeCrusade, CrusadeOpponentWrapper opponent)
		{
			_crusade = activeCrusade;
			_currentOpponent = opponent;

			InitOpponentInfo();
			InitUnits();
			// Rewards are drawn as not passed, so the flying items look normal rather than
			// semi-transparent.
			InitRewards(opponent, false);

			_goToCurrentContainer.SetActive(false);
			_goToBattleButton.gameObject.SetActive(false);
			_battlePassedContent.SetActive(true);
			_battlePassedCheckmark.SetActive(false);
			_statisticsButton.gameObject.SetActive(false);
			_replayButton.gameObject.SetActive(false);
		}

		private void InitOpponentInfo()
		{
			IClanDataFull clan = _currentOpponent.Clan != null
				? new ClanDataFull(_currentOpponent.Clan, new List<Character>())
				: ClanDataFull.CreateEmptyFullClan();
			
			_playerInfo.Init(_currentOpponent.Name, _currentOpponent.Level, clan, _currentOpponent.Power);
		}

		private void InitUnits()
		{
			if (_slotCallbacks == null)
			{
				_slotCallbacks = new CrusadeManagementSlotCallbacks<CrusadeManagementSquadUnitSlot>(
					OnItemClick, null, null, null);
			}
			
			// Old slots are cleared first because Init runs again on the same view for every
			// selection.
			UIUtils.DestroyChildren(_unitsContainer);
			foreach (CrusadeUnitWrapper wrapper in _currentOpponent.Units)
			{
				CrusadeManagementSquadUnitSlot unitSlot = Instantiate(_unitSlotPrefab);
				unitSlot.transform.SetParent(_unitsContainer);
				unitSlot.transform.localScale = Vector3.one;
				unitSlot.SetDraggable(false);
				unitSlot.Init(0, wrapper, false, true, _slotCallbacks);
			}
		}

		private void InitRewards(CrusadeOpponentWrapper opponent, bool passed)
		{
			_rewardsText.text = passed ? Localization.Get("LID.Crusade.Management.RewadsEarned") : Localization.Get("LID.Crusade.Management.Rewads");
			// The gold frame and special colour apply only to top or special rewards that are not
			// yet passed.
			bool special = (opponent.IsSpecialReward || opponent.IsTopReward) && !passed;
			_rewardsText.color = special ? _specialTextColor :  _defaultTextColor;
			
			UIUtils.DestroyChildren(_rewardsContainer);

			var chestContentContext = new ChestContentLogicContext {SkipResrictionsCheck = true};
			RewardsInfoData regularReward = ChestContentInfoDialogLogic.ProcessPack(opponent.Reward, false, chestContentContext);
			var allRewards = new List<BaseChestReward>(regularReward.definitelyRewards);
			allRewards.AddRange(regularReward.probablyRewards);
			// Negating CompareTo sorts the rewards by descending crusade sort weight.
			allRewards.Sort((rev1, rev2) => -rev1.GetCrusadeSortWeight().CompareTo(rev2.GetCrusadeSortWeight()));
			
			foreach (BaseChestReward reward in allRewards)
			{
				BaseRewardSlot rewardSlotItem = reward.CreateRewardSlot(SlotVisualOptions.CrusadeBattle);
				// Rewards that create no slot are skipped, so the container can hold fewer
				// children than allRewards.
				if (rewardSlotItem == null) continue;
				rewardSlotItem.transform.SetParent(_rewardsContainer);
				rewardSlotItem.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
				
				if (special)
				{
					var frame = Instantiate(_goldFramePrefab);
					frame.transform.SetParent(rewardSlotItem.transform);
					frame.transform.SetAsFirstSibling();
					frame.transform.localPosition = Vector3.zero;
					frame.transform.localScale = Vector3.one;
					frame.SetActive(true);
				}
				
				rewardSlotItem.SetReceived(passed);
				if (passed)
				{
					rewardSlotItem.SetSemiTransparent();
				}
			}

			// With more than four slots, the row is pivoted and anchored at its left edge. With
			// four or fewer, it is centred; for example, 5 slots are left-aligned and 4 are
			// centred.
			if (_rewardsContainer.childCount > 4)
			{
				_rewardsContainer.pivot = new Vector2(0f, 0.5f);
				_rewardsContainer.anchorMin = _rewardsContainer.anchorMax = new Vector2(0f, 0.5f);
			}
			else
			{
				_rewardsContainer.pivot = new Vector2(0.5f, 0.5f);
				_rewardsContainer.anchorMin = _rewardsContainer.anchorMax = new Vector2(0.5f, 0.5f);
			}
			_rewardsContainer.anchoredPosition = Vector2.zero;
		}

		private void OnUnitCountChanged(int unitCount)
		{
			Desaturation.SetDesaturated(_goToBattleButton.gameObject, unitCount <= 0);
		}

		private void OnItemClick(CrusadeManagementSquadUnitSlot unitSlot)
		{
			// The crusade style is popped while the unit dialog is open and pushed back by its
			// close callback.
			Main.Instance.GuiManager.Styles.PopStyle(StyleType.Crusade);
			var dialog = Main.Instance.GuiManager.ShowDialog<UnitInfoDialog>();
			dialog.AddCloseCallback(() => Main.Instance.GuiManager.Styles.PushStyle(StyleType.Crusade));
			dialog.InitForCrusade(unitSlot.Unit, _currentOpponent.Units, _unitsPool, _battleUnitsPool, _crusade);
		}

		public IEnumerable<GameObject> GetRewardItems()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (var reward in _rewardsContainer.transform)
			{
				list.Add(((Transform) reward).gameObject);
			}

			return list;
		}

		public void EnablePassedCheckmark()
		{
			_battlePassedCheckmark.SetActive(true);
		}

		public void ShowReplay()
		{
			if (_currentOpponent.ReplayId == 0)
			{
				BattleCommands.ShowDefaultNoReplayMessage();
				return;
			}
			// The dialog UI is disabled while the replay is requested. OnReplayNotExists enables
			// it again when the replay cannot be fetched.
			Main.Instance.GuiManager.TryPerformActionOnActiveDialog<CrusadeManagementDialog>(d => d.EnableUi(false));
			BattleCommands.SendGetReplayWithCustomErrorHandler(_currentOpponent.ReplayId, OnReplayNotExists);
		}

		private void OnReplayNotExists()
		{
			Main.Instance.GuiManager.TryPerformActionOnActiveDialog<CrusadeManagementDialog>(d => d.EnableUi(true));
			BattleCommands.ShowDefaultNoReplayMessage();
		}

		public void ShowStatistics()
		{
			if (_currentOpponent.ReplayId == 0)
			{
				BattleCommands.ShowDefaultNoReplayMessage();
				return;
			}
			BattleStatisticDialog statistics = Main.Instance.GuiManager.ShowDialog<BattleStatisticDialog>();
			statistics.Init(_currentOpponent.ReplayId, true);
			statistics.HideHomeButton();
		}

		[SerializeField] private CrusadeManagementPlayerInfo _playerInfo;
		[SerializeField] private CrusadeManagementSquadUnitSlot _unitSlotPrefab;
		[SerializeField] private RectTransform _unitsContainer;

		[SerializeField] private Button _goToBattleButton;
		[SerializeField] private GameObject _goToCurrentContainer;

		[SerializeField] private GameObject _battlePassedContent;
		[SerializeField] private GameObject _battlePassedCheckmark;

		[SerializeField] private Color _defaultTextColor;
		[SerializeField] private Color _specialTextColor;
		[SerializeField] private Text _rewardsText;
		[SerializeField] private RectTransform _rewardsContainer;
		[SerializeField] private GameObject _goldFramePrefab;

		[SerializeField] private Button _statisticsButton;
		[SerializeField] private Button _replayButton;
		private CrusadeEntityManager _crusade;
		private CrusadeOpponentWrapper _currentOpponent;
		private UnitsPool _unitsPool;

		private BattleUnitsPool _battleUnitsPool;
		private CrusadeManagementSlotCallbacks<CrusadeManagementSquadUnitSlot> _slotCallbacks;
	}
}
