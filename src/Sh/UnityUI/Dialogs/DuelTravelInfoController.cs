/*
 * Implements ITravelInfoController for a clan duel, reading everything from the
 * DuelBidInfoResponse given at construction. Price and rewards are empty collections, so
 * GenerateRewardSlots builds from an empty list. Enemy slots and enemy power both come from the
 * response's UnitsList. EnemyInfoInitialized answers true from the start, RequestEnemyInfo ignores
 * its callback, and the dialog callbacks and Destroy do nothing.
 */
using System;
using System.Collections.Generic;
using Sh.ServerInteraction;
using Sh.ServerInteraction.OfflineMode;
using Sh.Settings;
using Sh.UnityUI.Dialogs.Components;
using Sh.Units;
using Sh.Units.Power;
using UnityEngine;

namespace Sh.UnityUI.Dialogs
{
    /// <summary>
    /// Controller for a clan duel: the opponent and the squad the server sent for the duel; it
    /// costs nothing, gives no rewards, and going there runs the caller's start of the duel.
    /// </summary>
    public class DuelTravelInfoController : ITravelInfoController
    {
        private readonly DuelBidInfoResponse _info;
        private readonly Action _onGo;

        public DuelTravelInfoController(DuelBidInfoResponse info, Action onGo)
        {
            _info = info;
            _onGo = onGo;
        }

        public string GetLocalizedTitle()
        {
            // The title is the opponent character's name exactly as sent; no localization lookup
            // is made.
            return _info.Opponent.Character.Name;
        }

        public ResourcesCollection GetTravelPrice()
        {
            return new ResourcesCollection();
        }

        public IList<Reward> GetRewardsList()
        {
            return new List<Reward>();
        }

        public void GoToTravel()
        {
            _onGo();
        }

        public IList<BaseRewardSlot> GenerateRewardSlots()
        {
            // Built from GetRewardsList, which is always empty here.
            return RewardSlotGenerator.CreateRewards(GetRewardsList());
        }

        public IList<GameObject> GenerateEnemiesSlots(EnemySlot mobPrefab, UnitWarriorSlot unitWarriorSlotPrefab)
        {
            var enemies = new List<GameObject>();
            foreach (UnitEntry entry in _info.UnitsList)
            {
                // One new slot is made per unit entry. The slots are instantiated without a
                // parent, so placing and destroying them is up to the caller.
                UnitWarriorSlot slot = UnityEngine.Object.Instantiate(unitWarriorSlotPrefab);
                // Each entry is turned into a fake unit for display only, and the click handler
                // ignores clicks.
                slot.InitwithClickHandler(OfflineUnitGenerator.CreateFakeUnit(entry), false, false, unit => { });
                enemies.Add(slot.gameObject);
            }
            return enemies;
        }

        public int CalculateEnemiesPower()
        {
            // Uses the same unit list as GenerateEnemiesSlots, so the shown power matches the
            // shown slots.
            return PowerHelper.FromSquad(_info.UnitsList);
        }

        public bool IsSkipResourcesRewardNeeded(ResourceType resourceType)
        {
            return false;
        }

        public void CheckerCloseDialogCallback()
        {
        }

        public void CheckerRestoreDialogCallback()
        {
        }

        public bool ShowWarningsAboutSquadAndSpells()
        {
            return true;
        }

        public bool ContainsPvpEnemy()
        {
            // The enemy is always a player, the one GetOpponent returns.
            return true;
        }

        public CharacterWithClanInfo GetOpponent()
        {
            return _info.Opponent;
        }

        public bool NeedShowEmptyRoomNavigations()
        {
            return false;
        }

        public bool EnemyInfoInitialized()
        {
            return true;
        }

        public void RequestEnemyInfo(Action onEnemyInitialized)
        {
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
            // There are no boss rewards; this returns null rather than an empty list.
            return null;
        }
    }
}
