using UnityEngine;

namespace Sh
{
	/// <summary>
	/// One chest of the gemstone chests group as its dialog shows it: the chest's good, the colour
	/// of its rarity and the caption of its place in the group.
	/// </summary>
	public class GemstoneChestWrapper
	{
		public ChestGoodEntity ChestGood { get; private set; }
		public Color Color { get; private set; }
		public string CountLid { get; private set; }

		public GemstoneChestWrapper(ChestGoodEntity chestGood, int place)
		{
			ChestGood = chestGood;
			CountLid = string.Format("LID.StoneChest.Count.{0}", place + 1);
			switch (chestGood.GetChest().Rarity)
			{
				case Settings.Rarity.UNCOMMON:
					Color = Palette.ChestGradientRarity.Uncommon;
					break;
				case Settings.Rarity.RARE:
					Color = Palette.ChestGradientRarity.Rare;
					break;
				case Settings.Rarity.EPIC:
					Color = Palette.ChestGradientRarity.Epic;
					break;
				case Settings.Rarity.LEGENDARY:
					Color = Palette.ChestGradientRarity.Legendary;
					break;
				case Settings.Rarity.ANCIENT:
					Color = Palette.ChestGradientRarity.Ancient;
					break;
				default:
					Color = Palette.ChestGradientRarity.Common;
					break;
			}
		}
	}
}
