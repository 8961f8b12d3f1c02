/*
 * Fills a popup listing one chest's reward chances. Init looks up the chest's reward info, keeps
 * only visual rewards that have no visibility restrictions or whose restrictions pass in the
 * simple context, sizes the window from how many remain, then spawns one scaled reward view per
 * kept entry under the rewards container.
 */
using Sh.Clans;
using Sh.Restrictions.Context;
using Sh.Settings;
using Sh.UnityUI;
using Sh.UnityUI.GuiSystem;
using Sh.UnityUI.Screens.BattleMap;
using Sh.Utils;
using UnityEngine;

namespace Sh.ClientCore.Scripts.UnityUI.Dialogs.Chests
{
    /// <summary>
    /// Popup with additional rewards (chances) info
    /// </summary>
    public class ChestRewardChancesDialog : BaseDialog
    {
        [SerializeField] private RectTransform _windowRectTransform;
        [SerializeField] private RectTransform _rewardsContainer;
        [SerializeField] private VisualRewardView _rewardPrefab;
        [SerializeField] private float _minWidth;
        [SerializeField] private float _minHeight;
        [SerializeField] private float _maxWidth;
        [SerializeField] private float _maxHeight;

        public void Init(int chestId)
        {
            var chestRewardInfo = DataHelper.Chests.GetChestRewardInfo(chestId);
            // With no reward info for this id the popup keeps its prefab size and gets no reward
            // views.
            if (chestRewardInfo == null)
            {
                return;
            }

            var list = new System.Collections.Generic.List<VisualReward>();
            foreach (var visualReward in chestRewardInfo.VisualRewardsList)
            {
                if (!visualReward.VisibilityRestrictionsNullOrEmpty)
                {
                    var restrictions = new Restrictions.RestrictionsCollection(
                        visualReward.VisibilityRestrictionsList);
                    if (!restrictions.Check(RestrictionContext.Simple))
                    {
                        continue;
                    }
                }
                list.Add(visualReward);
            }

            // Three or fewer visible rewards use the min size and four or more use the max size;
            // for example, 3 rewards give (_minWidth, _minHeight) and 4 give (_maxWidth,
            // _maxHeight).
            _windowRectTransform.sizeDelta =
                (list.Count <= 3) ? new Vector2(_minWidth, _minHeight) : new Vector2(_maxWidth, _maxHeight);

            foreach (var visualReward in list)
            {
                var visualRewardView = Instantiate(_rewardPrefab, _rewardsContainer, false);
                visualRewardView.Init(visualReward);
                visualRewardView.transform.localScale = new Vector3(1.49f, 1.49f);
            }
        }
    }
}
