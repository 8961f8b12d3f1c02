using System.Linq;
using Sh.UI;
using UnityEngine;

namespace Sh.UnityUI.Dialogs.PveActionProgress
{
    /// <summary>
    /// What a PvE activity (invasions) brings: a slot per reward it can give, the unique ones
    /// first.
    /// </summary>
    public class PveActivityProgressDialog : BaseDialog
    {
        [SerializeField] private RectTransform _uniqueRewards;
        [SerializeField] private RectTransform _rewards;

        public void Init(IPveActivityProgressManager manager)
        {
            Fill(_uniqueRewards, manager, true);
            Fill(_rewards, manager, false);
        }

        private static void Fill(RectTransform container, IPveActivityProgressManager manager, bool unique)
        {
            container.DestroyChildren();
            var rewards = manager.ExtractRewards(unique).Select(visual => visual.Reward).ToList();
            foreach (var slot in RewardSlotGenerator.CreateRewards(rewards))
            {
                slot.transform.SetParent(container, false);
            }
        }
    }
}
