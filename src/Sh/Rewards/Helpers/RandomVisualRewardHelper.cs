/*
 * Describes random visual rewards, which name a kind of item and a rarity instead of a concrete
 * item. Only the info dialog has real behaviour: it chooses an equipment or gemstone info dialog
 * from the extension's type. Names, chest entries, clan order and small icons log errors and
 * return empty or fixed values.
 */
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UI.Helpers;
using Sh.UnityUI;
using Sh.UnityUI.Dialogs;
using Sh.UnityUI.Dialogs.Gemstones.ItemInfo;
using Sh.Utils.Log;

namespace Sh.Rewards.Helpers
{
    public class RandomVisualRewardHelper : IRewardHelper
    {
        /// <summary>
        /// The context is never read, so neither dialog gets lottery or commander path content.
        /// </summary>
        public BaseDialog TryShowInfoDialog(Reward reward, ShowRewardDialogContext context)
        {
            var randomVisualReward = reward.GetExtension<RandomVisualReward>(RandomVisualReward.Ext);
            switch (randomVisualReward.Type)
            {
                // The equipment dialog gets the rarity and the reward's custom description. The
                // gemstone dialog below gets the rarity only.
                case RandomVisualReward.Types.Type.EQUIPMENT_VISUAL_REWARD:
                {
                    var dialog = Main.Instance.GuiManager.ShowDialog<RandomEquipmentRewardInfoDialog>();
                    dialog.Init(randomVisualReward.Rarity, randomVisualReward.CustomDescription);
                    return dialog;
                }

                case RandomVisualReward.Types.Type.GEMSTONE_VISUAL_REWARD:
                {
                    var dialog = Main.Instance.GuiManager.ShowDialog<GenericGemstoneInfoDialog>();
                    dialog.Init(randomVisualReward.Rarity);
                    return dialog;
                }

                // Any other type value is logged and gives null, so callers must cope with having
                // no dialog.
                default:
                    Logger.Error($"RandomVisualRewardHelper.TryShowInfoDialog default switch");
                    return null;
            }
        }

        public string GetName(Reward reward, bool full)
        {
            Logger.Error($"RandomVisualRewardHelper.GetName not implemented");
            return string.Empty;
        }

        public bool ContainsResources(Reward reward, ResourceType resourceType, bool parseChests)
        {
            return false;
        }

        /// <summary>
        /// Adds nothing to the list. The log line carries the reward type.
        /// </summary>
        public void AddChestRewardsToList(Reward reward, System.Collections.Generic.IList<BaseChestReward> outList)
        {
            Logger.ErrorFormat($"Unexpected reward type for chest {reward.Type}");
        }

        public int GetClanResourceRewardsOrder(Reward reward)
        {
            Logger.ErrorFormat($"ClanResourceRewardElement.CalculateRarity unexpected reward type {reward.Type}");
            return 20000;
        }

        public bool ShouldBeRenderedInBigAdminMessage()
        {
            return false;
        }

        public SpriteWithScale GetSmallIcon(Reward reward)
        {
            Logger.Error($"RewardHelper.GetSprite not implemented");
            return SpriteWithScale.Empty();
        }

        public string GetOptionalParameter(Reward reward)
        {
            return string.Empty;
        }
    }
}
