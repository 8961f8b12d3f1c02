/*
 * Builds one message's row of reward icons from a list of Reward records. Init groups them:
 * resources are summed into one collection, chests are counted per chest id, gemstones are kept
 * one per record, and rewards of unknown type are only counted. If the distinct icons would exceed
 * the given maximum, all of them collapse into one generic icon with a total count. The other
 * methods act on the icons already in _container.
 */
using System;
using System.Collections.Generic;
using Sh;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.UI;
using Sh.Utils.Log;
using UnityEngine;
using UnityEngine.UI;
using Logger = Sh.Utils.Log.Logger;

namespace Scripts.UnityUI.Dialogs.AdminMessages
{
	public class NewsItemRewards : MonoBehaviour
	{
		[SerializeField] private Text _rewardsDescriptionLabel;
		[SerializeField] private Text _rewardsClaimedLabel;
		[SerializeField] private Button _claimRewardButton;
		[SerializeField] private NewsItemReward _rewardPrefab;
		[SerializeField] private RectTransform _container;

		public const string AbstractRewardSpriteName = "abstractPrize";
		public void Init(IList<Reward> rewards, int maxPossibleRewardCount)
		{
			Clear();

			// Maps chest id to the number of rewards with that id, so two rewards for the same
			// chest give one icon labelled "x2".
			var chestsRewards = new Dictionary<int, int>();
			var typesUnknown = 0;
			var resourceRewards = new ResourcesCollection();
			var gemstoneRewards = new List<GemstoneReward>();

			foreach (var reward in rewards)
			{
				switch (reward.Type)
				{
					case Reward.Types.Type.NO_REWARD:
						break;
					case Reward.Types.Type.RESOURCES_REWARD:
						var resRew = reward.GetExtension(ResourcesReward.Ext);
						resourceRewards += ResourcesCollection.CreateFromData(resRew.Resources);
						break;
					case Reward.Types.Type.CHEST_REWARD:
						var chest = reward.GetExtension(ChestReward.Ext);
						if (chestsRewards.ContainsKey(chest.ChestId) == false)
						{
							chestsRewards[chest.ChestId] = 1;
						}
						else
						{
							chestsRewards[chest.ChestId] = chestsRewards[chest.ChestId] + 1;
						}
						break;
					case Reward.Types.Type.GEMSTONE_REWARD:
						gemstoneRewards.Add(reward.GetExtension(GemstoneReward.Ext));
						break;
					default:
						typesUnknown++;
						break;
				}
			}

			// Any number of unknown types takes one slot, since they all share the generic icon.
			var possibleRews = resourceRewards.Count + chestsRewards.Count + gemstoneRewards.Count 
			                   + (typesUnknown>0 ? 1 : 0);
            
			if (possibleRews > maxPossibleRewardCount)
			{
				// Example with a maximum of 3: two resource kinds, one chest id and one gemstone
				// give 2+1+1 = 4 slots. No individual icons are made, and typesUnknown becomes
				// 0+2+1 = 3, shown as "x3". Math.Max counts resources as at least 1, and gemstones
				// are not added to the total.
				typesUnknown += Math.Max(resourceRewards.Count, 1) + chestsRewards.Count;
			}
			else
			{
				foreach (var reward in chestsRewards)
				{
					var chest = DataHelper.Chests.GetChest(reward.Key);
					var rewardView = Instantiate(_rewardPrefab, _container, false);
					rewardView.Init(chest.GetSmallIcon(), $"x{reward.Value}");
				}
				
				foreach (var reward in gemstoneRewards)
				{
					var gemstone = DataHelper.Gemstones.GetGemstone(reward.Gemstone.GemstoneId);

					// A gemstone id with no data is logged and skipped, so fewer icons than
					// counted may appear.
					if (gemstone == null)
					{
						Logger.Error("NewsItemRewards.Init no gemstone data found");
						continue;
					}
					
					var rewardView = Instantiate(_rewardPrefab, _container, false);
					rewardView.InitForGemstone(reward.Gemstone, gemstone, $"x{reward.Count.FormatInt()}");
				}

				foreach (var reward in resourceRewards)
				{
					var rewardView = Instantiate(_rewardPrefab, _container, false);
					rewardView.Init(Main.Instance.SpriteStorages.ResourceIcons.GetGameResourceSprite(reward.Key),
						$"x{reward.Value.FormatInt()}");
				}
			}

			// Runs in both branches: after the individual icons, or alone when the row overflowed.
			if (typesUnknown > 0)
			{
				var reward = Instantiate(_rewardPrefab);
				reward.Init(Main.Instance.SpriteStorages.SmallRewardIcons.GetSprite(AbstractRewardSpriteName),
					$"x{typesUnknown}");
				reward.transform.SetParent(_container, false);
			}
		}

		/// <summary>
		/// The int.MaxValue limit means this overload never collapses rewards.
		/// </summary>
		public void Init(List<Reward> rewards)
		{
			Init (rewards.AsReadOnly(), int.MaxValue);
		}

		void Clear()
		{
			_container.DestroyChildren();
		}

		public int GetRewardsCount()
		{
			return _container.childCount;
		}

		/// <summary>
		/// Every child must be a RectTransform, or the cast throws.
		/// </summary>
		public void  SetRewardsScale(float scale)
		{
			var vectorScale = new Vector3(scale,scale,scale);
			for (var i = 0; i < _container.childCount; i++)
			{
				RectTransform rTrans =  (RectTransform)_container.GetChild(i);
				rTrans.localScale = vectorScale;
			}
		}

		/// <summary>
		/// true hides the icons, description and button and shows only the claimed label.
		/// </summary>
		public void SetRewardsClaimedState(bool claim)
		{
			_container.gameObject.SetActive(!claim);
			_rewardsDescriptionLabel.gameObject.SetActive(!claim);

			_claimRewardButton.gameObject.SetActive(!claim);
			_rewardsClaimedLabel.gameObject.SetActive(claim);
		}

	}

}
