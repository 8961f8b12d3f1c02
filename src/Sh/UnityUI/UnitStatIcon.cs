/*
 * Finds stat sprites by name. It keeps the part of the stat's icon string after its last
 * underscore and returns the first sprite in the normal list or the training list whose name
 * matches exactly. It returns null when no sprite matches.
 */
namespace Sh.UnityUI
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Settings;
	using UnityEngine;

	public class UnitStatIcon : MonoBehaviour
	{
		[SerializeField]
		private List<Sprite> sprites;

		[SerializeField]
		private List<Sprite> _trainSprites;

		public Sprite GetSpriteByStat(UnitStat stat)
		{
			string iconName = GetStatIconName(stat);
			return sprites.FirstOrDefault(sprite => iconName == sprite.name);
		}

		public Sprite GetSpiteByName(string spriteName)
		{
			string iconName = ExtractUnitStatIcon(spriteName);
			return sprites.FirstOrDefault(sprite => iconName == sprite.name);
		}

		private static string GetStatIconName(UnitStat stat)
		{
			UnitStatDescription description = DataHelper.StatData.GetUnitStatDescription(stat);
			return ExtractUnitStatIcon(description.Icon);
		}

		private static string ExtractUnitStatIcon(string iconName)
		{
			// For example, "a_b_c" gives "c". A name without underscores is returned unchanged.
			string[] icons = iconName.Split('_');
			return icons[icons.Length -1];
		}

		public Sprite GetTrainSpriteByStat(UnitStat stat)
		{
			string iconName = GetStatIconName(stat);
			return _trainSprites.FirstOrDefault(sprite => iconName == sprite.name);
		}
	}
}
