/*
 * Shows one clan's place and name in a history entry and colours both on request; the emblem is
 * created from a prefab on the first Init and reused after that.
 */
using Scripts.UnityUI.Dialogs.Clans;
using Sh.ServerInteraction;
using UnityEngine;
using UnityEngine.UI;


namespace Sh.UnityUI.Dialogs.ClanWars.ClanWarHistory
{
	public class ClanWarHistoryClanPositionItem : MonoBehaviour
	{
		[SerializeField] private Text _position;
		[SerializeField] private Text _clanName;
		[SerializeField] private Transform _emblemContainer;
		[SerializeField] private ClanEmblemView _emblemPrefab;
		private ClanEmblemView _emblem;


		internal void Init(ClanWarsHistoryResponse.Types.ClanPosition clanPosition)
		{
			_position.text = string.Format("{0}.", clanPosition.Position);
			_clanName.text = clanPosition.Clan.Name;

			// Created only once per row, so rows that are reinitialised from the pool don't pile
			// up extra emblems.
			if (_emblem == null)
			{
				_emblem = Instantiate(_emblemPrefab);
				_emblem.transform.SetParent(_emblemContainer, false);
			}

			_emblem.Init(clanPosition.Clan.Standard);
		}

		internal void SetColors(Color positionColor, Color clanNameColor)
		{
			_position.color = positionColor;
			_clanName.color = clanNameColor;
		}
	}
}
