/*
 * Supplies the travel-info dialog for a festival zone point. Its enemies come in one of three
 * forms: mob ids resolved to mob settings, a PvP opponent's unit entries, or generated battle
 * objects. The constructor gets the point's wrapper from the travel map, subscribes to its refresh
 * event, and builds the mob settings when mob ids exist; Destroy removes that subscription.
 * RequestEnemyInfo stores a callback and asks the wrapper to refresh, and the wrapper's refresh
 * event invokes the callback. The attack price, and the power of mob-id points, are looked up in
 * the festival zone settings by the player's current throne room grade.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.Festivals.TravelZone;
using Sh.ServerInteraction;
using Sh.ServerInteraction.OfflineMode;
using Sh.Settings;
using Sh.UnityUI.Dialogs.Components;
using Sh.Units;
using Sh.Units.Power;
using UnityEngine;

namespace Sh.UnityUI.Dialogs.TravelInfo
{
    public class FestivalTravelInfoController : ITravelInfoController
    {
        private readonly TravelPoint _point;
        private readonly int _zoneId;

        private readonly FestivalPointWrapper _festivalPoint;

        /// <summary>
        /// Stays null when the point had no mob ids at construction. Null makes the slot and power
        /// methods fall through to the opponent or generated-enemy data. It is built only in the
        /// constructor, so a later refresh does not rebuild it.
        /// </summary>
        private List<MobSettings> _mobs;
        /// <summary>
        /// Created on the first click on an opponent unit slot and reused for later clicks.
        /// </summary>
        private UnitInfoDialog _unitInfoDialog;
        /// <summary>
        /// Fake units built from the opponent's unit entries. The whole list is passed to the info
        /// dialog along with the clicked unit.
        /// </summary>
        private readonly List<Unit> _enemies = new List<Unit>();

        /// <summary>
        /// Set by RequestEnemyInfo and invoked by OnPointRefreshed. It is null until a request is
        /// made.
        /// </summary>
        private Action _onEnemyInitialized;

        public FestivalTravelInfoController(TravelPoint point, int zoneId)
        {
            _point = point;
            _zoneId = zoneId;
            _festivalPoint = Main.Instance.Session.TravelMap.FestivalZones.GetPoint(point.Id);
            // This subscription stays in place until Destroy removes it.
            _festivalPoint.OnPointWasRefreshed += OnPointRefreshed;
            if (_festivalPoint.MobIdsList.Count != 0)
                CreateMobs();
        }

        private void CreateMobs()
        {
            _mobs = new List<MobSettings>();
            foreach (int mobId in _festivalPoint.MobIdsList)
            {
                _mobs.Add(DataHelper.GetMobSettings(mobId));
            }
        }

        public string GetLocalizedTitle()
        {
            return Localization.Get(_point.Title);
        }

        public ResourcesCollection GetTravelPrice()
        {
            FestivalTravelZone zone = DataHelper.Festivals.GetFestivalTravelZone(_zoneId);
            ValueByThrone price =
                zone.AttackPricesList.FirstOrDefault(item => item.Throne == Main.Instance.Session.Owner.ThroneRoomGrade);
            if (price == null)
            {
                Sh.Utils.Log.Logger.Error("can't find festival point attack price for throne level " +
                                          Main.Instance.Session.Owner.ThroneRoomGrade);
                return new ResourcesCollection(ResourceType.FOOD, 0);
            }

            return new ResourcesCollection(ResourceType.FOOD, price.Value);
        }

        public IList<Reward> GetRewardsList()
        {
            return _festivalPoint.RewardsList;
        }

        public void GoToTravel()
        {
            // The price is looked up again here, so the task gets the price for the current throne
            // grade.
            Main.Instance.SceneController.StartGoToBattle(
                LoadingTasksFactory.CreateGoToFestivalTravelPointTask(_point.Id, GetTravelPrice()));
        }

        public IList<BaseRewardSlot> GenerateRewardSlots()
        {
            return RewardSlotGenerator.CreateRewards(GetRewardsList());
        }

        public IList<GameObject> GenerateEnemiesSlots(EnemySlot mobPrefab, UnitWarriorSlot unitWarriorSlotPrefab)
        {
            var enemies = new List<GameObject>();

            // Проверяем какие данные о мобах у нас есть и строим слоты в соответствии с тем какие из них есть
            if (_mobs != null)
            {
                // Sorts in place so bosses come first. SortMobs returns 0 for every other pair,
                // and List.Sort is not stable, so the order among non-bosses may change.
                _mobs.Sort(SortMobs);
                foreach (MobSettings mob in _mobs)
                {
                    EnemySlot slot = UnityEngine.Object.Instantiate(mobPrefab);
                    slot.SetEnemy(mob);
                    enemies.Add(slot.gameObject);
                }

                return enemies;
            }
            
            // A PvP opponent shows its units as warrior slots instead of enemy slots.
            if (_festivalPoint.Opponent != null)
            {
                foreach (UnitEntry u in _festivalPoint.UnitsList)
                {
                    _enemies.Add(OfflineUnitGenerator.CreateFakeUnit(u));
                }
                
                foreach (Unit enemy in _enemies)
                {
                    UnitWarriorSlot slot = UnityEngine.Object.Instantiate(unitWarriorSlotPrefab);
                    // A click opens the unit info dialog, or reuses the one already open, in
                    // view-only mode with the clicked unit and the full enemy list.
                    slot.InitwithClickHandler(enemy, false, false, u =>
                    {
                        if (_unitInfoDialog == null)
                            _unitInfoDialog = Main.Instance.GuiManager.ShowDialog<UnitInfoDialog>();
                        _unitInfoDialog.InitOnlyView(u, false, _enemies);
                    });
                    enemies.Add(slot.gameObject);
                }

                return enemies;
            }
            
            // ToList makes a new list, so sorting does not reorder the wrapper's own list.
            List<BattleObject> battleObjects = _festivalPoint.GeneratedEnemiesList.ToList();
            battleObjects.Sort(SortBattleObjects);
            foreach (BattleObject battleObject in battleObjects)
            {
                EnemySlot slot = UnityEngine.Object.Instantiate(mobPrefab);
                slot.SetEnemy(battleObject);
                enemies.Add(slot.gameObject);
            }
            return enemies;
        }

        private int SortBattleObjects(BattleObject a, BattleObject b)
        {
            // Resolves each battle object to its mob settings through the unit's SourceId, so the
            // boss-first rule can be applied.
            MobSettings mobA = DataHelper.GetMobSettings(a.Unit.SourceId);
            MobSettings mobB = DataHelper.GetMobSettings(b.Unit.SourceId);
            return SortMobs(mobA, mobB);
        }

        private static int SortMobs(MobSettings a, MobSettings b)
        {
            // Worked cases: a boss against a non-boss returns -1, so the boss sorts earlier; a
            // non-boss against a boss returns 1; two bosses, two non-bosses, or two mobs of the
            // same class return 0.
            if (a.BattleClass != b.BattleClass)
            {
                if (b.BattleClass == BattleClassType.MOBBOSS)
                    return 1;
                if (a.BattleClass == BattleClassType.MOBBOSS)
                    return -1;
            }

            return 0;
        }

        public int CalculateEnemiesPower()
        {
            // Sources are checked in this order: the opponent's unit entries are summed first,
            // then the throne-based power for mob-id points, then the sum over the generated
            // enemies.
            if (_festivalPoint.UnitsList.Count != 0)
                return _festivalPoint.UnitsList.Sum(PowerHelper.FromUnitEntry);

            if (_mobs != null)
            {
                var festivalSettings = DataHelper.Festivals.GetFestivalTravelZone(_zoneId);
                // Finds the waves entry for this point id, then its power for the current throne
                // grade. If either lookup fails, an error is logged and 0 is returned.
                MobWavesPoint point =
                    festivalSettings.EnemySettings.MobWavesPointsList.FirstOrDefault(
                        item => item.PointId == _festivalPoint.PointId);
                if (point != null)
                {
                    ValueByThrone powerSettings =
                        point.PointPowerByThroneList.FirstOrDefault(
                            item => item.Throne == Main.Instance.Session.Owner.ThroneRoomGrade);
                    if (powerSettings != null)
                        return powerSettings.Value;
                }

                Sh.Utils.Log.Logger.Error("Can't find power settings for festivalPoint with id  " +
                                          _festivalPoint.PointId);
                return 0;
            }

            return _festivalPoint.GeneratedEnemiesList.Sum(PowerHelper.FromMob);
        }

        public bool IsSkipResourcesRewardNeeded(ResourceType resourceType)
        {
            return !Game.Instance.Location.OurResources.Max.Contains(resourceType);
        }

        public void CheckerCloseDialogCallback()
        {
            Main.Instance.GuiManager.TryPerformActionOnActiveDialog<TravelInfoDialog>(
                dialog => { dialog.Hide(true); });
        }

        public void CheckerRestoreDialogCallback()
        {
            Main.Instance.Session.TravelMap.ShowZoneMapPoint(_zoneId, _point.Id);
        }

        public bool ShowWarningsAboutSquadAndSpells()
        {
            return true;
        }

        public bool ContainsPvpEnemy()
        {
            // A point counts as PvP exactly when the wrapper holds an opponent.
            return _festivalPoint.Opponent != null;
        }

        public CharacterWithClanInfo GetOpponent()
        {
            return _festivalPoint.Opponent;
        }

        public bool NeedShowEmptyRoomNavigations()
        {
            return true;
        }

        public bool EnemyInfoInitialized()
        {
            return _festivalPoint.EnemiesInitialized;
        }

        public void RequestEnemyInfo(Action onEnemyInitialized)
        {
            // A later request replaces any earlier callback, so only the latest one is invoked.
            _onEnemyInitialized = onEnemyInitialized;
            _festivalPoint.RequestForRefresh();
        }

        public void Destroy()
        {
            // Unsubscribes so that later refreshes of the wrapper no longer reach this controller.
            _festivalPoint.OnPointWasRefreshed -= OnPointRefreshed;
        }

        public bool NeedShowAnimatedChest()
        {
            return false;
        }

        public IList<RewardInfoFromDescription> GetBossRewardsList()
        {
            Sh.Utils.Log.Logger.Error("FestivalTravelInfoController.GetBossRewardsList unexpected function call!");
            return null;
        }

        public void OnPointRefreshed()
        {
            // A refresh that arrives before any request finds no callback and does nothing.
            _onEnemyInitialized?.Invoke();
        }
    }
}
