/*
 * Supplies a travel dialog with its title, price, rewards, enemy slots and power, opponent data
 * and dialog callbacks, and starts the travel itself.
 */
using System.Collections.Generic;
using Sh.UnityUI.Dialogs.Components;
using UnityEngine;

namespace Sh.UnityUI.Dialogs
{
    public interface ITravelInfoController
    {
        string GetLocalizedTitle();
        
        ResourcesCollection GetTravelPrice();

        IList<Settings.Reward> GetRewardsList();

        void GoToTravel();

        IList<BaseRewardSlot> GenerateRewardSlots();
        /// <summary>
        /// Builds enemy slot objects from two prefabs, one for mobs and one for unit warriors.
        /// </summary>
        IList<GameObject> GenerateEnemiesSlots(
            EnemySlot mobPrefab, UnitWarriorSlot unitWarriorSlotPrefab);
        
        int CalculateEnemiesPower();

        /// <summary>
        /// Answers, for each resource type, whether its reward is skipped.
        /// </summary>
        bool IsSkipResourcesRewardNeeded(Settings.ResourceType resourceType);
        void CheckerCloseDialogCallback();
        void CheckerRestoreDialogCallback();
        bool ShowWarningsAboutSquadAndSpells();

        bool ContainsPvpEnemy();

        ServerInteraction.CharacterWithClanInfo GetOpponent();

        bool NeedShowEmptyRoomNavigations();

        /// <summary>
        /// Paired with RequestEnemyInfo below, whose Action parameter is named onEnemyInitialized.
        /// </summary>
        bool EnemyInfoInitialized();

        void RequestEnemyInfo(System.Action onEnemyInitialized);

        void Destroy();

        bool NeedShowAnimatedChest();

	    IList<ServerInteraction.RewardInfoFromDescription> GetBossRewardsList();
    }
}
