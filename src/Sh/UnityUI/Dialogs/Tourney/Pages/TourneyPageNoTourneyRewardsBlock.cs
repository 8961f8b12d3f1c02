/*
 * Fills a fixed set of serialized icon-and-count slots from a list of rewards. Init first hides
 * every slot. ConvertRewardsToData then flattens the rewards into display entries: one per
 * resource in a resources reward, one per chest reward, and one placeholder for unknown types.
 * These entries fill the slots in order, and entries beyond the last slot are dropped after an
 * error is logged.
 */
using System;
using System.Collections.Generic;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UI;
using Sh.Utils.Log;
using UnityEngine;
using UnityEngine.UI;
using Logger = Sh.Utils.Log.Logger;

namespace Sh.UnityUI.Dialogs.Tourney.Pages
{
	public class TourneyPageNoTourneyRewardsBlock : MonoBehaviour
	{
		/// <summary>
		/// One reward slot: _object is the part switched on and off, while _text and _icon receive
		/// the formatted count and the sprite.
		/// </summary>
		[Serializable]
		private class TextWithIcon
		{
			[SerializeField]
			private Text _text;
			[SerializeField]
			private Image _icon;
			[SerializeField]
			private GameObject _object;
			public void SetActive(bool value)
			{
				_object.SetActive(value);
			}

			public void SetData(Data value)
			{
				_text.text = StringUtils.FormatInt(value.Count);
				_icon.sprite = value.Sprite;
				_icon.preserveAspect = true;
			}

			public struct Data
			{
				public int Count;
				public Sprite Sprite;
			}
		}
		[SerializeField]
		private TextWithIcon[] _rewards;

		public void Init(IList<Reward> rewards, int maxCount)
		{
			// Slots the loop below does not reach stay hidden, so fewer rewards than slots leaves
			// the tail of the row empty.
			foreach (TextWithIcon reward in _rewards)
			{
				reward.SetActive(false);
			}
			IEnumerable<TextWithIcon.Data> data = ConvertRewardsToData(rewards);
			int currentSlot = 0;
			foreach (TextWithIcon.Data dataItem in data)
			{
				// With 4 slots and 6 entries, entries 0 to 3 are shown, and the error is logged
				// once when the fifth entry arrives before the loop exits.
				if (currentSlot >= _rewards.Length)
				{
					Logger.Error("TourneyPageNoTourneyRewardsBlock.Init not enough slots for rewards");
					break;
				}
				TextWithIcon textWithIcon = _rewards[currentSlot];
				textWithIcon.SetData(dataItem);
				textWithIcon.SetActive(true);
				currentSlot++;
			}
		}

		private static IEnumerable<TextWithIcon.Data> ConvertRewardsToData(IEnumerable<Reward> rewards)
		{
			List<TextWithIcon.Data> data = new List<TextWithIcon.Data>();
			bool isLoggedErrorMessage = false;
			foreach (Reward reward in rewards)
			{
				switch (reward.Type)
				{
					case Reward.Types.Type.RESOURCES_REWARD:
						ResourcesReward resourcesReward = reward.GetExtension(ResourcesReward.Ext);
						foreach (Sh.Settings.Resources.Types.ResourceValue resource in resourcesReward.Resources.ValuesList)
						{
							TextWithIcon.Data item;
							item.Sprite = Main.Instance.SpriteStorages.ResourceIcons.GetGameResourceSprite(resource.Type);
							item.Count = resource.Value;
							data.Add(item);
						}
						break;
					// A chest reward that fails to resolve is reported and skipped, and the
					// remaining rewards still convert.
					case Reward.Types.Type.CHEST_REWARD:
						try
						{
							ChestReward chestReward = reward.GetExtension(ChestReward.Ext);
							Chest rewardChest = DataHelper.Chests.GetChest(chestReward.ChestId);
							TextWithIcon.Data item;
							item.Sprite = rewardChest.GetSmallIcon();
							item.Count = chestReward.Amount;
							data.Add(item);
						}
						catch (Exception ex)
						{
							ErrorHandler.SilentReportException("TextWithIcon.ConvertRewardsToData", ex);
						}
						break;
					default:
						// Only the first reward of an unknown type produces a placeholder entry
						// with count 1; later unknown rewards add nothing.
						if (!isLoggedErrorMessage)
						{
							Logger.Error("TextWithIcon.ConvertRewardsToData unexpected reward type " + reward.Type);
							var item = new TextWithIcon.Data();
							item.Sprite = Main.Instance.SpriteStorages.SmallRewardIcons.GetSprite("abstractPrize");
							item.Count = 1;
							data.Add(item);
							isLoggedErrorMessage = true;
						}
						break;
				}
			}
			return data;
		}
	}
}
