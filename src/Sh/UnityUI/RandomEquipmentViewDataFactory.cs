/*
 * Adapts two reward sources to IRandomEquipmentViewData, the interface RandomEquipmentInfoDialog
 * reads. A shop good forwards its icon, name, description and sale lock to the shop entity, and
 * its rarity, stat ranges and gemstone slots to its RandomEquipmentGood form. Commander path data
 * resolves every listed reward to an Equipment at construction and derives its values from that
 * list.
 */
namespace Sh.UnityUI
{
	using System.Collections.Generic;
	using Sh.ServerInteraction;
	using Sh.Settings;

	public static class RandomEquipmentViewDataFactory
	{
		private class RandomEquipmentShopGood : IRandomEquipmentViewData
		{
			private readonly RandomRewardGoodEntity _shopGoodEntity;
			private readonly RandomEquipmentGood _randomEquipmentGood;

			internal RandomEquipmentShopGood(RandomRewardGoodEntity shopGoodEntity)
			{
				this._shopGoodEntity = shopGoodEntity;
				// Converted once here; every rarity, stat and gemstone query below goes to this
				// converted form.
				this._randomEquipmentGood = shopGoodEntity.As<RandomEquipmentGood>();
			}

			public string GetIcon()
			{
				return this._shopGoodEntity.GetIcon();
			}

			public string GetName()
			{
				return this._shopGoodEntity.GetName();
			}

			public string GetDescription()
			{
				return this._shopGoodEntity.GetDescription();
			}

			public bool LockedForSale()
			{
				return this._shopGoodEntity.LockedForSale();
			}

			public Rarity GetRarity()
			{
				return this._randomEquipmentGood.GetRarity();
			}

			public string GetRarityDescription()
			{
				return this._randomEquipmentGood.GetRarityDescription();
			}

			public Dictionary<UnitStat, IntRange> GetRequiredStatRanges()
			{
				return this._randomEquipmentGood.GetRequiredStatRanges();
			}

			public IntRange GetGemstoneSlots()
			{
				return this._randomEquipmentGood.GetGemstoneSlots();
			}
		}

		private class RandomEquipmentCommanderPath : IRandomEquipmentViewData
		{
			private readonly RandomRewardsInfo _randomRewards;

			private readonly Rarity _rarity;
			private readonly List<Equipment> _equipments; 

			internal RandomEquipmentCommanderPath(RandomRewardsInfo randomRewards)
			{
				this._randomRewards = randomRewards;
				this._equipments = new List<Equipment>();
				for (var i = 0; i < this._randomRewards.RewardsList.Count; i++)
				{
					var random = this._randomRewards.RewardsList[i];
					var reward = random.Reward;
					// Only equipment rewards can be resolved; the first reward of any other type
					// throws and no instance is built.
					if (reward.Type != Reward.Types.Type.EQUIPMENT_REWARD)
					{
						throw new System.NotImplementedException("Not yet implemented for non equipment reward!");
					}

					var equipmentReward = reward.GetExtension<EquipmentReward>(EquipmentReward.Ext);
					// The random equipment id wins only when present and positive. For example,
					// HasEquipmentRandom with id 0 falls back to the fixed Equipment's id.
					int equipmentId = equipmentReward.HasEquipmentRandom
					                  && equipmentReward.EquipmentRandom.EquipmentId > 0
						                  ? equipmentReward.EquipmentRandom.EquipmentId
						                  : equipmentReward.Equipment.EquipmentId;

					var equipment = DataHelper.EquipmentData.GetEquipment(equipmentId);
					this._equipments.Add(equipment);
					// Rarity comes from the first reward alone; an empty rewards list leaves it at
					// Rarity's default value.
					if (i == 0)
					{
						this._rarity = equipment.Rarity;
					}
				}
			}

			public string GetIcon()
			{
				return this._randomRewards.Icon;
			}

			public string GetName()
			{
				return Localization.Get(this._randomRewards.Name);
			}

			public string GetDescription()
			{
				return Localization.Get(this._randomRewards.Description);
			}

			public bool LockedForSale()
			{
				// Always locked, so the info dialog hides the buy button holder for this data.
				return true;
			}

			public Rarity GetRarity()
			{
				return this._rarity;
			}

			public string GetRarityDescription()
			{
				return ChestRewardEquipment.GetLocalizedEquipmentDescription(this.GetRarity());
			}

			public Dictionary<UnitStat, IntRange> GetRequiredStatRanges()
			{
				// Stat ranges and gemstone slots are recomputed from the equipment list on every
				// call rather than cached.
				return RandomEquipmentGood.GetRequiredStatRangesFromEquipments(this._equipments);
			}

			public IntRange GetGemstoneSlots()
			{
				return RandomEquipmentGood.GetGemstoneSlotsFromEquipments(this._equipments);
			}
		}

		public static IRandomEquipmentViewData CreateForShopGood(RandomRewardGoodEntity shopGoodEntity)
		{
			return new RandomEquipmentShopGood(shopGoodEntity);
		}

		public static IRandomEquipmentViewData CreateForCommanderPath(RandomRewardsInfo randomRewards)
		{
			return new RandomEquipmentCommanderPath(randomRewards);
		}
	}
}
