/*
 * Shows a clan's emblem and name. The emblem view is created on the first Init and reused by later
 * calls, which only re-initialise it with the new emblem.
 */
using Sh.Extensions;
using Scripts.UnityUI.Dialogs.Clans;
using static Sh.ServerInteraction.ClanInfo.Types;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI.Screens.Components
{
	public class CharacterClanInfoItem : MonoBehaviour
	{
		[SerializeField] private RectTransform _clanEmblemContainer;
		[SerializeField] private ClanEmblemView _clanEmblemPrefab;
		[SerializeField] private Text _clanName;

		private ClanEmblemView _clanEmblemItem;

		public void Init(ClanEmblem clanInfo, string clanName)
		{
			if (_clanEmblemItem == null)
			{
				_clanEmblemItem = Instantiate(_clanEmblemPrefab);
				_clanEmblemItem.transform.SetParent(_clanEmblemContainer, false);
			}

			_clanEmblemItem.Init(clanInfo);
			_clanName.text = clanName;
		}
	}
}
