/*
 * Supplies the travel-info dialog for a portal level, taking the title, price, rewards and enemies
 * from the PortalLevel passed to the constructor. The reward list adds the level's additional
 * rewards while the level is not completed, and soul rewards get the portal's current soul
 * modifier when the slots are built. Bosses are listed ahead of ordinary mobs in the enemy slots.
 * The enemy power is read from the level rather than summed. Closing hides both the travel-info
 * dialog and the portal dialog. Restoring reopens the portal dialog and, if one is recorded, the
 * travel info of the last viewed portal level.
 */
using System.Collections.Generic;
using Sh.Portal;
using Sh.Settings;
using Sh.UnityUI.Dialogs.Components;
using Sh.UnityUI.Portal;
using UnityEngine;

namespace Sh.UnityUI.Dialogs
{
    public class PortalTravelInfoController : ITravelInfoController
    {
        private readonly PortalLevel _portalLevel;
        private readonly List<MobSettings> _bosses;
        private readonly List<MobSettings> _mobs;

        public PortalTravelInfoController(PortalLevel portalLevel)
        {
            _portalLevel = portalLevel;
            _bosses = portalLevel.BossesList;
            _mobs = portalLevel.MobsList;
        }

        public string GetLocalizedTitle()
        {
           return _portalLevel.LevelNameLocalized;
        }

        public ResourcesCollection GetTravelPrice()
        {
            return _portalLevel.Price;
        }

        public IList<Reward> GetRewardsList()
        {
            var rewards = new List<Reward>();
            // Additional rewards count only while the level is uncompleted, and they come first.
            // Example: 1 additional and 2 regular rewards give 3 entries, with the additional one
            // first; once the level is completed, only the 2 regular rewards are listed.
            if (!_portalLevel.IsCompleted)
                rewards.AddRange(_portalLevel.AdditionalRewards);
            rewards.AddRange(_portalLevel.Rewards);
            return rewards;
        }

        public void GoToTravel()
        {
            // With premium active, a BackFromPortalExecution is queued on the session's
            // back-to-location executor before loading starts. Without premium, nothing is queued.
            if (Main.Instance.Session.PremiumState.IsPremiumActive())
            {
                Main.Instance.Session.BackToLocationExecutor
                    .AddExecution(new Location.BackToLocationExecution.BackFromPortalExecution());
            }
            Main.Instance.SceneController.StartGoToBattle(LoadingTasksFactory.CreateGoToPortalLevelTask(_portalLevel.Level, _portalLevel.Price));
        }

        public IList<BaseRewardSlot> GenerateRewardSlots()
        {
            var rewards = RewardSlotGenerator.CreateRewards(GetRewardsList());
            // Applies the portal's current soul modifier to the SOUL reward slots. Slots of other
            // resource types are passed to the generator unchanged.
            RewardSlotGenerator.AddResourceMultiplier(rewards, ResourceType.SOUL,
                Main.Instance.Session.TravelMap.Portal.GetCurrentSoulModifier());
            return rewards;
        }

        public IList<GameObject> GenerateEnemiesSlots(EnemySlot mobPrefab, UnitWarriorSlot unitWarriorSlotPrefab)
        {
            var enemies = new List<GameObject>();

            // All bosses are added first and all mobs after them. Every slot is switched to the
            // portal skin in its description.
            foreach (MobSettings boss in _bosses)
            {
                EnemySlot slot = Object.Instantiate(mobPrefab);
                slot.SetEnemy(boss);
                slot.UsePortalSkinInDescription = true;
                enemies.Add(slot.gameObject);
            }

            foreach (MobSettings mob in _mobs)
            {
                EnemySlot slot = Object.Instantiate(mobPrefab);
                slot.SetEnemy(mob);
                slot.UsePortalSkinInDescription = true;
                enemies.Add(slot.gameObject);
            }

            return enemies;
        }

        public int CalculateEnemiesPower()
        {
            // Uses the level's precomputed MobsPower instead of summing the boss and mob settings.
            return _portalLevel.MobsPower;
        }

        public bool IsSkipResourcesRewardNeeded(ResourceType resourceType)
        {
            // SOUL rewards are never skipped. Any other type is skipped when the location's
            // resource maximum collection does not contain it.
            return resourceType != ResourceType.SOUL &&
                   !Game.Instance.Location.OurResources.Max.Contains(resourceType);
        }

        public void CheckerCloseDialogCallback()
        {
            Main.Instance.GuiManager.TryPerformActionOnActiveDialog<TravelInfoDialog>(dialog => { dialog.Hide(true); });
            // The portal dialog is hidden as well, so neither dialog stays open.
            Main.Instance.GuiManager.TryPerformActionOnActiveDialog<PortalDialog>(dialog => { dialog.Hide(true); });
        }

        public void CheckerRestoreDialogCallback()
        {
            // The portal dialog is shown first. The level's travel info is reopened only when
            // LastViewedPortalLevel is set.
            Main.Instance.GuiManager.ShowDialog<PortalDialog>();
            if (Main.Instance.Session.TravelMap.LastViewedPortalLevel != null)
            {
                Main.Instance.Session.TravelMap.Portal.TryShowTravelInfo(Main.Instance.Session.TravelMap.LastViewedPortalLevel);
            }
        }

        public bool ShowWarningsAboutSquadAndSpells()
        {
            return true;
        }

        public bool ContainsPvpEnemy()
        {
            return false;
        }

        public ServerInteraction.CharacterWithClanInfo GetOpponent()
        {
            return null;
        }
        
        public bool NeedShowEmptyRoomNavigations()
        {
            // Unlike the other controllers here, portal levels return false.
            return false;
        }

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

        public bool NeedShowAnimatedChest()
        {
            return false;
        }

        public IList<ServerInteraction.RewardInfoFromDescription> GetBossRewardsList()
        {
            // Portal levels have no boss rewards, so a call here logs an error and returns null.
            Sh.Utils.Log.Logger.Error("PortalTravelInfoController.GetBossRewardsList unexpected function call!");
            return null;
        }
    }
}
