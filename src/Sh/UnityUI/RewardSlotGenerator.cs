/*
 * Turns server rewards, lottery prizes and commander path nodes into instantiated reward slot
 * objects. CreateBuilders first turns a reward into one or more builders, and TryMergeBuilders
 * folds them into a shared list. Each builder's reward type and the options' slot type then pick a
 * prefab from Main.Instance.SpriteStorages.RewardSlotCollection, which is instantiated, given the
 * options and then the builder. The premium path wraps every builder in PremiumSlotBuilder first.
 * The multiplier helpers work on a finished slot list: they either add a bonus slot after a
 * matching resource slot or divide its value back down.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.Lottery;
using Sh.Settings;
using Sh.UnityUI.Dialogs.Components;

namespace Sh.UnityUI
{
    public static class RewardSlotGenerator
    {
        /// <summary>
        /// Maps the flag to a back resource, true giving Receive and false NotReceived, and leaves
        /// the other options at SlotVisualOptions.Default.
        /// </summary>
        public static List<BaseRewardSlot> CreateRewards(IList<Settings.Reward> rewards, bool received = false)
        {
            return CreateRewards(rewards, SlotVisualOptions.Default.SetBackResource(received ? SlotBackResource.Receive : SlotBackResource.NotReceived));
        }

        public static List<BaseRewardSlot> CreateRewards(IList<Settings.Reward> rewards, SlotVisualOptions options)
        {
            // Builders are merged before any object is instantiated, so there can be fewer slots
            // than rewards.
            IList<IRewardSlotBuilder> builders = CreateRewardBuilders(rewards);
            
            return CreateRewardSlots(builders, options);
        }

        /// <summary>
        /// Uses only the first builder, so a resources reward holding several resource kinds shows
        /// just the first kind.
        /// </summary>
        public static BaseRewardSlot CreateReward(Settings.Reward reward, SlotVisualOptions options)
        {
            IRewardSlotBuilder builder = CreateBuilders(reward).First();
            return CreateSlot(builder, options);
        }
        
        /// <summary>
        /// Each builder is wrapped in PremiumSlotBuilder with isPremiumActive. Setting SlotType to
        /// PremiumSlot makes prefabs come from the premium array first.
        /// </summary>
        public static List<BaseRewardSlot> CreatePremiumRewards(IList<Settings.Reward> rewards, bool received, bool isPremiumActive)
        {
            IList<IRewardSlotBuilder> builders = CreatePremiumRewardBuilders(rewards, isPremiumActive);
            var options = SlotVisualOptions.Default.SetBackResource(received ? SlotBackResource.Receive : SlotBackResource.NotReceived).SetSlotType(
                RewardSlotCollection.RewardSlotType.PremiumSlot);
            return CreateRewardSlots(builders, options);
        }
        
        /// <summary>
        /// Builders whose prefab is missing yield null and are skipped, so the list can be shorter
        /// than the builders and indexes need not line up with them.
        /// </summary>
        private static List<BaseRewardSlot> CreateRewardSlots(IList<IRewardSlotBuilder> slotBuilders, SlotVisualOptions options)
        {
            List<BaseRewardSlot> slots = new List<BaseRewardSlot>();
            foreach (IRewardSlotBuilder builder in slotBuilders)
            {
                BaseRewardSlot slot  = CreateSlot(builder,  options);
                if (slot == null)
                {
                    continue;
                }
            
                slots.Add(slot);
            }

            return slots;
        }
        
        /// <summary>
        /// Keeps slots whose builder reports RESOURCES_REWARD, reads the resources extension of
        /// each slot's first reward and matches on its first resource type. Slots with no rewards,
        /// no extension or empty resources are passed over. The loop keeps overwriting the result,
        /// so the last matching slot in list order wins; the result is null if none match.
        /// </summary>
        private static ResourceRewardSlot FindResourceMultiplierCandidate(List<BaseRewardSlot> slots, ResourceType multiplierResourceType)
        {
            var resSlots = slots.FindAll(element => element.GetBuilder().GetRewardType() == Reward.Types.Type.RESOURCES_REWARD)
                                .Cast<ResourceRewardSlot>().ToList();
            ResourceRewardSlot multiplierSlot = null;
            foreach (var resourceRewardSlot in resSlots)
            {
                if (resourceRewardSlot.GetAllRewards().Count == 0)
                {
                    continue;
                }
                
                Sh.ServerInteraction.ResourcesReward rewardResource = resourceRewardSlot.GetAllRewards()[0].GetExtension<Sh.ServerInteraction.ResourcesReward>(Sh.ServerInteraction.ResourcesReward.Ext);
                if (rewardResource == null || rewardResource.Resources.ValuesNullOrEmpty || rewardResource.Resources.ValuesList[0].Type != multiplierResourceType)
                {
                    continue;
                }

                multiplierSlot = resourceRewardSlot;
            }

            return multiplierSlot;
        }

        /// <summary>
        /// Divides a multiplier back out of the matching slot's value. Multipliers at or below 1 do
        /// nothing. The int cast truncates: 250 with 2.5 gives 100, and 101 with 2 gives 50.
        /// </summary>
        public static void SubtractResourceMultiplier(List<BaseRewardSlot> slots, ResourceType multiplierResourceType, float multiplier)
        {
            if (multiplier <= 1f)
            {
                return;
            }

            var multiplierSlot = FindResourceMultiplierCandidate(slots, multiplierResourceType);
            if (multiplierSlot == null)
            {
                return;
            }

            var current = multiplierSlot.GetResourceValue();
            multiplierSlot.SetResourceValue((int)(current / multiplier));
        }
        
        /// <summary>
        /// Adds a separate slot for the bonus part and leaves the base slot's value alone. Example:
        /// a base of 100 with multiplier 2.5 gives CeilToInt(100 * 1.5) = 150 in the new slot.
        /// Multipliers at or below 1, or no matching resource slot, leave the list as it is.
        /// </summary>
        public static void AddResourceMultiplier(List<BaseRewardSlot> slots, ResourceType multiplierResourceType, float multiplier, bool received = false)
        {
            if (multiplier <= 1f)
            {
                return;
            }

            var multiplierSlot = FindResourceMultiplierCandidate(slots, multiplierResourceType);
            if (multiplierSlot == null)
            {
                return;
            }
            
            int summaryValue = UnityEngine.Mathf.CeilToInt(multiplierSlot.GetResourceValue() * (multiplier - 1f));
            ResourceRewardSlot slot = UnityEngine.Object.Instantiate(Main.Instance.SpriteStorages.RewardSlotCollection.GetResourceMultiplierPrefab());
            slot.SetBuilder(ResourceMultiplierRewardBuilder.CreateSimple(multiplierResourceType, summaryValue, multiplier));
            slot.SetReceived(received);
            // Inserting right after the base slot keeps the bonus next to it; the caller's list is
            // changed in place.
            slots.Insert(slots.IndexOf(multiplierSlot) + 1, slot);
        }
        
        /// <summary>
        /// Creates one multiplier slot per resource kind of every reward, holding the full amount
        /// from the collection. Each reward is expected to carry the resources extension.
        /// </summary>
        public static List<BaseRewardSlot> CreateResourceMultiplierSlots(IList<Settings.Reward> rewards, float multiplier, bool received)
        {
            List<BaseRewardSlot> slots = new List<BaseRewardSlot>();
            foreach (Settings.Reward reward in rewards)
            {
                Sh.ServerInteraction.ResourcesReward extension = reward.GetExtension<Sh.ServerInteraction.ResourcesReward>(Sh.ServerInteraction.ResourcesReward.Ext);
                ResourcesCollection collection = ResourcesCollection.CreateFromData(extension.Resources);
                foreach (var pair in collection)
                {
                    ResourceRewardSlot slot = UnityEngine.Object.Instantiate(Main.Instance.SpriteStorages.RewardSlotCollection.GetResourceMultiplierPrefab());
                    slot.SetBuilder(ResourceMultiplierRewardBuilder.CreateSimple(pair.Key, pair.Value, multiplier));
                    slot.SetReceived(received);
                    slots.Add(slot);
                }
            }

            return slots;
        }
        
        /// <summary>
        /// The builder's reward type and options.SlotType choose the prefab, and the options are
        /// applied on instantiation before the builder is attached. Returns null when no prefab is
        /// registered for the type.
        /// </summary>
        public static BaseRewardSlot CreateSlot(IRewardSlotBuilder slotBuilder, SlotVisualOptions options)
        {
            BaseRewardSlot slot = CreateSlot(slotBuilder.GetRewardType(), options);
            if (slot == null)
            {
                return null;
            }
            
            slot.SetBuilder(slotBuilder);

            return slot;
        }

        /// <summary>
        /// Skips the type lookup and always uses the collection's single template prefab; the
        /// options are set before Init receives the template.
        /// </summary>
        public static EquipmentTemplateRewardSlot CreateEquipmentTemplate(Settings.EquipmentTemplate template, SlotVisualOptions options)
        {
            EquipmentTemplateRewardSlot slot = UnityEngine.Object.Instantiate(Main.Instance.SpriteStorages.RewardSlotCollection.EquipmentTemplateRewardSlot);
            slot.SetOptions(options);
            slot.Init(template);
            return slot;
        }

        /// <summary>
        /// Logs an error and returns null only after RewardSlotCollection.GetPrefabByType has
        /// already tried the premium and default arrays.
        /// </summary>
        private static BaseRewardSlot CreateSlot(Reward.Types.Type type, SlotVisualOptions options)
        {
            BaseRewardSlot prefab = Main.Instance.SpriteStorages.RewardSlotCollection.GetPrefabByType(type, options.SlotType);
            if (prefab == null)
            {
                Sh.Utils.Log.Logger.Error("Reward prefab of type: " + type + " not found in SpritesStorages.RewardSlotCollection!");
                return null;
            }

            BaseRewardSlot slot = UnityEngine.Object.Instantiate(prefab);
            slot.SetOptions(options);
            return slot;
        }

        /// <summary>
        /// Builders are created per reward in order, and each is merged into those already
        /// collected. Two rewards of one kind can end up in a single slot when a builder accepts
        /// the merge.
        /// </summary>
        public static List<IRewardSlotBuilder> CreateRewardBuilders(IList<Settings.Reward> rewards)
        {
            var builders = new List<IRewardSlotBuilder>();
            foreach (var reward in rewards)
            {
                var buildersForConvert = CreateBuilders(reward);
                TryMergeBuilders(buildersForConvert, builders);
            }
            
            return builders;
        }

        private static List<IRewardSlotBuilder> CreatePremiumRewardBuilders(IList<Settings.Reward> rewards, bool isPremiumActive)
        {
            var builders = new List<IRewardSlotBuilder>();
            foreach (var reward in rewards)
            {
                var buildersForConvert = CreatePremiumBuilders(reward, isPremiumActive);
                TryMergeBuilders(buildersForConvert, builders);
            }
            
            return builders;
        }

        /// <summary>
        /// Each builder already in slotBuilders is offered the new one through TryMerge, and the
        /// new builder is appended only when none accepts. The result depends on each builder's
        /// TryMerge rule and on the order of the rewards.
        /// </summary>
        private static void TryMergeBuilders(List<IRewardSlotBuilder> builders, List<IRewardSlotBuilder> slotBuilders)
        {
            foreach (var builder in builders)
            {
                bool merged = false;
                foreach (var targetBuilder in slotBuilders)
                {
                    if (targetBuilder.TryMerge(builder))
                    {
                        merged = true;
                    }
                }

                if (!merged)
                {
                    slotBuilders.Add(builder);
                }
            }
        }

        /// <summary>
        /// A resources reward expands into one ResourceRewardBuilder per resource pair in its
        /// extension; every other listed type gives exactly one builder.
        /// </summary>
        public static List<IRewardSlotBuilder> CreateBuilders(Settings.Reward reward)
        {
            switch (reward.Type)
            {
                case Reward.Types.Type.NO_REWARD:
                    return new List<IRewardSlotBuilder>() { new EmptyRewardBuilder(reward) };
                case Reward.Types.Type.RESOURCES_REWARD:
                    var builders = new List<IRewardSlotBuilder>();
                    
                    Sh.ServerInteraction.ResourcesReward resources = reward.GetExtension<Sh.ServerInteraction.ResourcesReward>(Sh.ServerInteraction.ResourcesReward.Ext);
                    ResourcesCollection collection = ResourcesCollection.CreateFromData(resources.Resources);
                    foreach (var pair in collection)
                    {
                        builders.Add(new ResourceRewardBuilder(pair.Key, pair.Value));
                    }

                    return builders;
                case Reward.Types.Type.EQUIPMENT_REWARD:
                    return new List<IRewardSlotBuilder>() { new EquipmentRewardBuilder(reward) };
                case Reward.Types.Type.UNIT_REWARD:
                    return new List<IRewardSlotBuilder>() { new UnitRewardBuilder(reward) };
                case Reward.Types.Type.HAPPINESS_REWARD:
                    return new List<IRewardSlotBuilder>() { new HappinesRewardBuilder(reward) };
                case Reward.Types.Type.CHEST_REWARD:
                    return new List<IRewardSlotBuilder>() {new ChestRewardBuilder(reward) };
                case Reward.Types.Type.CRAFT_PIECE_REWARD:
                    return new List<IRewardSlotBuilder>() {new CraftPieceRewardBuilder(reward) };
                case Reward.Types.Type.WORKER_REWARD:
                    return new List<IRewardSlotBuilder>() {new WorkerRewardBuilder(reward) };
                case Reward.Types.Type.AUTO_CLICKER_REWARD:
                    return new List<IRewardSlotBuilder>() {new AutoClickerRewardBuilder(reward) };
                case Reward.Types.Type.PREMIUM_REWARD:
                    return new List<IRewardSlotBuilder>() {new PremiumRewardSlotBuilder(reward) };
                case Reward.Types.Type.SOUL_MODIFIER_REWARD:
                    // Ignores the reward's data and uses the fixed offer soul modifier builder.
                    return new List<IRewardSlotBuilder>() { ResourceMultiplierRewardBuilder.CreateOfferSoulModifier() };
                case Reward.Types.Type.ANIMAL_REWARD:
                    return new List<IRewardSlotBuilder>() { new AnimalRewardSlotBuilder(reward) };
                case Reward.Types.Type.EQUIPMENT_VIEW_REWARD:
                    return new List<IRewardSlotBuilder>() { new EquipmentViewRewardBuilder(reward) };
                case Reward.Types.Type.GEMSTONE_REWARD:
                    return new List<IRewardSlotBuilder>() { new GemstoneRewardBuilder(reward) };
                case Reward.Types.Type.CASTLE_CUSTOMIZE:
                    return new List<IRewardSlotBuilder>() { new CastleCustomizeRewardBuilder(reward) };  
                case Reward.Types.Type.SPELL_REWARD:
                    return new List<IRewardSlotBuilder>() { new SpellRewardSlotBuilder(reward) };
                case Reward.Types.Type.DAILY_QUEST_POINTS:
                    return new List<IRewardSlotBuilder>() { new DailyQuestPointsRewardBuilder(reward) };
                case Reward.Types.Type.RUNE_REWARD:
                    return new List<IRewardSlotBuilder>() { new RuneRewardBuilder(reward) };
                case Reward.Types.Type.CARD_PACK_REWARD:
                    return new List<IRewardSlotBuilder>() { new CardsPackRewardBuilder(reward) };
                case Reward.Types.Type.RANDOM_VISUAL_REWARD:
                    return new List<IRewardSlotBuilder>() { new RandomRewardSlotBuilder(reward)};
                case Reward.Types.Type.VOTING:
                    return new List<IRewardSlotBuilder>() { new VotingRewardSlotBuilder(reward) };
                case Reward.Types.Type.PRESENT_REWARD:
                    return new List<IRewardSlotBuilder>() { new PresentRewardSlotBuilder(reward) };
            }

            // Unknown types log an error and return an empty list, so no slot is produced for
            // them.
            Sh.Utils.Log.Logger.Error("RewardSlotGenerator.CreateBuilders unknown type " + reward.Type);
            return new List<IRewardSlotBuilder>();
        }

        /// <summary>
        /// The inner builder keeps its reward, and PremiumSlotBuilder wraps it with the premium
        /// active state.
        /// </summary>
        private static List<IRewardSlotBuilder> CreatePremiumBuilders(Settings.Reward reward, bool isPremiumActive)
        {
            var buildersForDecorate = CreateBuilders(reward);
            var decoratedBuilders = new List<IRewardSlotBuilder>();
            foreach (var builderForDecorate in buildersForDecorate)
            {
                decoratedBuilders.Add(new PremiumSlotBuilder(builderForDecorate, isPremiumActive));
            }

            return decoratedBuilders;
        }

        /// <summary>
        /// Produces one entry per prize, in prize order.
        /// </summary>
        public static List<BaseRewardSlot> CreateRewards(IList<ILotteryPrize> prizes, SlotVisualOptions options)
        {
            var slots = new List<BaseRewardSlot>();
            foreach (var prize in prizes)
            {
                slots.Add(CreateSlotFromPrize(prize, options));
            }

            return slots;
        }

        /// <summary>
        /// Reward prizes go through the usual builders, but only the first created slot is returned
        /// and adjusted. Template prizes get a template slot. Any other prize type throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static BaseRewardSlot CreateSlotFromPrize(ILotteryPrize prize, SlotVisualOptions options)
        {
            switch (prize.PrizeType)
            {
                case LotteryPrizeType.Reward:
                    Settings.Reward reward = prize.GetReward();
                    var builders = CreateBuilders(reward);
                    var slots = CreateRewardSlots(builders, options);
                    BaseRewardSlot slot = slots[0];
                    switch (reward.Type)
                    {
                        case Reward.Types.Type.RESOURCES_REWARD:
                            ResourceRewardSlot resSlot = slots[0] as ResourceRewardSlot;
                            
                            // Tournament ticket resource slots get a null unique click handler.
                            if (resSlot != null && resSlot.GetResourceType() == ResourceType.TOURNEY_TICKET)
                            {
                                resSlot.SetUniqueClickHandler(null);
                            }
                            break;
                            
                        case Reward.Types.Type.CASTLE_CUSTOMIZE:
                            Settings.UniqueCustomizeView custView = prize.GetUniqueCustomizeView();
                            // Only prizes with a unique customize view get a click that opens
                            // UniqueCustomizeDialog initialised with this prize.
                            if (custView != null)
                            {
                                slot.SetUniqueClickHandler(s =>
                                    Main.Instance.GuiManager.ShowDialog<UniqueCustomizeDialog>()
                                        .Init(prize));
                            }

                            break;

                        case Reward.Types.Type.EQUIPMENT_REWARD:
                            Settings.UniqueItemView itemView = prize.GetUniqueItemView();
                            // Only prizes with a unique item view get a click that opens
                            // UniqueItemDialog for this prize; the template branch below does the
                            // same.
                            if (itemView != null)
                            {
                                slot.SetUniqueClickHandler(s =>
                                {
                                    var dialog = Main.Instance.GuiManager.ShowDialog<UniqueItemDialog>();
                                    dialog.Init(prize);
                                });
                            }
                            break;     
                    }
                    
                    return slot;
                case LotteryPrizeType.Template:
                    EquipmentTemplateRewardSlot templateSlot = CreateEquipmentTemplate(prize.GetTemplate(), options);
                    Settings.UniqueItemView uiView = prize.GetUniqueItemView();
                    if (uiView != null)
                    {
                        templateSlot.SetUniqueClickHandler(s =>
                        {
                            var dialog = Main.Instance.GuiManager.ShowDialog<UniqueItemDialog>();
                            dialog.Init(prize);
                        });
                    }
                    return templateSlot;
            }

            throw new System.ArgumentOutOfRangeException();
        }

        /// <summary>
        /// Template nodes get a template slot built as in CreateEquipmentTemplate. Other nodes go
        /// through CreateReward and so show only the first builder of their reward.
        /// </summary>
        public static BaseRewardSlot CreateSlotForCommanderPath(Sh.CommanderPath.CommanderPathController.CommanderPathNodeWrapper node, SlotVisualOptions options)
        {
            if (node.IsEquipmentTemplate)
            {
                EquipmentTemplateRewardSlot slot = UnityEngine.Object.Instantiate(Main.Instance.SpriteStorages.RewardSlotCollection.EquipmentTemplateRewardSlot);
                InitEquipmentTemplateSlot(slot, node.GetEquipmentTemplate(), options);
                return slot;
            }

            return CreateReward(node.GetReward(), options);
        }

        /// <summary>
        /// Sets the options before Init, the same order CreateEquipmentTemplate uses.
        /// </summary>
        public static void InitEquipmentTemplateSlot(EquipmentTemplateRewardSlot slot, Settings.EquipmentTemplate equipmentTemplate, SlotVisualOptions options)
        {
            slot.SetOptions(options);
            slot.Init(equipmentTemplate);
        }
    }
}
