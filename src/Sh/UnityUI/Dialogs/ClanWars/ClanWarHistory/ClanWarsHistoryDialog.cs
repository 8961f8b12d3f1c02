/*
 * Start shows a throbber and requests the clan war history. Init later builds one carousel data
 * item per returned entry, or shows the empty text when there are none. When the details of an
 * entry are requested, all active dialogs are closed and the location switches to the clan war map
 * for that war id.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.LocationState;
using Sh.ServerInteraction;
using Sh.ServerInteraction.Commands;
using UnityEngine;


namespace Sh.UnityUI.Dialogs.ClanWars.ClanWarHistory
{
	public class ClanWarsHistoryDialog : BaseDialog
	{
		[SerializeField] private ClanWarsHistoryCarousel _carousel;
		[SerializeField] private GameObject _throbber;
		[SerializeField] private GameObject _emptyHistoryText;
		private List<ClanWarHistoryCarouselData> _clanWarLogDataItems;


		private void Start()
		{
			_emptyHistoryText.SetActive(false);
			_throbber.gameObject.SetActive(true);

			ClanWarsHistoryCommands.RequestGetClanWarsHistory();
		}


		internal void Init(IList<ClanWarsHistoryResponse.Types.ClanWarHistoryEntry> logs)
		{
			_throbber.gameObject.SetActive(false);
			// An empty list leaves the carousel uninitialised and shows only the empty-history
			// text.
			_emptyHistoryText.SetActive(!logs.Any());

			if (logs.Any())
			{
				_clanWarLogDataItems = new List<ClanWarHistoryCarouselData>();
				for (var i = 0; i < logs.Count; i++)
				{
					var clanWarLogDataItem = new ClanWarHistoryCarouselData(logs[i]);
					_clanWarLogDataItems.Add(clanWarLogDataItem);
					clanWarLogDataItem.OnTryLoadClanWarState += OnTryLoadClanWarResult;
				}

				_carousel.Init(_clanWarLogDataItems, null);
			}
		}

		private void OnTryLoadClanWarResult(ClanWarHistoryCarouselData data)
		{
			Main.Instance.GuiManager.CloseActiveDialogs();
			Game.Instance.Location.SetState(new MainStateClanWarMap(data.ClanWarId));
		}
	}
}
