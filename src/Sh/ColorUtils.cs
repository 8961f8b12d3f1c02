/*
 * Shared colour constants for UI code: selection and warning tints from the palette, text outline
 * settings, per-resource colours and inactive trophy item colours.
 */
using System.Collections.Generic;
using Sh.Settings;
using Sh.UI;
using UnityEngine;

namespace Sh
{
	public static class ColorUtils
	{
		/// <summary>
		/// Palette colours are read once, when the class initialises, so later palette changes do
		/// not reach these fields.
		/// </summary>
		public static readonly Color Selection = Palette.GetColor(Palette.Elements.Default);
		public static readonly Color SelectionWarning = Palette.GetColor(Palette.Elements.Active);
		public static readonly Color SelectionWithSignStat = Palette.GetColor(Palette.Elements.Player);
		public static readonly Color DesaturatedTextColor = new Color(0.9f, 0.9f, 0.9f);
		public static readonly Color DesaturatedOutlineColor = new Color(0f, 0f, 0f, 0.5f);
		public static readonly Color OutlineColor = UIUtils.RgbaToColor(0, 0, 0, 128);
		public static readonly Vector2 OutlineDistance = new Vector2(3, -3);
		/// <summary>
		/// Reading a resource type missing from this map with the indexer throws
		/// KeyNotFoundException.
		/// </summary>
		public static readonly Dictionary<ResourceType, Color> ResourceColors = new Dictionary<ResourceType, Color>
		{
			{ResourceType.MANA, UIUtils.HexToColor("#724990")},
			{ResourceType.FOOD, UIUtils.HexToColor("#D09C5C")},
			{ResourceType.GOLD, UIUtils.HexToColor("#277C5C")},
			{ResourceType.DIAMOND, Color.yellow},
			{ResourceType.WOOD, UIUtils.HexToColor("#8F5C44")},
			{ResourceType.IRON, UIUtils.HexToColor("#3B5DBB")},
			{ResourceType.INK, Color.magenta},
		};
		/// <summary>
		/// Unlike its neighbours this field is writable, so any code can change it for all later
		/// readers.
		/// </summary>
		public static Color Warning = Palette.GetColor(Palette.Elements.Negative);

		public static readonly Color TrophyItemGradientInactive = UIUtils.HexToColor("#7e7e7e");
		public static readonly Color TrophyItemGlowInactive = UIUtils.HexToColor("#ffffff");
	}
}
