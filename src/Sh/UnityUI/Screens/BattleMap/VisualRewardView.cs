/*
 * Builds one reward entry. It shows a counterless, scaled-down reward slot, an optional chance
 * text, and a mark image that appears when the reward's mark restrictions pass in the simple
 * context.
 */
using Sh.Settings;
using Sh.UnityUI.Dialogs.Components;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Screens.BattleMap
{
    public class VisualRewardView : MonoBehaviour
    {
        [SerializeField]
        private RectTransform _markImage;

        [SerializeField]
        private RectTransform _rewardContainer;

        [SerializeField]
        private Text _chancesText;

        public VisualRewardView()
        {
        }

        public void Init(VisualReward reward)
        {
            SlotVisualOptions childrenSlotOptions = SlotVisualOptions.Default;
            childrenSlotOptions = childrenSlotOptions.OverrideCounterType(Dialogs.Components.Rewards.SlotCounterType.None);
            var rw = RewardSlotGenerator.CreateReward(reward.Reward, childrenSlotOptions);
            rw.CanBeShared = false;
            rw.transform.SetParent(_rewardContainer, false);
            rw.transform.localScale = new Vector3(.8125f, .8125f);

            if (reward.HasChance)
            {
                // Shows at most two decimals, so 12.5 becomes "12.5%" and 33.333 becomes "33.33%".
                _chancesText.text = string.Format("{0:0.##}%", reward.Chance);
            }


            // With no mark restrictions, the mark image keeps the active state the prefab gave it.
            if (reward.MarkRestrictionNullOrEmpty)
            {
                return;
            }

            var restrictions = new Sh.Restrictions.RestrictionsCollection(reward.MarkRestrictionList);
            _markImage.gameObject.SetActive(restrictions.Check(Sh.Restrictions.Context.RestrictionContext.Simple));
        }
    }
}
