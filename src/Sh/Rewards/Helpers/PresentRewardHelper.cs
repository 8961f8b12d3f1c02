/*
 * Presents present rewards, which carry a present id resolved through DataHelper.Presents. The
 * static ShowInfoDialog serves TryShowInfoDialog and can also be called with a bare id. Both it
 * and GetName log the id and return an empty result when no present data exists. Chest listing and
 * the small icon log an error, and the icon comes back as default(SpriteWithScale).
 */
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UI.Helpers;
using Sh.UnityUI;
using Sh.Utils.Log;

namespace Sh.Rewards.Helpers
{
    public class PresentRewardHelper : IRewardHelper
    {
        /// <summary>
        /// When the id is unknown, nothing is opened and null is returned. Otherwise the stored
        /// present description dialog is opened and a StoredPresentPresenter fills it before it is
        /// returned.
        /// </summary>
        public static BaseDialog ShowInfoDialog(int presentId)
        {
            var present = DataHelper.Presents.GetPresent(presentId);
            if (present == null)
            {
                Logger.ErrorFormat($"PresentRewardHelper.ShowInfoDialog: present == null ({presentId})");
                return null;
            }

            var dialog = Main.Instance.GuiManager.ShowDialog<StoredPresentDescriptionDialog>();
            var presenter = new StoredPresentPresenter(present);
            presenter.PrepareStoredDescription(dialog);
            return dialog;
        }

        /// <summary>
        /// The context is not read, so presents never get lottery or commander path content.
        /// </summary>
        public BaseDialog TryShowInfoDialog(Reward reward, ShowRewardDialogContext context)
        {
            var presentReward = reward.GetExtension<PresentReward>(PresentReward.Ext);
            return ShowInfoDialog(presentReward.PresentId);
        }

        /// <summary>
        /// Short and full requests return the same localized present name.
        /// </summary>
        public string GetName(Reward reward, bool full)
        {
            var presentReward = reward.GetExtension<PresentReward>(PresentReward.Ext);
            var present = DataHelper.Presents.GetPresent(presentReward.PresentId);
            if (present == null)
            {
                Logger.ErrorFormat($"PresentRewardHelper.GetName: present == null ({presentReward.PresentId})");
                return string.Empty;
            }

            return PresentsPurchasePresenter.GetLocalizedName(present);
        }

        public string GetOptionalParameter(Reward reward)
        {
            return string.Empty;
        }

        public bool ContainsResources(Reward reward, ResourceType resourceType, bool parseChests)
        {
            return false;
        }

        /// <summary>
        /// Nothing is added to outList. Only an error is logged.
        /// </summary>
        public void AddChestRewardsToList(Reward reward, System.Collections.Generic.IList<BaseChestReward> outList)
        {
            Logger.Error($"Implement me!");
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
            Logger.Error($"Implement me!");
            return default(SpriteWithScale);
        }
    }
}
