/*
 * Applies Reward objects to the player's location and session, and plays fly-to-button animations
 * for some of them. Each reward's Type picks a handler from one of two static tables:
 * RewardTypeToGiver applies the reward and RewardTypeToEffect plays its visual. Each handler reads
 * its own payload from the reward through GetExtension. The public Give overloads all run through
 * one private Give, which walks the list between ItemStorage.LockChangedEvent and
 * UnlockChangedEvent and passes a skipCheck flag on to each giver. Effect playback is a separate
 * call and runs only while the location state has RewardAnimationEnabled set.
 */
using System.Collections.Generic;
using Sh.Settings;
using Sh.UI;
using Sh.UnityUI;
using Sh.UnityUI.Inventory;
using Sh.UnityUI.Screens;
using UnityEngine;
using System.Linq;
using Sh.ServerInteraction;
using Sh.Storage;
using Sh.Utils;
using Log = Sh.Utils.Log;

namespace Sh
{
    public static class RewardsManager
    {
        /// <summary>
        /// Signature shared by every giver. Of the givers shown, only GiveResourceReward reads
        /// skipCheck; the others ignore it.
        /// </summary>
        private delegate void ResourceGiverDelegate(Reward reward, bool skipCheck);

        /// <summary>
        /// Dispatch table for Give. Every type passed to Give must have an entry here, because Give
        /// uses the indexer and a missing key throws KeyNotFoundException. UNIT, CLAN_GIFT and
        /// CARD_PACK map to empty lambdas, so they are accepted but change nothing. RANDOM_VISUAL
        /// only logs an error.
        /// </summary>
        private static readonly Dictionary<Reward.Types.Type, ResourceGiverDelegate> RewardTypeToGiver = new Dictionary
            <Reward.Types.Type, ResourceGiverDelegate>
            {
                {Reward.Types.Type.EQUIPMENT_REWARD, GiveEquipmentReward},
                {Reward.Types.Type.RESOURCES_REWARD, GiveResourceReward},
                {Reward.Types.Type.UNIT_REWARD, (Reward reward, bool skipCheck) => { }},
                {Reward.Types.Type.HAPPINESS_REWARD, GiveHappinessReward},
                {Reward.Types.Type.CHEST_REWARD, GiveChestReward},
                {Reward.Types.Type.EXPERIENCE_REWARD, GiveExperienceReward},
                {Reward.Types.Type.CRAFT_PIECE_REWARD, GiveCraftPieceReward},
                {Reward.Types.Type.ANIMAL_REWARD, GiveAnimalReward},
                {Reward.Types.Type.WORKER_REWARD, GiveWorkerReward},
                {Reward.Types.Type.PREMIUM_REWARD, GivePremiumReward},
                {Reward.Types.Type.AUTOCLICKER_REWARD, GiveAutoClickerReward},
                {Reward.Types.Type.SOUL_MODIFIER_REWARD, GiveSoulModifierReward},
                {Reward.Types.Type.TROPHY_PEDESTAL_REWARD, GiveTrophyPedestalReward},
                {Reward.Types.Type.EQUIPMENT_VIEW_REWARD, GiveEquipmentViewReward},
                {Reward.Types.Type.GEMSTONE_REWARD, GiveGemstoneReward},
                {Reward.Types.Type.CASTLE_CUSTOMIZE_REWARD, GiveCastleCustomizeReward},
                {Reward.Types.Type.SPELL_REWARD, GiveSpellReward},
                {Reward.Types.Type.DAILY_QUEST_POINTS, GiveDailyQuestPointsReward},
                {Reward.Types.Type.CLAN_GIFT_REWARD, (reward, b) => {}},
                {Reward.Types.Type.RUNE_REWARD, GiveRuneReward},
                {Reward.Types.Type.CARD_PACK_REWARD, (reward, b) => {}},
                {Reward.Types.Type.RANDOM_VISUAL_REWARD, (reward, b) => { Log.Logger.Error("Random equipment reward can not be given!"); }},
                {Reward.Types.Type.COLLECTORS_PASS_REWARD, GiveCollectorsPassReward},
                {Reward.Types.Type.VOTING_REWARD, GiveVotingReward},
                {Reward.Types.Type.PRESENT, GivePresentsReward},
            };
        
        /// <summary>
        /// parentGui is null when the handler is reached through PlayEffects and is the caller's
        /// object when reached through PlayEffectsOnGui.
        /// </summary>
        private delegate void EffectPlayerDelegate(GameObject end, Reward reward, GameObject parentGui);
        /// <summary>
        /// Only these five types have visuals. Both effect entry points use ContainsKey first, so
        /// any other type is skipped without error.
        /// </summary>
        private static readonly Dictionary<Reward.Types.Type, EffectPlayerDelegate> RewardTypeToEffect = new Dictionary<Reward.Types.Type, EffectPlayerDelegate>
        {
            { Reward.Types.Type.RESOURCES_REWARD, PlayResourceEffects},
            { Reward.Types.Type.HAPPINESS_REWARD, PlayHappinessEffects},
            { Reward.Types.Type.CHEST_REWARD, PlayChestEfects},
            { Reward.Types.Type.EQUIPMENT_REWARD, PlayEquipmentEffects},
            { Reward.Types.Type.CLAN_GIFT_REWARD, PlayClanGiftEffects},
        };
        
        private static void GiveSpellReward(Reward reward, bool skipcheck)
        {
            // The spell id comes from the extension payload. A missing spell is logged and skipped
            // rather than thrown, so the rest of the batch continues.
            var spellReward = reward.GetExtension(SpellReward.Ext);
            var spell = DataHelper.Spells.GetSpellProvider(spellReward.SpellId);
            if (spell == null)
            {
                Log.Logger.ErrorFormat("RewardsManager.GiveSpellReward: spell == null (id={0})", spellReward.SpellId);
                return;
            }
            spell.AddToStorage(spellReward.Count);
        }
        
        /// <summary>
        /// Wraps a resource bundle as a RESOURCES_REWARD, with the payload stored under
        /// ResourcesReward.Ext. This is the key that GiveResourceReward, EnoughCapacity and
        /// PlayResourceEffects read back.
        /// </summary>
        public static Reward CreateResourceReward(Sh.Settings.Resources resources)
        {
            var rs = new ResourcesReward(resources);
            var reward = new Reward(Reward.Types.Type.RESOURCES_REWARD);
            reward.SetExtension(ResourcesReward.Ext, rs);
            return reward;
        }

        /// <summary>
        /// Builds a CHEST_REWARD carrying only the chest id. The extension's Amount is whatever the
        /// ChestReward constructor sets; GiveChestReward passes it on to GiveChest.
        /// </summary>
        public static Reward CreateChestReward(int chestId)
        {
            var cr = new ChestReward(chestId);
            var reward = new Reward(Reward.Types.Type.CHEST_REWARD);
            reward.SetExtension(ChestReward.Ext, cr);
            return reward;
        }

        /// <summary>
        /// Plays effects with no GUI parent. It returns early on a null list, a missing Game or
        /// Location, or when reward animation is disabled for the location.
        /// </summary>
        public static void PlayEffects(GameObject end, IList<Reward> rewards)
        {
            if (rewards == null || Game.Instance == null || Game.Instance.Location == null || !Game.Instance.Location.GetState().RewardAnimationEnabled)
            {
                return;
            }
            foreach (var reward in rewards)
            {
                if (RewardTypeToEffect.ContainsKey(reward.Type))
                {
                    RewardTypeToEffect[reward.Type].Invoke(end, reward, null);
                }
            }   
        }

        /// <summary>
        /// Same guards and dispatch as PlayEffects, but forwards parentGui so the flights can be
        /// drawn under a given GUI object.
        /// </summary>
        public static void PlayEffectsOnGui(GameObject end, IList<Reward> rewards, GameObject parentGui)
        {
            if (rewards == null || Game.Instance == null || Game.Instance.Location == null || !Game.Instance.Location.GetState().RewardAnimationEnabled)
            {
                return;
            }
            foreach (var reward in rewards)
            {
                if (RewardTypeToEffect.ContainsKey(reward.Type))
                {
                    RewardTypeToEffect[reward.Type].Invoke(end, reward, parentGui);
                }
            }  
        }
        
        /// <summary>
        /// A null list is a no-op. All givers for the batch run between LockChangedEvent and
        /// UnlockChangedEvent, in list order.
        /// </summary>
        private static void Give(IEnumerable<Reward> rewards, bool skipCheck)
        {
            if (rewards == null)
            {
                return;
            }
            ItemStorage.LockChangedEvent();
            foreach (var reward in rewards)
            {
                RewardTypeToGiver[reward.Type].Invoke(reward, skipCheck);
            }
            ItemStorage.UnlockChangedEvent();
        }
        
        /// <summary>
        /// Public entry that keeps capacity checks, so resource rewards that do not fit are
        /// dropped.
        /// </summary>
        public static void Give(IEnumerable<Reward> rewards)
        {
            Give(rewards, false);
        }

        /// <summary>
        /// Skips the capacity check in GiveResourceReward, so resources are applied even when
        /// storage lacks room.
        /// </summary>
        public static void GiveWithoutCheck(IEnumerable<Reward> rewards)
        {
            Give(rewards, true);
        }

        /// <summary>
        /// Wraps a single reward in a one-item list so it goes through the same locked batch path.
        /// </summary>
        public static void GiveWithoutCheck(Reward reward)
        {
            var list = new List<Reward>();
            list.Add(reward);
            GiveWithoutCheck(list);
        }
        
        /// <summary>
        /// Sums only the RESOURCES_REWARD entries into one collection and checks the total against
        /// storage. For example, two rewards of 50 gold each are tested as 100 gold together. Other
        /// reward types do not affect the result, and an empty list checks an empty collection.
        /// </summary>
        public static bool EnoughCapacity(IEnumerable<Reward> rewards)
        {
            var allResources = new ResourcesCollection();
            foreach (var reward in rewards)
            {
                if (reward.Type == Reward.Types.Type.RESOURCES_REWARD)
                {
                    var resourcesData = reward.GetExtension(ResourcesReward.Ext);
                    allResources += ResourcesCollection.CreateFromData(resourcesData.Resources);
                }
            }
            return Game.Instance.Location.OurResources.HasEnoughPlaceForAllResources(allResources);
        }

        private static void GiveEquipmentReward(Reward reward, bool skipCheck)
        {
            var rewardData = reward.GetExtension(EquipmentReward.Ext);
            // Equipment is always added as a single item (count 1), whatever the reward holds.
            var equipment = StoredItemFactory.CreateEquipmentCandidate(rewardData.Equipment, 1);
            Log.Logger.LogFormat("[STORAGE_OPERATION] ADD (GiveEquipmentReward) item {0}, index {1}", equipment.GetItemId(), equipment.Index);
            Game.Instance.Location.Storage.Add(equipment);
        }

        private static void PlayResourceEffects(GameObject end, Reward reward, GameObject parentGui)
        {
            var rewardData = reward.GetExtension(ResourcesReward.Ext);
            // Starts one flight per resource entry. Diamonds also get floating text, e.g. a value
            // of 5 shows "+5" in the diamond colour from ColorUtils.ResourceColors.
            foreach (var resource in rewardData.Resources.ValuesList)
            {
                if (resource.Type == ResourceType.DIAMOND)
                {
                    CollectedResourcesFlight.ShowFlyingTextOnTransform(end.transform, string.Format("+{0}", resource.Value),ColorUtils.ResourceColors[resource.Type]);
                }
                CollectedResourcesFlight.Start(end, resource.Type, resource.Value, parentGui);
            }
        }

        private static void PlayHappinessEffects(GameObject end, Reward reward, GameObject parentGui)
        {
            var rewardData = reward.GetExtension(HappinessReward.Ext);
            // Happiness has no ResourceType, so null is passed as the type and the delta as the
            // amount.
            CollectedResourcesFlight.Start(end, null, rewardData.DeltaHappiness, parentGui);
        }

        private static void PlayChestEfects(GameObject end, Reward reward, GameObject parentGui)
        {
            // The flight target is the Storage context button on MainScreen. With no MainScreen,
            // or no such button, nothing plays.
            if (!Main.Instance.ScreenManager.HasScreen<MainScreen>())
            {
                return;
            }
            var cb = Main.Instance.ScreenManager.GetScreen<MainScreen>().GetContextButton(ButtonType.Storage);
            if (cb == null)
            {
                return;
            }
            var rewardData = reward.GetExtension(ChestReward.Ext);
            var chest = DataHelper.Chests.GetChest(rewardData.ChestId);
            var sprite = chest.GetIcon();
            // The end point is the button rect's centre converted to world space, so the sprite
            // flies from the reward object to the middle of the button.
            var endRect = cb.Value.button.GetComponent<RectTransform>();
            var endPos = endRect.TransformPoint(endRect.rect.center);
            Game.Instance.TryToPlayEffectWithSprite(end.transform.position, endPos, sprite, parentGui, Color.white);
        }

        private static void PlayEquipmentEffects(GameObject end, Reward reward, GameObject parentGui)
        {
            if (!Main.Instance.ScreenManager.HasScreen<MainScreen>())
            {
                return;
            }
            var cb = Main.Instance.ScreenManager.GetScreen<MainScreen>().GetContextButton(ButtonType.Storage);
            if (cb == null)
            {
                return;
            }
            var rewardData = reward.GetExtension(EquipmentReward.Ext);
            // An equipment reward with no Equipment payload has no tier to draw, so no effect
            // plays.
            if (rewardData.Equipment == null)
            {
                return;
            }
            var tier = DataHelper.EquipmentData.GetEquipmentTier(rewardData.Equipment.TierId);
            Color color;
            // The tier's SkinColor is stored without '#', so it is prefixed before parsing. For
            // example, "FF8800" becomes "#FF8800" (orange). If parsing fails, the colour falls
            // back to white.
            if (!ColorUtility.TryParseHtmlString("#" + tier.SkinColor, out color))
            {
                color = Color.white;
            }
            var sprite = Main.Instance.ResourcesManager.Icons.Get(
                DataHelper.EquipmentData.GetEquipmentTier(rewardData.Equipment.TierId).Icon);
            var endRect = cb.Value.button.GetComponent<RectTransform>();
            var endPos = endRect.TransformPoint(endRect.rect.center);
            Game.Instance.TryToPlayEffectWithSprite(end.transform.position, endPos, sprite, parentGui, color);
        }

        private static void PlayClanGiftEffects(GameObject end, Reward reward, GameObject parentGui)
        {
            if (!Main.Instance.ScreenManager.HasScreen<MainScreen>())
            {
                return;
            }
            // The clan gift flies to the Chat button, and only when the player is in a clan.
            if (!Main.Instance.Session.ClanManager.IsPlayerInClan())
            {
                return;
            }
            var cb = Main.Instance.ScreenManager.GetScreen<MainScreen>().GetContextButton(ButtonType.Chat);
            if (cb == null)
            {
                return;
            }
            var sprite = Main.Instance.SpriteStorages.SmallRewardIcons.GetSprite("clanGiftIcon");
            var endRect = cb.Value.button.GetComponent<RectTransform>();
            var endPos = endRect.TransformPoint(endRect.rect.center);
            Game.Instance.TryToPlayEffectWithSprite(end.transform.position, endPos, sprite, parentGui, Color.white);
        }

        private static void GiveResourceReward(Reward reward, bool skipCheck)
        {
            var rewardData = reward.GetExtension(ResourcesReward.Ext);
            ResourcesCollection col = ResourcesCollection.CreateFromData(rewardData.Resources);
            // With checks on, a bundle that does not fully fit is skipped as a whole; nothing is
            // partly added. DeltaResources then applies the whole collection at once.
            if (!skipCheck && !Game.Instance.Location.OurResources.HasEnoughPlaceForAllResources(col))
            {
                return;
            }
            Game.Instance.Location.OurResources.DeltaResources(col);
        }

        private static void GiveHappinessReward(Reward reward, bool skipCheck)
        {
            // The extension is read before the Game.Instance check. A null Game is logged and the
            // happiness change is skipped.
            var rewardData = reward.GetExtension(HappinessReward.Ext);
            if (Game.Instance == null)
            {
                Log.Logger.Error("Game.Instance is null");
                return;
            }
            Game.Instance.Location.Happiness.DeltaCurrent(rewardData.DeltaHappiness);
        }

        private static void GiveChestReward(Reward reward, bool skipCheck)
        {
            var rewardData = reward.GetExtension(ChestReward.Ext);
            // The amount and chest id come from the reward payload; "GiveChestReward" is the
            // reason text written to the storage log.
            GiveChest(rewardData.ChestId, rewardData.Amount, "GiveChestReward");
        }

        /// <summary>
        /// GiveChest returns nothing, so the chest is looked up again in storage by id. The first
        /// matching stored chest is sent to OpenChestCommand with a null second argument.
        /// </summary>
        public static void GiveChestAndOpenImmediately(int chestId, string reason)
        {
            GiveChest(chestId, 1, reason);
            var chest = Game.Instance.Location.Storage.Chests.FirstOrDefault(element => element.GetItemId() == chestId);
            OpenChestCommand.Send(chest, null);
        }

        public static void GiveChest(int chestId, int amount, string reason)
        {
            var chest = DataHelper.Chests.GetChest(chestId);
            var storedChest = StoredItemFactory.CreateChestCandidate(chest, amount);
            // The location check only logs; the chest is still added to the current location's
            // storage afterwards.
            if (!Game.IsOurNormalLocation())
            {
                Log.Logger.Error("RewardsManager.GiveChest not our location");
            }
            // The reason string tags the log line so storage additions can be traced back to their
            // caller.
            Log.Logger.LogFormat("[STORAGE_OPERATION] ADD ({0}) item {1}, index {2}", reason, storedChest.GetItemId(), storedChest.Index);
            Game.Instance.Location.Storage.Add(storedChest);
        }
        
        private static void GiveExperienceReward(Reward reward, bool skipCheck)
        {
            var rewardData = reward.GetExtension(ExperienceReward.Ext);
            Game.Instance.Location.LevelManager.AddExperience(rewardData.Experience);
        }
        
        private static void GiveCraftPieceReward(Reward reward, bool skipCheck)
        {
            var rewardData = reward.GetExtension(CraftPieceReward.Ext);
            var genericItem = DataHelper.Craft.GetCraftPiece(rewardData.CraftPieceId);
            // The stack size is taken from the reward's Count, so one storage add can hold many
            // pieces.
            var storedEquipment = StoredItemFactory.CreateCraftPieceCandidate(genericItem, rewardData.Count);
            Log.Logger.LogFormat("[STORAGE_OPERATION] ADD (GiveCraftPieceReward) item {0}, index {1}", storedEquipment.GetItemId(), storedEquipment.Index);
            Game.Instance.Location.Storage.Add(storedEquipment);
        }
        
        private static void GiveCastleCustomizeReward(Reward reward, bool skipcheck)
        {
            var rewardData = reward.GetExtension(CastleCustomizeReward.Ext);
            // Unlocks one customization item by its category and item id. No storage entry is
            // created.
            Game.Instance.Location.CustomizeCastleManager.SetItemUnlocked(rewardData.Item.CategoryType, rewardData.Item.ItemId);
        }

        private static void GiveGemstoneReward(Reward reward, bool skipCheck)
        {
            var rewardData = reward.GetExtension(GemstoneReward.Ext);
            // The gemstone payload goes straight to the factory together with the reward's Count,
            // with no catalogue lookup.
            var storedGemstone = StoredItemFactory.CreateGemstoneCandidate(rewardData.Gemstone, rewardData.Count);
            Game.Instance.Location.Storage.Add(storedGemstone);
        }

        private static void GiveAnimalReward(Reward reward, bool skipCheck)
        {
            var rewardData = reward.GetExtension(AnimalReward.Ext);
            Game.Instance.Location.Animals.AddNewAnimal(rewardData.AnimalId);
        }
        
        /// <summary>
        /// The payload is not read; each WORKER_REWARD adds exactly one worker.
        /// </summary>
        private static void GiveWorkerReward(Reward reward, bool skipcheck)
        {
            Game.Instance.Location.AddWorker();
        }

        private static void GivePremiumReward(Reward reward, bool skipCheck)
        {
            // The new end time is remaining time plus server time plus the granted duration. For
            // example, 100 + 1000 + 50 gives 1150, which is passed to AddFromPremiumAccount with
            // the premium id.
            var rewardData = reward.GetExtension(PremiumReward.Ext);
            // add time to 'end from premium'
            int timeToEndSum = Main.Instance.Session.PremiumState.GetTimeToEnd() + GameTime.ServerTime + rewardData.Duration;
            Main.Instance.Session.Features.AddFromPremiumAccount(rewardData.PremiumId, timeToEndSum, true);
        }

        private static void GiveAutoClickerReward(Reward reward, bool skipCheck)
        {
            var rewardData = reward.GetExtension(AutoClickerReward.Ext);
            // The auto clicker is added by id together with its working time in seconds from the
            // payload.
            Game.Instance.Location.AutoClickers.Add(rewardData.AutoClickerId, rewardData.WorkingSeconds);
        }

        private static void GiveSoulModifierReward(Reward reward, bool skipCheck)
        {
            // The reward payload is not read; the soul modifier is always set to the same fixed
            // value.
            Main.Instance.Session.TravelMap.Portal.SetCurrenSoulModifier(3);
        }

        private static void GiveTrophyPedestalReward(Reward reward, bool skipCheck)
        {
            var rewardData = reward.GetExtension(TrophyRoomPedestalReward.Ext);
            // Opens the pedestal named in the payload through TrophyManager's forced path.
            Game.Instance.Location.TrophyManager.ForceOpenPedestal(rewardData.PedestalId);
        }

        private static void GiveEquipmentViewReward(Reward reward, bool skipCheck)
        {
            // The view is resolved from the catalogue by ViewId and stored as one item.
            EquipmentView equipmentView = DataHelper.EquipmentData.GetEquipmentView(reward.GetExtension(EquipmentViewReward.Ext).ViewId);
            StoredEquipmentView storedEquipmentView = StoredItemFactory.CreateEquipmentViewCandidate(equipmentView, 1);
            Game.Instance.Location.Storage.Add(storedEquipmentView);
        }
        
        private static void GiveDailyQuestPointsReward(Reward reward, bool skipCheck)
        {
            int points = reward.GetExtension(DailyQuestPointsReward.Ext).QuestPoints;
            // Quest points from the payload are added to the daily quest counter.
            Game.Instance.Location.Quests.DailyQuests.AddCurrentPoints(points);
        }

        private static void GiveRuneReward(Reward reward, bool skipCheck)
        {
            var rewardData = reward.GetExtension(RuneReward.Ext);
            // The rune is looked up by id, and its stack size comes from the reward's Count.
            var rune = DataHelper.Runes.GetRune(rewardData.RuneId);
            var storedItem = StoredItemFactory.CreateRuneCandidate(rune, rewardData.Count);
            Game.Instance.Location.Storage.Add(storedItem);
        }

        private static void GiveCollectorsPassReward(Reward reward, bool skipCheck)
        {
            var rewardData = reward.GetExtension(CollectorPassReward.Ext);
            var collectionSet = Main.Instance.Session.Collections.GetCollectionSet(rewardData.CollectionSetId);
            // A set id unknown to the session is logged and skipped. Otherwise the set's
            // collector's pass is enabled.
            if (collectionSet == null)
            {
                Log.Logger.Error("RewardsManager.GiveCollectorsPassReward no collection for given set");
                return;
            }
            collectionSet.GetCollectorsPass().EnableFromReward();
        }

        private static void GiveVotingReward(Reward reward, bool skipCheck)
        {
            var rewardData = reward.GetExtension(VotingReward.Ext);
            // The whole VotingReward payload is handed to the vote manager unchanged.
            Main.Instance.Session.Vote.AddVotingFromReward(rewardData);
        }
        
        private static void GivePresentsReward(Reward reward, bool skipCheck)
        {
            // Presents are ignored, with no log, outside the player's own normal location.
            if (Game.IsNotOurNormalLocation())
            {
                return;
            }
            var rewardData = reward.GetExtension(PresentReward.Ext);
            var present = DataHelper.Presents.GetPresent(rewardData.PresentId);
            if (present == null)
            {
                Log.Logger.ErrorFormat("RewardsManager.GivePresentsReward ({0}): present == null", rewardData.PresentId);
                return;
            }
            // Adds one reserved present per unit of Count; for example, Count 3 adds three, and
            // Count 0 adds none.
            for (int i = 0; i < rewardData.Count; i++)
            {
                Main.Instance.Session.Presents.AddReservedPresentInRuntime(present);
            }
        }
    }
}
