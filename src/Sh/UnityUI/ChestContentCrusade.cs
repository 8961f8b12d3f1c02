/*
 * Lays out a chest's guaranteed and possible rewards in two vertical blocks, using the split from
 * CalculateCounts. The first rewards of each block sit one per line, and the rest go into row
 * objects that hold two each. A block with nothing to show is hidden along with its title.
 */
using System;
using System.Collections.Generic;
using Sh.Rewards;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
	[Serializable]
	public class ChestContentCrusade : ChestContentBase
	{
		[SerializeField] private Text _layoutDefinitelyTitle;
		[SerializeField] private VerticalLayoutGroup _layoutDefinitely;
		[SerializeField] private Text _layoutProbablyTitle;
		[SerializeField] private VerticalLayoutGroup _layoutProbably;
		[SerializeField] private GameObject _rowObjectPrefab;

		public void Init(List<BaseChestReward> definitelyRewards, List<BaseChestReward> probablyRewards)
		{
			Counts counts = CalculateCounts(definitelyRewards, probablyRewards);
			
			InitBlock(definitelyRewards, _layoutDefinitely, _layoutDefinitelyTitle, counts.DefinitelyElementsInRowsCount, counts.DefinitelyElementsInColumnsCount);
			InitBlock(probablyRewards, _layoutProbably, _layoutProbablyTitle, counts.ProbablyElementsInRowsCount, counts.ProbablyElementsInColumnsCount);
		}

		private void InitBlock(List<BaseChestReward> rewards, VerticalLayoutGroup layout, Text title, int elementsInRowsCount, int elementsInColumnsCount)
		{
			var hasRewards = elementsInRowsCount != 0 || elementsInColumnsCount != 0;
			
			title.gameObject.SetActive(hasRewards);
			layout.gameObject.SetActive(hasRewards);

			if (!hasRewards)
			{
				return;
			}
			
			// Sorting ascending and then pushing onto a stack makes Pop return the highest weight
			// first, so the heaviest rewards get the single lines. This sorts the caller's list in
			// place.
			rewards.Sort((rev1, rev2) => rev1.GetSortWeight().CompareTo(rev2.GetSortWeight()));
			var stack = new Stack<BaseChestReward>(rewards);
			GameObject rowObject = null;
			var rowsCountLeft = elementsInRowsCount;

			while (stack.Count != 0)
			{
				BaseChestReward reward = stack.Pop();
				GameObject go = CreateRewardView(reward, true);
				// A skipped reward does not use up a single-line slot.
				if (go == null) continue;

				if (rowsCountLeft == 0)
				{
					if (rowObject == null)
					{
						rowObject = UnityEngine.Object.Instantiate(_rowObjectPrefab);
						rowObject.transform.SetParent(layout.transform, false);
						rowObject.SetActive(true);
					}
					
					go.transform.SetParent(rowObject.transform, false);
					// After two children the row is full, and clearing it makes the next reward
					// start a new row. An odd remainder leaves the last row with one item.
					if (rowObject.transform.childCount >= 2)
					{
						rowObject = null;
					}
				}
				else
				{
					go.transform.SetParent(layout.transform, false);
					rowsCountLeft -= 1;
				}
			}
		}
	}
}
