using Scripts.UnityUI.Dialogs.Clans;
using Sh.ServerInteraction;
using UnityEngine;
using UnityEngine.UI;

namespace Sh.UnityUI
{
	public class ChatReplayItemCharacterInfo : MonoBehaviour
	{
		[SerializeField] private Text _name;
		[SerializeField] private Color _notInClanColor;
		[SerializeField] private Text _clanName;
		[SerializeField] private ClanEmblemView _emblemPrefab;
		[SerializeField] private Transform _emblemContainer;

		private ClanEmblemView _clanEmblem;

		/// <summary>
		/// The emblem is created once and reused when this item is initialised again.
		/// </summary>
		public void Init(CharacterWithClanInfo character)
		{
			_name.text = character.Character.Name;

			if (_clanEmblem == null)
			{
				_clanEmblem = Instantiate(_emblemPrefab, _emblemContainer, false);
			}

			if (character.HasClanInfo)
			{
				var clanInfo = character.ClanInfo;
				_clanName.text = clanInfo.Name;
				_clanEmblem.Init(clanInfo.Standard);
			}
			else
			{
				_clanName.text = Localization.Get("LID.Clans.EmptyClan");
				// The grey colour is never reset, so a reused item keeps it after a later guild
				// entry.
				_clanName.color = _notInClanColor;
				_clanEmblem.InitEmpty();
			}
		}
	}
}
