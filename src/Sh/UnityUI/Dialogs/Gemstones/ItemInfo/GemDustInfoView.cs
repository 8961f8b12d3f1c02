/*
 * Fills the info panel for a gem dust item with a dust slot view, a localized header naming the
 * dust, the experience one unit gives, and up to two "where to get it" panels. The sources come
 * from linear scans over game data. One is the first gemstone whose first level lists this dust
 * first in a resources disenchant reward. The other is the first craft piece whose diffuse
 * settings list it first. A panel is hidden when no source matches. The stored dust data also
 * drives the share-to-chat visibility and payload.
 */
namespace Sh.UnityUI.Dialogs.Gemstones.ItemInfo
{
	using System.Linq;
	using Settings;
	using UnityEngine;
	using UnityEngine.UI;
	using UnityUI.Dialogs.ShareToChat;
	using Utils;
	using Logger = Utils.Log.Logger;

	public class GemDustInfoView : GemItemInfoView
	{
		[SerializeField]
		private GemDustView _dustViewPrefab;
		[SerializeField]
		private Transform _dustViewContainer;
		[SerializeField]
		private Text _gemDustHeader;
		[SerializeField]
		private Text _expText;

		[SerializeField]
		private Text _howToGetLabel;

		[SerializeField]
		private GameObject _gemstoneInfoPanel;
		[SerializeField]
		private Image _gemstoneImage;
		[SerializeField]
		private Text _gemstoneLabel;

		[SerializeField]
		private GameObject _craftPieceInfoPanel;
		[SerializeField]
		private Image _craftPieceImage;
		[SerializeField]
		private Text _craftPieceLabel;

		/// <summary>
		/// Created lazily on the first Init and reused by later Init calls.
		/// </summary>
		private GemDustView _dustView;
		private GemDustData _dustData;

		public override void Init(GemDragItemData data)
		{
			_howToGetLabel.text = Localization.Get("LID.GemDustInfoDialog.PurchaseDustFrom.Caption");

			_dustData = data as GemDustData;

			// For data of another type this logs and returns, having set only the how-to-get
			// caption. _dustData is then null, so IsShareToChatButtonVisible returns false.
			if (_dustData == null)
			{
				Logger.Error("GemDustInfoView.Init wrong data");
				return;
			}

			// The state is set before _dustView.Init so that the slot renders as selected.
			_dustData.State = GemDustData.StateType.Selected;

			if (_dustView == null)
			{
				_dustView = Instantiate(_dustViewPrefab);
				_dustView.transform.SetParent(_dustViewContainer, worldPositionStays: false);
			}

			_dustView.Init(_dustData);
			_dustView.SetReceivedBackground(true);

			_gemDustHeader.text = Localization.Get("LID.GemDustInfoDialog.Header", Localization.Get(DataHelper.GetResourceDescription(_dustData.GemDust.Type).Name));
			// Experience granted for a count of 1.
			_expText.text = StringUtils.FormatInt(DataHelper.Gemstones.GetExperienceForGemDust(_dustData.GemDust.Type, 1));

			var gemstone = FindGemstone(_dustData.GemDust.Type);

			if (null != gemstone)
			{
				_gemstoneInfoPanel.SetActive(true);

				_gemstoneImage.color = RarityColors.GetColor(gemstone.Rarity, SlotColorType.Reward);
				// The localization key ends with the rarity name from GetRarityToLid, for example
				// rarity EPIC gives "...Gemstone.Epic".
				_gemstoneLabel.text = Localization.Get("LID.GemDustInfoDialog.PurchaseDustFrom.Gemstone." + GetRarityToLid(gemstone.Rarity));
				_gemstoneLabel.color = RarityColors.GetColor(gemstone.Rarity);
			}
			else
			{
				_gemstoneInfoPanel.SetActive(false);
			}

			var craftPiece = FindCraftPiece(_dustData.GemDust.Type);

			if (null != craftPiece)
			{
				_craftPieceInfoPanel.SetActive(true);

				// Uses the small icon, falling back to the full icon when IconSmall is null or
				// empty.
				_craftPieceImage.sprite = Main.Instance.ResourcesManager.Icons.Get(string.IsNullOrEmpty(craftPiece.IconSmall) ? craftPiece.Icon : craftPiece.IconSmall);
				_craftPieceLabel.text = Localization.Get("LID.GemDustInfoDialog.PurchaseDustFrom.CraftPiece." + GetRarityToLid(craftPiece.Rarity));
				_craftPieceLabel.color = RarityColors.GetColor(craftPiece.Rarity);
			}
			else
			{
				_craftPieceInfoPanel.SetActive(false);
			}
		}

		private static Gemstone FindGemstone(ResourceType gemDustType)
		{
			var gemstons = DataHelper.Gemstones.GetAllGemstones();

			for (int i = 0; i < gemstons.Count; i++)
			{
				var gemstone = gemstons[i];

				// Skipped because LevelsList[0] is read next.
				if (gemstone.LevelsNullOrEmpty)
				{
					continue;
				}

				// Only the first level's disenchant rewards are checked, and for each resources
				// reward only its first resource is compared.
				var level = gemstone.LevelsList[0];

				for (int j = 0; j < level.DisenchantRewardsList.Count; j++)
				{
					var reward = level.DisenchantRewardsList[j];

					if (reward.Type == Reward.Types.Type.RESOURCES_REWARD)
					{
						var resourceReward = reward.GetExtension(ServerInteraction.ResourcesReward.Ext);
						
						if (!resourceReward.Resources.ValuesNullOrEmpty && resourceReward.Resources.ValuesList[0].Type == gemDustType)
						{
							return gemstone;
						}
					}
				}
			}

			return null;
		}

		private static CraftPiece FindCraftPiece(ResourceType gemDustType)
		{
			var craftPieces = DataHelper.Craft.GetAllCraftPieces();

			for (int i = 0; i < craftPieces.Count; i++)
			{
				var craftPiece = craftPieces[i];
				// The diffuse settings are fetched and searched once per craft piece. Only the
				// first diffuse resource of a matching setting is compared.
				var diffuseSettings = DataHelper.Gemstones.GetCraftPieceDiffuseSettings().FirstOrDefault(s => s.CraftPieceId == craftPiece.Id);

				if (null != diffuseSettings && diffuseSettings.DiffuseResources.ValuesList[0].Type == gemDustType)
				{
					return craftPiece;
				}
			}

			return null;
		}

		private static string GetRarityToLid(Rarity rarity)
		{
			var raritName = rarity.ToString();
			// Keeps the first character and lowercases the rest, for example "LEGENDARY" becomes
			// "Legendary".
			return raritName[0] + raritName.ToLower().Substring(1);
		}

		public override bool IsShareToChatButtonVisible()
		{
			// Requires the normal location and data that passed Init.
			return Game.IsOurNormalLocation() && _dustData != null && _dustData.GemDust != null;
		}

		public override void HandleShareToChat(ShareToChatDialogButtons buttonsType)
		{
			var shareToChatDialog = Main.Instance.GuiManager.ShowDialog<ShareToChatDialog>();
			shareToChatDialog.Init(new ShareResourceController(_dustData.GemDust.Type, _dustData.Count(), buttonsType, _dustData.GemDust.GetRarity()));
		}
	}
}
