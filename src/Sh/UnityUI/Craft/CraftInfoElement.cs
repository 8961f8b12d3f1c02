/*
 * Fills one info row for a craft element: background and label colors from its rarity, the
 * localized rarity name, its formatted duration, and one instantiated view per piece pack and per
 * resource cost under _resourcesTransform.
 */
using Sh.Settings;
using static Sh.Settings.Resources.Types;
using static Sh.Settings.CraftRules.Types;
using Sh.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Craft
{
	public class CraftInfoElement : MonoBehaviour
	{
		[SerializeField]
		private Image			_slotBackground			= null;
		[SerializeField]
		private Text			_rarityDescription		= null;
		[SerializeField]
		private Image			_timeIcon				= null;
		[SerializeField]
		private Text			_timeLabel				= null;

		[SerializeField]
		private RectTransform	_resourcesTransform		= null;
		[SerializeField]
		private CraftPieceSlot	_craftPieceViewPrefab	= null;
		[SerializeField]
		private PriceView		_priceViewPrefab		= null;


		/// <summary>
		/// Views are only added, never removed, so a second Init on the same row appends another
		/// set of piece and price views.
		/// </summary>
		public void Init(CraftElement craftElement)
		{
			Color slotColor			= GetRarityColor(craftElement.Rarity, true);
			Color rarityTextColor	= GetRarityColor(craftElement.Rarity, false);

			_slotBackground.color	= slotColor;
			_rarityDescription.text	= Localization.Get(GetRarityDescription(craftElement.Rarity));
			_rarityDescription.color = rarityTextColor;
			_timeLabel.text			= DateUtils.FormatSeconds(craftElement.Duration, 3);

			foreach (PiecePack pack in craftElement.CraftPiecesList)
			{
				CraftPieceSlot pieceView = Instantiate(_craftPieceViewPrefab, _resourcesTransform, false);
				pieceView.Init(pack, false);
			}
			foreach (ResourceValue resource in craftElement.CraftResources.ValuesList)
			{
				PriceView priceView = Instantiate(_priceViewPrefab, _resourcesTransform, false);
				priceView.Init(resource.Type, resource.Value, false, false, false);
			}
		}

		private static string GetRarityDescription(Rarity rarity)
		{
			return string.Format("LID.Craft.Rarity.{0}", rarity);
		}

		/// <summary>
		/// graphics selects the Craft color set used for the slot background; otherwise the
		/// CraftTooltip set used for the rarity text.
		/// </summary>
		private static Color GetRarityColor(Rarity rarity, bool graphics)
		{
			if (graphics)
			{
				return RarityColors.GetColor(rarity, SlotColorType.Craft);
			}
			return RarityColors.GetColor(rarity, SlotColorType.CraftTooltip);
		}
	}
}
