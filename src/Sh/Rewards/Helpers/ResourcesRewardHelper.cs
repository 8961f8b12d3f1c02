/*
 * Presents resource rewards, whose extension holds a list of typed resource values. The commander
 * path dialog, short name, clan order, small icon and optional parameter read only the first
 * entry. The full name, chest listing and resource search read every entry. Info dialogs are
 * either a gem item dialog for gem dust or gem scroll, or a random resources dialog built by
 * ShowRandomResourcesDialog.
 */
using System.Linq;
using Sh.Lottery;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UI.Helpers;
using Sh.Clans.ClanResource;
using Sh.UnityUI;
using Sh.UnityUI.Dialogs.Gemstones;
using Sh.UnityUI.Dialogs.Gemstones.ItemInfo;
using Sh.Utils.Log;

namespace Sh.Rewards.Helpers
{
    public class ResourcesRewardHelper : IRewardHelper
    {
        /// <summary>
        /// Commander path rewards return from their own branch and never get lottery or global
        /// progress content. Every other context shares one dialog, which may receive both.
        /// </summary>
        public BaseDialog TryShowInfoDialog(Reward reward, ShowRewardDialogContext context)
        {
            var resourcesReward = reward.GetExtension<ResourcesReward>(ResourcesReward.Ext);

            if (context.IsCommanderPathReward)
            {
                // First throws on an empty list, so a commander path resource reward must hold at
                // least one value.
                var value = resourcesReward.Resources.ValuesList.First();
                var isGemDust = value.Type.IsGemDust();
                var isGemScroll = value.Type.IsGemScroll();
                // Gem dust is tested first, so a type that reports both kinds becomes GemDustData.
                if (isGemDust || isGemScroll)
                {
                    GemDragItemData data;

                    if (isGemDust)
                        data = new GemDustData(value.Type, value.Value);
                    else
                        data = new GemScrollData(value.Type, value.Value);
                    var dialog = Main.Instance.GuiManager.ShowDialog<GemItemInfoDialog>();
                    // Init is given all share buttons, and the next call hides the share-to-chat
                    // button before the dialog is centred.
                    dialog.Init(data, Sh.UnityUI.Dialogs.ShareToChat.ShareToChatDialogButtons.All);
                    dialog.HideShareToChatButton();
                    dialog.ShowOnCenter();
                    CommanderPathItemPurchaseContent.Decorate(dialog, context.CommanderPathNode);
                    return dialog;
                }
                else
                {
                    var randomResourceDialog = ShowRandomResourcesDialog(resourcesReward);
                    CommanderPathItemPurchaseContent.Decorate(randomResourceDialog, context.CommanderPathNode);
                    return randomResourceDialog;
                }
            }

            // The provider is picked by whether a lottery prize is set, while the decoration below
            // tests IsLottery. These are two separate checks.
            var dialog2 = ShowRandomResourcesDialog(resourcesReward, context.LotteryPrize != null);

            if (context.IsLottery)
                LotteryPrizeApplyContent.Decorate(dialog2, context);

            if (context.IsGlobalProgressReward())
                context.DecorateGlobalProgressReward(dialog2);

            return dialog2;
        }


        /// <summary>
        /// Opens the dialog before initialising it. forLottery defaults to false, so commander path
        /// calls always get the plain reward provider.
        /// </summary>
        private RandomResourcesInfoDialog ShowRandomResourcesDialog(ResourcesReward resourcesReward, bool forLottery = false)
        {
            var dialog = Main.Instance.GuiManager.ShowDialog<RandomResourcesInfoDialog>();

            IResourceInfoProvider provider;

            if (forLottery)
                provider = new ResourceLotteryRewardInfoProvider(resourcesReward);
            else
                provider = new ResourceRewardInfoProvider(resourcesReward);

            dialog.Init(provider);

            return dialog;
        }

        public string GetName(Reward reward, bool full)
        {
            var res = reward.GetExtension<ResourcesReward>(ResourcesReward.Ext);

            // A full name lists every resource through ResourcesCollection, one per line. A short
            // name uses only the first resource's description and is logged and left empty when
            // there are no values.
            if (full)
            {
                var resources = ResourcesCollection.CreateFromData(res.Resources);

                return resources.ToString("\n");
            }
            else
            {
                if (res.Resources.ValuesNullOrEmpty)
                {
                    Logger.Error($"ResourcesRewardManager.GetName no resources");
                    return string.Empty;
                }

                return Localization.Get(DataHelper.GetResourceDescription(res.Resources.ValuesList[0].Type).Name);
            }
        }

        /// <summary>
        /// Each level is null-checked before the scan, so a missing extension or an empty list
        /// gives false instead of throwing. parseChests is not read.
        /// </summary>
        public bool ContainsResources(Reward reward, ResourceType resourceType, bool parseChests)
        {
            var resourcesReward = reward.GetExtension<ResourcesReward>(ResourcesReward.Ext);
            return resourcesReward != null
            && resourcesReward.Resources != null
            && !resourcesReward.Resources.ValuesNullOrEmpty
            && resourcesReward.Resources.ValuesList.Any(value => value.Type == resourceType);
        }

        /// <summary>
        /// Adds one chest entry per resource value, in list order.
        /// </summary>
        public void AddChestRewardsToList(Reward reward, System.Collections.Generic.IList<BaseChestReward> outList)
        {
            var resources = reward.GetExtension<ResourcesReward>(ResourcesReward.Ext);

            foreach (var resource in resources.Resources.ValuesList)
            {
                outList.Add(new ResourcesChestReward(resource));
            }
        }

        public int GetClanResourceRewardsOrder(Reward reward)
        {
            var resourcesReward = reward.GetExtension<ResourcesReward>(ResourcesReward.Ext);

            if (resourcesReward == null || resourcesReward.Resources.ValuesNullOrEmpty)
            {
                Logger.Error($"ClanResourceRewardElement.CalculateRarity no resources extension");
                return 20000;
            }

            var resourceType = resourcesReward.Resources.ValuesList[0].Type;
            return ClanResourceRewardsOrder.ForResources(resourceType);
        }

        public bool ShouldBeRenderedInBigAdminMessage()
        {
            return false;
        }

        /// <summary>
        /// An empty list gives an empty sprite. Otherwise both the icon and its scale come from the
        /// first resource's type.
        /// </summary>
        public SpriteWithScale GetSmallIcon(Reward reward)
        {
            var resources = reward.GetExtension<ResourcesReward>(ResourcesReward.Ext);
            if (resources.Resources.ValuesList.Count == 0)
                return SpriteWithScale.Empty();

            var resourceType = resources.Resources.ValuesList[0].Type;
            return SpriteWithScale.ForCustomScale(Main.Instance.SpriteStorages.ResourceIcons.GetGameResourceSprite(resourceType), PriceView.GetIconScale(resourceType));
        }

        public string GetOptionalParameter(Reward reward)
        {
            var resources = reward.GetExtension<ResourcesReward>(ResourcesReward.Ext);
            if (resources != null && !resources.Resources.ValuesNullOrEmpty)
            {
                var res = resources.Resources.ValuesList.First();
                // A non-zero fixed value is shown as is. A value of 0 falls back to the top of the
                // random range, so a range with Max 50 shows "50".
                return res.Value != 0 ? res.Value.ToString() : res.ValueRandom.Max.ToString();
            }
            return string.Empty;
        }
    }
}
