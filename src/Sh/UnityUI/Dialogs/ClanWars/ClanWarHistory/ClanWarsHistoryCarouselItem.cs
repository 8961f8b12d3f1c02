/*
 * Renders one clan war history entry: the time since it ended, the player's clan placement, the
 * rating and resource rewards, and the clan rows sorted by place. Rows come from a stack pool.
 * Clear deactivates and pushes every active row. GetNewClanPositionItem pops a row or instantiates
 * a new one under the container. The details button asks the data to start loading the war, and
 * RefreshButtons then swaps the button for a throbber.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.ServerInteraction.Commands;
using Sh.Utils;
using UnityEngine;
using UnityEngine.UI;
using Log = Sh.Utils.Log;


namespace Sh.UnityUI.Dialogs.ClanWars.ClanWarHistory
{
	public class ClanWarsHistoryCarouselItem : CarouselItem<ClanWarHistoryCarouselData>
	{
		private readonly List<ClanWarHistoryClanPositionItem> _positionItems = new List<ClanWarHistoryClanPositionItem>();
		private readonly Stack<ClanWarHistoryClanPositionItem> _positionItemsPull = new Stack<ClanWarHistoryClanPositionItem>();
		/// <summary>
		/// Scrolling is turned on only with 7 or more rows.
		/// </summary>
		private const int MaxItemsWithoutScroll = 6;
		[SerializeField] private Text _dateText;
		[SerializeField] private Text _positionText;
		[SerializeField] private Text _clanRatingText;
		[SerializeField] private Text _clanResourceText;
		[SerializeField] private Transform _clanPositionTransform;
		[SerializeField] private ClanWarHistoryClanPositionItem _positionPrefab;
		[SerializeField] private ScrollRect _scrollRect;
		[SerializeField] private Desaturation _buttonDesaturation;
		[SerializeField] private GameObject _throbber;
		[SerializeField] private ClanPlaceColors _colors;


		public override ClanWarHistoryCarouselData Data { get; protected set; }


		public override void Init(ClanWarHistoryCarouselData data)
		{
			Data = data;
			RefreshView();
		}


		private void RefreshView()
		{
			_dateText.text = Localization.Get("LID.ClanWarsHistory.Time.Ago", DateUtils.FormatSeconds(GameTime.ServerTime - Data.EndTime, 2));

			// Stays -1 when the player has no clan, so the player colour match below uses -1.
			var clanId = -1;
			if (Main.Instance.Session.ClanManager.IsPlayerInClan())
			{
				clanId = Main.Instance.Session.ClanManager.GetPlayerClan().Id;
				var playerClanInfo = Data.ClanPositionsList.FirstOrDefault(p => p.Clan.Id == clanId);
				// Place 1 shows the win text. Any other place fills the position text; for
				// example, place 3 passes 3 to that key.
				_positionText.text = playerClanInfo.Position == 1 ? Localization.Get("LID.ClanWarsHistory.Win") : Localization.Get("LID.ClanWarsHistory.Position", playerClanInfo.Position);
				_positionText.color = _colors.GetPlaceColor(playerClanInfo.Position);
			}
			else
			{
				_positionText.text = string.Empty;
				Log.Logger.Warning("Player is not in clan!");
			}
			_clanRatingText.text = string.Format("x{0}", StringUtils.FormatInt(Data.ClanRating));
			_clanResourceText.text = string.Format("x{0}", StringUtils.FormatInt(Data.ClanResource));

			// Ascending by position, so rows appear 1, 2, 3 and so on; this sorts the data's list
			// copy in place.
			Data.ClanPositionsList.Sort((c1, c2) => c1.Position.CompareTo(c2.Position));
			for (int i = 0; i < Data.ClanPositionsList.Count; i++)
			{
				var clanPositionInfo = Data.ClanPositionsList[i];
				var clanPositionItem = GetNewClanPositionItem(clanPositionInfo);
				_positionItems.Add(clanPositionItem);
				// The place colour tints the position. The name uses PlayerClanColor only on the
				// row whose clan id equals clanId.
				clanPositionItem.SetColors(_colors.GetPlaceColor(clanPositionInfo.Position), clanPositionInfo.Clan.Id != clanId ? _colors.DefaultColor : _colors.PlayerClanColor);
			}

			_scrollRect.enabled = _positionItems.Count > MaxItemsWithoutScroll;

			RefreshButtons();
		}

		private void RefreshButtons()
		{
			// While the war is loading, the throbber replaces the details button. The button is
			// greyed out when the entry has no clan war id.
			_throbber.SetActive(Data.IsWaitClanWarState);
			_buttonDesaturation.gameObject.SetActive(!Data.IsWaitClanWarState);
			_buttonDesaturation.SetDesaturate(!Data.HasClanWarId);
		}

		private ClanWarHistoryClanPositionItem GetNewClanPositionItem(ServerInteraction.ClanWarsHistoryResponse.Types.ClanPosition position)
		{
			ClanWarHistoryClanPositionItem item;
			if (_positionItemsPull.Count > 0)
			{
				item = _positionItemsPull.Pop();
			}
			else
			{
				item = Instantiate(_positionPrefab);
				item.transform.SetParent(_clanPositionTransform, false);
			}

			item.gameObject.SetActive(true);
			item.Init(position);
			return item;
		}

		public override void Clear()
		{
			// Walks from the last row back to the first. Because of that, the next fill pops the
			// rows in their original order.
			for (var i = _positionItems.Count(); i > 0; i--)
			{
				_positionItemsPull.Push(_positionItems[i - 1]);
				_positionItems[i - 1].gameObject.SetActive(false);
			}
			_positionItems.Clear();
		}

		public void OnDetailsButtonClick()
		{
			// An entry without a clan war id can't be opened, so a message is shown and the
			// waiting state stays unset.
			if (!Data.HasClanWarId)
			{
				Main.Instance.GuiManager.ShowMessage(Localization.Get("LID.ClanWarsHistory.HistoryUnavailable"));
				return;
			}

			Data.TryGetLoadClanWarState();

			RefreshButtons();
		}


		[Serializable]
		public struct ClanPlaceColors
		{
			public Color DefaultColor;
			public Color FirstPlaceColor;
			public Color SecondPlaceColor;
			public Color ThirdPlaceColor;
			public Color PlayerClanColor;


			/// <summary>
			/// Places 1 to 3 get their own colours. Every other place, including 0 or negative
			/// values, gets DefaultColor.
			/// </summary>
			public Color GetPlaceColor(int place)
			{
				switch (place)
				{
					case 1:
						return FirstPlaceColor;
					case 2:
						return SecondPlaceColor;
					case 3:
						return ThirdPlaceColor;
					default:
						return DefaultColor;
				}
			}
		}
	}
}
