/*
 * Holds the client-side picture of one running crusade: throne level, current battle number, the
 * units, spell and shop sub-managers, and the opponents built from a full crusade state. Init
 * fills everything from the server state. ProcessChanges then advances the battle number after
 * each battle, marks beaten opponents and refreshes units, spells and replays. Win count and
 * earned coins are both derived from the battle number and the throne settings. The class also
 * serves as a resource context over two collections handed in by UpdateResources, and the resource
 * methods read or change them, so they need that call first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Sh.ServerInteraction;
using Sh.ServerInteraction.Commands;
using Sh.Settings;
using Sh.UnityUI;

namespace Sh.Crusade {
    public class CrusadeEntityManager : ILocationResourcesContext {
        /// <summary>
        /// Set by SetBattleScene. IncreaseZoneNum reads it and needs it to be set.
        /// </summary>
        private Battle.LoadingTasks.IBattleSceneProvider _battleScene;
        /// <summary>
        /// Counts zone advances since the last SetBattleScene; its parity picks the battleground
        /// shift.
        /// </summary>
        private int _zoneNum;

        public CrusadeEntityManager() {
            Units = new CrusadeUnitsManager();
            Spells = new CrusadeSpellsManager();
            Enemies = new List<CrusadeOpponentWrapper>();
            Shop = new CrusadeShopManager();
        }

        public int ThroneLevel { get; private set; }

        public int BattleNum { get; private set; }

        public CrusadeUnitsManager Units { get; private set; }

        public CrusadeSpellsManager Spells { get; private set; }

        public List<CrusadeOpponentWrapper> Enemies { get; private set; }

        public CrusadeShopManager Shop { get; private set; }

        public string PlayerName { get; private set; }

        public int PlayerLevel { get; private set; }

        public Clans.IClanDataFull PlayerClan { get; private set; }

        /// <summary>
        /// Throne level is assigned first because the shop and the enemy build both read it.
        /// Enemies come last.
        /// </summary>
        public void Init(CrusadeState crusade) {
            ThroneLevel = crusade.Throne;
            BattleNum = crusade.BattleNum;
            Units.Init(crusade.MaxActiveUnitsCount, crusade.UnitsList, crusade.ActiveUnitsList, crusade.ReserveUnitsList);
            Spells.Init(crusade.MaxActivePreparedSpellsCount, crusade.MaxActivePurchasedSpellsCount, crusade.ActiveSpellsList, crusade.ReserveSpellsList);
            Shop.Init(ThroneLevel, crusade.AvgFighterStat, crusade.IsPromo, crusade.ShopState.MercenariesList, crusade.ShopState.BoughtSpellGoodIdsList);
            InitEnemies(crusade);
        }

        public void SetPlayerInfo(string name, int level, Clans.IClanDataFull clan) {
            PlayerName = name;
            PlayerLevel = level;
            PlayerClan = clan;
        }

        /// <summary>
        /// Stores the given collections themselves, so DeltaResources writes into whatever object
        /// the caller passed.
        /// </summary>
        public void UpdateResources(ResourcesCollection currentResources, ResourcesCollection maxResources) {
            _currentResources = currentResources;
            _maxResources = maxResources;
        }

        /// <summary>
        /// Rebuilds Enemies from scratch. For each opponent it uses the throne settings entry whose
        /// BattleNum equals the opponent's Index; First throws if no such entry exists. The
        /// optional festival extras come before the base reward pack in the combined pack.
        /// Opponents before the current battle are marked dead, and the list is sorted by
        /// BattleNum.
        /// </summary>
        private void InitEnemies(CrusadeState crusade) {
            ReadOnlyCollection<CrusadeOpponent> opponentsList = crusade.OpponentsList;
            SettingsByThrone throneSettings = DataHelper.Crusade.GetThroneSettings(ThroneLevel);
            Enemies.Clear();
            foreach (CrusadeOpponent opponent in opponentsList) {
                SettingsByThrone.Types.BattleSettings battleSettings = throneSettings.RewardsList.First(r => r.BattleNum == opponent.Index);
                List<RewardElement> rewardElements = new List<RewardElement>();
                List<RewardPack> additionalCrusadeRewards = Festivals.FestivalsAdditionalResources.AdditionalCrusadeRewards;
                // The festival extras list is read by 1-based index. With 3 extra packs, opponent
                // Index 2 takes element 1, and Index 4 gets no extras.
                if (additionalCrusadeRewards != null && additionalCrusadeRewards.Count >= opponent.Index) {
                    rewardElements.AddRange(additionalCrusadeRewards[opponent.Index - 1].ElementsList);
                }
                rewardElements.Add(new RewardElement(null, new RewardPackRef(battleSettings.RewardPackId), null, null, null, null));
                RewardPack rewardPack = new RewardPack(rewardElements);
                CrusadeBattleReplay crusadeBattleReplay = crusade.BattleReplaysList.FirstOrDefault(r => r.OpponentIndex == opponent.Index);
                // 0 stands for "no usable replay", used both when no replay exists and when the
                // replay is not supported.
                long replayId = crusadeBattleReplay == null || !crusadeBattleReplay.ReplaySupported ? 0L : crusadeBattleReplay.ReplayId;
                CrusadeOpponentWrapper crusadeOpponentWrapper = new CrusadeOpponentWrapper(opponent, rewardPack, battleSettings.IsSpecial, battleSettings.IsTopReward, replayId);
                if (crusadeOpponentWrapper.BattleNum < BattleNum) {
                    crusadeOpponentWrapper.SetAllUnitsDead();
                }
                Enemies.Add(crusadeOpponentWrapper);
            }
            // The ascending BattleNum order is what GetWinCount relies on when it treats Last as
            // the final battle.
            Enemies.Sort((e1, e2) => e1.BattleNum.CompareTo(e2.BattleNum));
        }

        public void StartBattle(Battle.LoadingTasks.IBattleSceneProvider battleSceneProvider) {
            Main.Instance.SceneController.StartCrusadeBattle(battleSceneProvider, GetNextEnemyUnits());
        }

        public void ShowManagementUi(BattleResultType? battleResult = null) {
            Main.Instance.GuiManager.ShowDialog<CrusadeManagementDialog>().Init(_battleScene, battleResult);
            Main.Instance.Session.Captcha.OnCrusadeBattleEndAndShowDialog();
        }

        public void ShowCrusadeWonUi(BattleResultType result) {
            Main.Instance.GuiManager.ShowDialog<CrusadeWinDialog>();
        }

        public void SetBattleScene(Battle.LoadingTasks.IBattleSceneProvider battleScene) {
            _zoneNum = 0;
            _battleScene = battleScene;
        }

        /// <summary>
        /// Odd zone numbers shift the battleground and even ones do not. After SetBattleScene the
        /// first call gives 1, so it is shifted.
        /// </summary>
        public void IncreaseZoneNum() {
            _zoneNum++;
            _battleScene.GetBattleScene().SetBattlegroundShifted(_zoneNum % 2 == 1);
        }

        /// <summary>
        /// The new BattleNum is set first because both enemy lookups below are relative to it. The
        /// previous opponent is marked dead, and the current one takes the server's unit list.
        /// Replay ids are refreshed for every enemy, and an enemy with no supported replay gets 0.
        /// </summary>
        public void ProcessChanges(CrusadeBattleChanges changes) {
            BattleNum = changes.NextBattleIndex;
            Units.Update(changes.ActiveUnitsList, changes.ReserveUnitsList);
            Spells.Update(changes.ActiveSpellsList, changes.ReserveSpellsList);
            CrusadeOpponentWrapper crusadeOpponentWrapper = Enemies.FirstOrDefault(e => e.BattleNum == BattleNum - 1);
            if (crusadeOpponentWrapper != null) {
                crusadeOpponentWrapper.SetAllUnitsDead();
            }
            CrusadeOpponentWrapper crusadeOpponentWrapper2 = Enemies.FirstOrDefault(e => e.BattleNum == BattleNum);
            if (crusadeOpponentWrapper2 != null) {
                crusadeOpponentWrapper2.UpdateUnits(changes.CurrentOpponentUnitsList);
            }
            foreach (CrusadeOpponentWrapper enemy in Enemies) {
                CrusadeBattleReplay crusadeBattleReplay = changes.BattleReplaysList.FirstOrDefault(r => r.OpponentIndex == enemy.BattleNum);
                long replayId = crusadeBattleReplay == null || !crusadeBattleReplay.ReplaySupported ? 0L : crusadeBattleReplay.ReplayId;
                enemy.UpdateReplay(replayId);
            }
        }

        /// <summary>
        /// Treats every battle before BattleNum as won. When BattleNum is on the last opponent and
        /// that opponent is beaten, it counts all of them. With 5 enemies and BattleNum 5, the
        /// result is 5 if the last is beaten, otherwise 4.
        /// </summary>
        public int GetWinCount() {
            if (Enemies.Count == 0) {
                return 0;
            }
            int num = BattleNum - 1;
            CrusadeOpponentWrapper crusadeOpponentWrapper = Enemies.Last();
            if (BattleNum == crusadeOpponentWrapper.BattleNum && crusadeOpponentWrapper.IsBeaten()) {
                num = Enemies.Count;
            }
            return num;
        }

        public void ProcessBuyMercenary(CrusadeBuyMercenaryResponse ext) {
            Units.AddNewUnit(ext.Mercenary, ext.Index, ext.IsActive);
        }

        public void ProcessBuySpell(CrusadeBuySpellResponse ext) {
            Spells.UpdateSpell(ext.Spell, ext.IsActive);
        }

        public void ReturnToLocation() {
            Main.Instance.SceneController.Reload(ReloadReason.ReturnFromCrusade);
        }

        /// <summary>
        /// Sums Scores over throne battles numbered up to the win count. With 2 wins and scores 10,
        /// 20 and 30 for battles 1 to 3, the result is 30.
        /// </summary>
        public int CalculateEarnedCoins() {
            int winCount = GetWinCount();
            ReadOnlyCollection<SettingsByThrone.Types.BattleSettings> rewardsList = DataHelper.Crusade.GetThroneSettings(ThroneLevel).RewardsList;
            int num = 0;
            foreach (SettingsByThrone.Types.BattleSettings battleSettings in rewardsList) {
                if (battleSettings.BattleNum <= winCount) {
                    num += battleSettings.Scores;
                }
            }
            return num;
        }

        public IList<BattleUnit> GetNextEnemyUnits() {
            // The next enemy is the one at BattleNum; with none left an empty list is returned.
            CrusadeOpponentWrapper crusadeOpponentWrapper = Enemies.FirstOrDefault(e => e.BattleNum == BattleNum);
            return crusadeOpponentWrapper == null
                ? new List<BattleUnit>()
                : crusadeOpponentWrapper.Units.Select(u => u.Unit).ToList();
        }

        /// <summary>
        /// Max throws on an empty sequence, so this needs at least one enemy.
        /// </summary>
        public bool IsLastWave() {
            return BattleNum == Enemies.Select(e => e.BattleNum).Max();
        }

        /// <summary>
        /// The reward is requested first, and then the scene reloads back to the location.
        /// </summary>
        public void CollectRewards() {
            CrusadeCommands.CollectCrusadeReward();
            Main.Instance.Session.CrusadeManager.Active.ReturnToLocation();
        }

        public event Action<ResourceType, int> ResourceChanged;
        private ResourcesCollection _currentResources;
        private ResourcesCollection _maxResources;

        public bool HasEnoughResource(ResourceType resType, int amount) {
            return LocationResourcesHelper.HasEnoughResource(_currentResources, resType, amount);
        }

        public bool HasEnoughResources(ResourcesCollection price) {
            return LocationResourcesHelper.HasEnoughResources(_currentResources, price);
        }

        public bool HasEnoughPlaceForAllResources(ResourcesCollection insufficient) {
            return LocationResourcesHelper.HasEnoughPlaceForAllResources(_currentResources, _maxResources, insufficient);
        }

        public ResourcesCollection GetInsufficientResources(ResourcesCollection price) {
            return LocationResourcesHelper.GetInsufficientResources(_currentResources, price);
        }

        public int GetResource(ResourceType resType) {
            return _currentResources[resType];
        }

        /// <summary>
        /// Intentionally empty: buying resources has no effect in this context.
        /// </summary>
        public void BuyResources(ResourcesCollection resources) {
        }

        public void DeltaResources(ResourcesCollection resources) {
            foreach (KeyValuePair<ResourceType, int> keyValuePair in resources) {
                DeltaResources(keyValuePair.Key, keyValuePair.Value);
            }
        }

        /// <summary>
        /// A positive value is capped at the room left below the maximum. A negative value passes
        /// unchanged and the result is floored at 0. With max 100 and current 90, +25 adds 10. With
        /// current 20, -30 gives 0. A zero change, including a full store, returns early without
        /// raising ResourceChanged.
        /// </summary>
        public void DeltaResources(ResourceType resourceType, int value) {
            if (value == 0) {
                return;
            }
            int opFree = _maxResources[resourceType];
            int current = _currentResources[resourceType];
            int num = Math.Min(value, opFree - current);
            if (num == 0) {
                return;
            }
            _currentResources[resourceType] = current + num;
            if (_currentResources[resourceType] < 0) {
                _currentResources[resourceType] = 0;
            }
            if (ResourceChanged != null) {
                ResourceChanged(resourceType, _currentResources[resourceType]);
            }
        }

        /// <summary>
        /// Queues the diamond shop to open after the return and then reloads the location. The
        /// callback is not used.
        /// </summary>
        public void OpenShop(Action callback) {
            Main.Instance.Session.BackToLocationExecutor.AddExecution(new Location.BackToLocationExecution.OpenShopExecution(CategoryType.DIAMOND_CATEGORY));
            ReturnToLocation();
        }

        /// <summary>
        /// True only when the max collection lists the type with a positive limit.
        /// </summary>
        public bool IsOwnerResourceAvailable(ResourceType resType) {
            return _maxResources.Contains(resType) && _maxResources[resType] > 0;
        }
    }
}
