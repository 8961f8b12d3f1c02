/*
 * Works out how a chest's rewards are split between entries shown one per line and entries paired
 * two to a line, so that guaranteed and possible rewards fit a target visible height. It also
 * holds the shared scroll, chest icon and chest name fields. CalculateCounts counts the real
 * rewards in each list, derives the target height and how many items must be paired to reach it,
 * and returns a Counts value that subclasses use to build their layouts. CreateRewardView builds
 * one reward view from the prefab registered for its reward type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.Rewards;
using Sh.Settings;
using UnityEngine;
using UnityEngine.SocialPlatforms.Impl;
using UnityEngine.UI;
using Text = UnityEngine.UI.Text;

namespace Sh.UnityUI
{
    public abstract class ChestContentBase
    {
        [SerializeField] private RectTransform _scrollViewport;
        [SerializeField] private RectTransform _scrollContainer;

        [Header("Chest")]
        [SerializeField] private Image _chestIcon;
        [SerializeField] private Text _chestName;

        protected RectTransform ScrollViewport => _scrollViewport;

        /// <summary>
        /// True when the content container is taller than its viewport, which means the content
        /// overflows and can be scrolled.
        /// </summary>
        public bool HasScroll()
        {
            var viewPortSize = _scrollViewport.rect;
            return viewPortSize.height < _scrollContainer.rect.height;
        }

        /// <summary>
        /// Each line holds either one reward or two paired rewards. The lines above the height,
        /// doubled, give the number of items to pair, since pairing two items saves one line. The
        /// possible list is paired first, in even amounts, then the guaranteed list. Example with 4
        /// guaranteed and 6 possible rewards, none single-line: the height is 6 and the overflow is
        /// 4, so 8 items must be paired. The possible list pairs 6, leaving 2 for the guaranteed
        /// list. The result is (2, 2, 0, 6), which is 3 + 3 = 6 lines.
        /// </summary>
        protected static Counts CalculateCounts(List<BaseChestReward> definitelyRewards, List<BaseChestReward> probablyRewards)
        {
            var definitelyRewardsCount = CountRealRewards(definitelyRewards);
            var probablyRewardsCount = CountRealRewards(probablyRewards);

            // 7 элемента поддерживаются интерфейсом (2х4, 7x1, Mix)
            var maxHeight = (definitelyRewardsCount == 0 || probablyRewardsCount == 0) ? 7 : 6;
            var singleDefinitelyRewards = CountSingleLineRewards(definitelyRewards);
            var singleProbablyRewards = CountSingleLineRewards(probablyRewards);
            // Lines needed if every pairable reward were paired. If this exceeds the cap, the cap
            // grows so the layout can still hold everything.
            var rewardsInHeight = singleDefinitelyRewards + singleProbablyRewards
                                                          + Mathf.CeilToInt((definitelyRewardsCount - singleDefinitelyRewards) / 2f)
                                                          + Mathf.CeilToInt((probablyRewardsCount - singleProbablyRewards) / 2f);
            
            if (maxHeight < rewardsInHeight)
            {
                maxHeight = rewardsInHeight;
            }
            
            // определяем наименьшую видимую высоту для колонки
            var emptyHeight = maxHeight - definitelyRewardsCount - probablyRewardsCount; // количество пустых рядов
            // A result of zero means everything fits one per line and nothing is paired.
            emptyHeight = emptyHeight < 0 ? -emptyHeight * 2 : 0; // каждый пустой ряд на 2 колонках
            
            // перенос элементов из колонок с количестевом больше 2
            int movedRewardsInCol; // колличество перенесенных вещей из 2 колонки в 1
            // Only an even number of the possible list's non-single rewards can be paired. Any
            // demand left over passes to the guaranteed list.
            if (emptyHeight > (probablyRewardsCount - singleProbablyRewards) / 2 * 2)
            {
                movedRewardsInCol = (probablyRewardsCount - singleProbablyRewards) / 2 * 2;
                emptyHeight -= movedRewardsInCol;
            }
            else
            {
                movedRewardsInCol = emptyHeight;
                emptyHeight = 0;
            }
            
            // колличество перенесенных вещей из 1 колонки в 2
            int movedRewardsInRow;
            if (emptyHeight > (definitelyRewardsCount - singleDefinitelyRewards) / 2 * 2)
            {
                movedRewardsInRow = (definitelyRewardsCount - singleDefinitelyRewards) / 2 * 2;
            }
            else
            {
                movedRewardsInRow = emptyHeight;
            }
            
            return new Counts(definitelyRewardsCount - movedRewardsInRow, movedRewardsInRow,
                probablyRewardsCount - movedRewardsInCol, movedRewardsInCol);
        }

        private static int CountSingleLineRewards(List<BaseChestReward> rewards)
        {
            return rewards.Count(reward => reward.ShouldBeSingleLineInChest());
        }

        /// <summary>
        /// Items of type NO_REWARD are not counted.
        /// </summary>
        private static int CountRealRewards(List<BaseChestReward> rewards)
        {
            var count = 0;
            foreach (var reward in rewards)
            {
                if (reward.GetRewardType() != Sh.Settings.Reward.Types.Type.NO_REWARD)
                {
                    count += 1;
                }
            }
            return count;
        }

        public void SetChestNameAndIcon(Sprite icon, string name)
        {
            _chestIcon.sprite = icon;
            _chestName.text = name;
        }

        /// <summary>
        /// Returns null when no prefab is registered for the reward's type. Callers skip such
        /// rewards.
        /// </summary>
        public GameObject CreateRewardView(BaseChestReward reward, bool optional)
        {
            var prefab = Main.Instance.SpriteStorages.ChestRewards.GetPrefab(reward.GetRewardType());
            if (prefab == null)
            {
                return null;
            }

            return reward.CreateView(prefab, optional);
        }

        /// <summary>
        /// For each list, how many rewards are laid out one per line (InRows) and how many are
        /// paired two per line (InColumns).
        /// </summary>
        protected struct Counts
        {
            public readonly int DefinitelyElementsInRowsCount;
            public readonly int DefinitelyElementsInColumnsCount;
            public readonly int ProbablyElementsInRowsCount;
            public readonly int ProbablyElementsInColumnsCount;

            public Counts(int definitelyElementsInRowsCount, int definitelyElementsInColumnsCount,
                int probablyElementsInRowsCount, int probablyElementsInColumnsCount)
            {
                DefinitelyElementsInRowsCount = definitelyElementsInRowsCount;
                DefinitelyElementsInColumnsCount = definitelyElementsInColumnsCount;
                ProbablyElementsInRowsCount = probablyElementsInRowsCount;
                ProbablyElementsInColumnsCount = probablyElementsInColumnsCount;
            }
        }
    }
}
