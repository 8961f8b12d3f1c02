/*
 * Fills the info panel for a gem scroll. It shows a scroll slot view without a counter, a
 * localized header, the chance bonus as a percentage, and a rarity label and panel color chosen by
 * scroll type. The stored scroll data also drives share-to-chat visibility and the shared payload.
 */
namespace Sh.UnityUI.Dialogs.Gemstones.ItemInfo
{
	using System;
	using System.Linq;
	using Settings;
	using UnityEngine;
	using UnityEngine.UI;
	using UnityUI.Dialogs.ShareToChat;
	using Utils;
	using Logger = Utils.Log.Logger;

	public class GemScrollInfoView : GemItemInfoView
	{
		[SerializeField]
		private GemScrollView _scrollViewPrefab;
		[SerializeField]
		private Transform _scrollViewContainer;
		[SerializeField]
		private Text _gemScrollHeader;
		[SerializeField]
		private Text _chanceText;
		[SerializeField]
		private Image _rarityPanel;
		[SerializeField]
		private Text _gemScrollRarityText;
		[SerializeField]
		private GemScrollTypeColor[] _colors;

		/// <summary>
		/// Created lazily on the first Init and reused by later Init calls.
		/// </summary>
		private GemScrollView _scrollView;
		private GemScrollData _scrollData;

		public override void Init(GemDragItemData data)
		{
			_scrollData = data as GemScrollData;

			// For data of another type this logs and returns. _scrollData is then null, so
			// IsShareToChatButtonVisible returns false.
			if (_scrollData == null)
			{
				Logger.Error("GemScrollInfoView.init wrong data");
				return;
			}

			_scrollData.State = GemScrollData.StateType.Selected;

			if (_scrollView == null)
			{
				_scrollView = Instantiate(_scrollViewPrefab);
				_scrollView.transform.SetParent(_scrollViewContainer, false);
			}

			_scrollView.Init(_scrollData);
			_scrollView.HideCounter();
			_scrollView.SetReceivedBackground(true);

			_gemScrollHeader.text = Localization.Get("LID.GemScrollInfoDialog.Header",
				Localization.Get(DataHelper.GetResourceDescription(_scrollData.GemScroll.Type).Name));

			// Chance is a fraction that is scaled and rounded, for example 0.15 gives 15 and the
			// text "+15%".
			int chanceValue = MathUtils.RoundToInt(_scrollData.GemScroll.Chance.Chance * 100f);
			_chanceText.text = string.Format("+{0}%", StringUtils.FormatInt(chanceValue));

			_gemScrollRarityText.text = Localization.Get(GetGemScrollRarityText(_scrollData.GemScroll.Type));
			// First throws if _colors has no entry for this type, so the serialized array must
			// cover every scroll type this view shows.
			_rarityPanel.color = _colors.First(c => c.GemScrollType == _scrollData.GemScroll.Type).Color;
		}

		public override bool IsShareToChatButtonVisible()
		{
			return Game.IsOurNormalLocation() && _scrollData != null && _scrollData.GemScroll != null;
		}

		public override void HandleShareToChat(ShareToChatDialogButtons buttonsType)
		{
			var shareToChatDialog = Main.Instance.GuiManager.ShowDialog<ShareToChatDialog>();
			shareToChatDialog.Init(new ShareResourceController(_scrollData.GemScroll.Type, _scrollData.Count(), buttonsType, _scrollData.GemScroll.GetRarity()));
		}

		public static string GetGemScrollRarityText(ResourceType type)
		{
			switch (type)
			{
				case ResourceType.GEM_SCROLL_COMMON:
					return "LID.GemScrollInfoDialog.CommonGemScroll";

				case ResourceType.GEM_SCROLL_UNCOMMON:
					return "LID.GemScrollInfoDialog.UncommonGemScroll";

				case ResourceType.GEM_SCROLL_RARE:
					return "LID.GemScrollInfoDialog.RareGemScroll";

				case ResourceType.GEM_SCROLL_EPIC:
					return "LID.GemScrollInfoDialog.EpicGemScroll";

				case ResourceType.GEM_SCROLL_LEGENDARY:
					return "LID.GemScrollInfoDialog.LegendaryGemScroll";

				// Types outside the five scroll types yield an empty key, which is then passed to
				// Localization.Get.
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// Serialized pairing of a scroll type with its rarity panel color, set in the inspector.
		/// </summary>
		[Serializable]
		public struct GemScrollTypeColor
		{
			public ResourceType GemScrollType;
			public Color Color;
		}
	}
}
