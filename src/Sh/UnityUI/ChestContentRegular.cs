/*
 * Lays out a chest's rewards in two blocks, definite and probable, each with a vertical list of
 * rows and a grid. Init takes per-block row and column counts from CalculateCounts, then InitBlock
 * spreads the reward views over those two containers and hides the empty parts. The owning dialog
 * gets the bottom button block from here, and it can also inject extra content into the middle
 * area.
 */
using System;
using System.Collections.Generic;
using Sh.Clans.ClanResource;
using Sh.Rewards;
using Sh.Settings;
using Sh.Utils.Log;
using Sh.UnityUI.GuiSystem;
using Sh.UnityUI.Inventory;
using UnityEngine;
using UnityEngine.UI;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.UnityUI
{
    [Serializable]
    public class ChestContentRegular : ChestContentBase
    {
        [SerializeField] private GameObject _chains;

        [SerializeField, Header("Definitely")] private VerticalLayoutGroup _definitelyLayout;
        [SerializeField] private GridLayoutGroup _definitelyResourcesGrid;
        [SerializeField] private GameObject _definitelySpacer;
        [SerializeField] private VerticalLayoutGroup _definitelyRewardsLayout;

        [SerializeField, Header("Probably")] private VerticalLayoutGroup _probablyLayout;
        [SerializeField] private GridLayoutGroup _probablyResourcesGrid;
        [SerializeField] private GameObject _probablySpacer;
        [SerializeField] private VerticalLayoutGroup _probablyRewardsLayout;

        [SerializeField, Header("Buttons")] private GameObject _middleButtonsContainer;
        [SerializeField] private GameObject _bottomButtonsContainer;
        [SerializeField] private ChestContentButtonBlock _chestContentButtonBlockBottom;
        [SerializeField] private GameObject _chancesButton;

        [SerializeField, Header("Middle Content Block")] private RectTransform _middleContentParent;

        public ChestContentButtonBlock GetButtonBlock()
        {
            return _chestContentButtonBlockBottom;
        }

        /// <summary>
        /// The chances button needs both the global drop-chance setting and reward info for the
        /// chest, the same info that ChestRewardChancesDialog reads.
        /// </summary>
        public void Init(List<BaseChestReward> definitelyRewards, List<BaseChestReward> probablyRewards, int chestId)
        {
            var counts = CalculateCounts(definitelyRewards, probablyRewards);

            InitBlock(false, definitelyRewards, counts.DefinitelyElementsInRowsCount, counts.DefinitelyElementsInColumnsCount);
            InitBlock(true, probablyRewards, counts.ProbablyElementsInRowsCount, counts.ProbablyElementsInColumnsCount);

            bool showChances = GameSettings.ShowDropChances && DataHelper.Chests.HasChestRewardInfo(chestId);
            _chancesButton.SetActive(showChances);
        }

        public void HideButtons()
        {
            _middleButtonsContainer.SetActive(false);
            _bottomButtonsContainer.SetActive(false);
        }

        /// <summary>
        /// optional is false for the definite block and true for the probable block. If both counts
        /// are zero, the whole block layout is hidden and no views are created.
        /// </summary>
        private void InitBlock(bool optional, List<BaseChestReward> rewards, int elementsInRowsCount, int elementsInColumnsCount)
        {

            if ((elementsInRowsCount == 0) && (elementsInColumnsCount == 0))
            {
                // nothing inside
                var layout = !optional ? _definitelyLayout : _probablyLayout;
                if (layout != null)
                {
                    layout.gameObject.SetActive(false);
                }
                return;
            }

            // Sorted ascending, then loaded into a stack, which pops the last element first, so
            // views are created in descending weight. The first elementsInRowsCount views go to
            // the vertical list and the rest to the grid; for example, weights 1,2,3,4 with 2 rows
            // put 4 and 3 in rows and 2 and 1 in the grid.
            rewards.Sort((rev1, rev2) => rev1.GetSortWeight().CompareTo(rev2.GetSortWeight()));

            var middleRewardsContainerLayout = !optional ? _definitelyResourcesGrid : _probablyResourcesGrid;
            var bottomRewardsContainerLayout = !optional ? _definitelyRewardsLayout : _probablyRewardsLayout;
            var spacer = !optional ? _definitelySpacer : _probablySpacer;

            var stack = new Stack<BaseChestReward>(rewards);
            int rows = elementsInRowsCount;
            while (stack.Count != 0)
            {
                BaseChestReward reward = stack.Pop();

                GameObject rewardGameObject = CreateRewardView(reward, optional);
                // A null view is skipped without using up a row slot, so the next reward takes
                // that row.
                if (rewardGameObject == null)
                {
                    continue;
                }

                if (rows == 0)
                {
                    rewardGameObject.transform.SetParent(middleRewardsContainerLayout.transform, false);
                }
                else
                {
                    rewardGameObject.transform.SetParent(bottomRewardsContainerLayout.transform, false);
                    rows--;
                }
            }

            // With no rows, both the spacer and the rows layout are hidden; with no columns, the
            // grid is hidden.
            if (elementsInRowsCount == 0)
            {
                spacer.SetActive(false);
                bottomRewardsContainerLayout.gameObject.SetActive(false);
            }

            if (elementsInColumnsCount == 0)
            {
                middleRewardsContainerLayout.gameObject.SetActive(false);
            }
        }

        public void ShowChains()
        {
            if (_chains != null)
            {
                _chains.SetActive(true);
            }
        }

        public void SetMiddleContent(Transform content)
        {
            if (_middleContentParent == null)
            {
                Logger.Error("ChestContentRegular.SetMiddleContent no content parent");
                return;
            }

            // Reparenting keeps local values. Zeroing the viewport's offsetMin then aligns its
            // lower-left corner with its anchors.
            content.SetParent(_middleContentParent, false);
            _middleContentParent.gameObject.SetActive(true);

            ScrollViewport.offsetMin = Vector2.zero;
        }
    }
}
