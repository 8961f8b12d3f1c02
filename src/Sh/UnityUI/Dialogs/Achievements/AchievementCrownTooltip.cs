/*
 * A tooltip for one crown level: shows the level's localised description and puts the diamond
 * amount from its resource rewards into a single reward view. Flip turns it vertically and changes
 * the order of its two children.
 */
using Sh.Utils.Log;
using UnityEngine;
using UnityEngine.UI;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.UnityUI.Dialogs.Achievements
{
    public class AchievementCrownTooltip : BaseTooltip
    {
        [SerializeField] private Text _description;
        [SerializeField] private Transform _descriptionHolder;
        [SerializeField] private PriceView _rewardView;

        public void Init(Settings.Achievement.Types.LevelInfo levelInfo)
        {
            _description.text = Localization.Get(levelInfo.Description);

            foreach (Settings.Reward reward in levelInfo.RewardsList)
            {
                // Non-resource rewards are logged and skipped.
                if (reward.Type != Settings.Reward.Types.Type.RESOURCES_REWARD)
                {
                    Logger.ErrorFormat("reward {0} is not resource!", reward.Type);
                    continue;
                }

                ServerInteraction.ResourcesReward resourcesReward = reward.GetExtension(ServerInteraction.ResourcesReward.Ext);

                foreach (Settings.Resources.Types.ResourceValue rv in resourcesReward.Resources.ValuesList)
                {
                    // Only diamond values reach the view; with several diamond entries, each call
                    // re-initialises the same view and the last one remains.
                    if (rv.Type != Settings.ResourceType.DIAMOND)
                    {
                        continue;
                    }

                    _rewardView.Init(rv.Type, rv.Value, false, true, true);
                }
            }
        }

        public void Flip()
        {
            FlipVertical();
            // Detaching both and re-adding them puts each at the end of Content's children,
            // leaving the reward view before the description.
            _descriptionHolder.transform.SetParent(null);
            _rewardView.transform.SetParent(null);

            _rewardView.transform.SetParent(Content);
            _descriptionHolder.transform.SetParent(Content);
        }
    }
}
