/*
 * Supplies the travel-info dialog with the data for an invasion point on the travel map, and
 * starts the battle trip to that point. The constructor looks up the point's mobs and rewards in
 * the location's invasion data and computes a food travel price once; later calls return these
 * stored values instead of querying again. The mob list is used both to build the enemy slots and
 * to total the enemy power. Invasion enemies need no server request, so the enemy-info hooks do
 * nothing or report that the info is ready.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UnityUI.Dialogs.Components;
using Sh.Units.Power;
using UnityEngine;

namespace Sh.UnityUI.Dialogs
{
    public class InvasionTravelInfoController : ITravelInfoController
    {
        private readonly TravelPoint _point;
        private readonly IList<BattleObject> _mobs;
        private readonly IList<Reward> _rewards;
        private readonly ResourcesCollection _travelPrice;
        /// <summary>
        /// Used only by CheckerRestoreDialogCallback, to reopen this point on the zone map.
        /// </summary>
        private readonly int _currentZoneId;

        public InvasionTravelInfoController(TravelPoint point, int zoneId)
        {
            _point = point;
            _currentZoneId = zoneId;

            _mobs = Game.Instance.Location.Invasions.GetMobsForPoint(_point.Id);
            _rewards = Game.Instance.Location.Invasions.GetRewardsForPoint(_point.Id);
            // The price is computed once, here, so GetTravelPrice keeps returning the value from
            // construction time.
            _travelPrice = new ResourcesCollection(ResourceType.FOOD, Main.Instance.Session.TravelMap.GetTravelPrice(_point));
        }
        
        public string GetLocalizedTitle()
        {
            return Localization.Get("LID.Invasion.TravelPoint");        
        }

        public ResourcesCollection GetTravelPrice()
        {
            return _travelPrice;
        }

        public IList<Reward> GetRewardsList()
        {
            return _rewards;
        }

        public void GoToTravel()
        {
            // The loading task is given the same stored price that the dialog displays.
            Main.Instance.SceneController.StartGoToBattle(LoadingTasksFactory.CreateGoToTravelPointTask(_point.Id, GetTravelPrice()));
        }

        public IList<BaseRewardSlot> GenerateRewardSlots()
        {
            return RewardSlotGenerator.CreateRewards(GetRewardsList());
        }

        public IList<GameObject> GenerateEnemiesSlots(EnemySlot mobPrefab, UnitWarriorSlot unitWarriorSlotPrefab)
        {
            var enemies = new List<GameObject>();

            // Each mob gets its own instantiated slot. The unit warrior prefab is not used for
            // invasion enemies.
            foreach (BattleObject battleObject in _mobs)
            {
                EnemySlot slot = Object.Instantiate(mobPrefab);
                slot.SetEnemy(battleObject);
                enemies.Add(slot.gameObject);
            }
            return enemies;
        }

        public int CalculateEnemiesPower()
        {
            // Adds up PowerHelper.FromMob over every mob. An empty mob list gives 0.
            return _mobs.Sum(PowerHelper.FromMob);
        }

        public bool IsSkipResourcesRewardNeeded(ResourceType resourceType)
        {
            // A resource reward is skipped when the location's resource maximum collection has no
            // entry for that type.
            return !Game.Instance.Location.OurResources.Max.Contains(resourceType);
        }

        public void CheckerCloseDialogCallback()
        {
            // Hides the travel-info dialog only if it is the active dialog. Otherwise nothing
            // happens.
            Main.Instance.GuiManager.TryPerformActionOnActiveDialog<TravelInfoDialog>(dialog => { dialog.Hide(true); });
        }

        public void CheckerRestoreDialogCallback()
        {
            Main.Instance.Session.TravelMap.ShowZoneMapPoint(_currentZoneId, _point.Id);
        }

        public bool ShowWarningsAboutSquadAndSpells()
        {
            return true;
        }

        public bool ContainsPvpEnemy()
        {
            return false;
        }

        public CharacterWithClanInfo GetOpponent()
        {
            return null;
        }

        public bool NeedShowEmptyRoomNavigations()
        {
            return true;
        }

        public bool EnemyInfoInitialized()
        {
            return true;
        }

        public void RequestEnemyInfo(System.Action onEnemyInitialized)
        {
            // For Invasions we don't have to initialize enemies
        }

        public void Destroy()
        {
        }

        public bool NeedShowAnimatedChest()
        {
            return false;
        }

        public IList<RewardInfoFromDescription> GetBossRewardsList()
        {
            // Invasion points have no boss rewards, so a call here logs an error and returns null.
            Sh.Utils.Log.Logger.Error("InvasionTravelInfoController.GetBossRewardsList unexpected function call!");
            return null;
        }
    }
}
