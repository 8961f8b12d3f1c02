/*
 * Serves as the shared base of PvE travel point controllers for the travel info dialog. The
 * constructor reads the point's mobs once from the session's PvE travel map, while rewards are
 * looked up again on each call. Subclasses supply the price, enemy power, chest, boss rewards and
 * room navigation flags. GoToTravel passes the price from GetTravelPrice into the loading task
 * that starts the battle. The checker callbacks hide the open travel info dialog and later reopen
 * the zone map at this point.
 */
using System.Collections.Generic;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UnityUI.Dialogs.Components;
using UnityEngine;

namespace Sh.UnityUI.Dialogs
{
    /// <summary>
    /// What travel points of the PvE map share: their mobs and rewards are the ones of the point's
    /// state in the last travel map response, and going there starts the travel point's battle.
    /// </summary>
    public abstract class AbstractTravelInfoController : ITravelInfoController
    {
        protected readonly TravelPoint _point;
        protected readonly int _zoneId;
        protected readonly IList<BattleObject> _mobs;

        protected AbstractTravelInfoController(TravelPoint point, int zoneId)
        {
            _point = point;
            _zoneId = zoneId;
            PointState state = Main.Instance.Session.TravelMap.PvE.GetPvePointByTravelPointId(point.Id);
            // A point missing from the PvE state gets an empty list, so GenerateEnemiesSlots then
            // yields no slots instead of failing.
            _mobs = state != null ? (IList<BattleObject>) state.MobsList : new List<BattleObject>();
        }

        public virtual string GetLocalizedTitle()
        {
            return Localization.Get(_point.Title);
        }

        public abstract ResourcesCollection GetTravelPrice();

        public virtual IList<Reward> GetRewardsList()
        {
            // Unlike _mobs, rewards are fetched from the session on every call rather than kept
            // from construction.
            return Main.Instance.Session.TravelMap.PvE.GetRewardsForPoint(_point.Id);
        }

        public virtual void GoToTravel()
        {
            // The price is asked from the subclass at the moment of travel and handed to the
            // loading task together with the point id.
            Main.Instance.SceneController.StartGoToBattle(LoadingTasksFactory.CreateGoToTravelPointTask(_point.Id, GetTravelPrice()));
        }

        public IList<BaseRewardSlot> GenerateRewardSlots()
        {
            return RewardSlotGenerator.CreateRewards(GetRewardsList());
        }

        public IList<GameObject> GenerateEnemiesSlots(EnemySlot mobPrefab, UnitWarriorSlot unitWarriorSlotPrefab)
        {
            var enemies = new List<GameObject>();
            // Each mob gets its own EnemySlot instance, created without a parent, so the caller
            // must place the returned objects; their order follows _mobs.
            foreach (BattleObject battleObject in _mobs)
            {
                EnemySlot slot = Object.Instantiate(mobPrefab);
                slot.SetEnemy(battleObject);
                enemies.Add(slot.gameObject);
            }
            return enemies;
        }

        public abstract int CalculateEnemiesPower();

        public bool IsSkipResourcesRewardNeeded(ResourceType resourceType)
        {
            // Returns true when the type is not among the location's maximum resources, so a type
            // that has no maximum entry is flagged to be skipped.
            return !Game.Instance.Location.OurResources.Max.Contains(resourceType);
        }

        public void CheckerCloseDialogCallback()
        {
            // Does nothing if the active dialog is not a TravelInfoDialog.
            Main.Instance.GuiManager.TryPerformActionOnActiveDialog<TravelInfoDialog>(dialog => { dialog.Hide(true); });
        }

        public void CheckerRestoreDialogCallback()
        {
            // Reopens the map at this point through the zone id passed at construction, which is
            // why _zoneId is kept.
            Main.Instance.Session.TravelMap.ShowZoneMapPoint(_zoneId, _point.Id);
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

        public abstract bool NeedShowEmptyRoomNavigations();

        /// <summary>
        /// The point's mobs come with the travel map, so nothing is requested.
        /// </summary>
        public bool EnemyInfoInitialized()
        {
            return true;
        }

        public void RequestEnemyInfo(System.Action onEnemyInitialized)
        {
        }

        public void Destroy()
        {
        }

        public abstract bool NeedShowAnimatedChest();

        public abstract IList<RewardInfoFromDescription> GetBossRewardsList();
    }
}
