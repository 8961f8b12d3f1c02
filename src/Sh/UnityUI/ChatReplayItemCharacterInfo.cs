/*
 * Fills a reusable row with a character's name and clan, or an empty-clan label and emblem. The
 * emblem is created once and the clan label's starting colour is remembered on the first Init.
 */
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
		private Color? _clanNameColor;

		public void Init(CharacterWithClanInfo character)
		{
			_name.text = character.Character.Name;

			if (_clanEmblem == null)
			{
				_clanEmblem = Instantiate(_emblemPrefab, _emblemContainer, false);
			}

			// The first colour is captured before any Init changes it, giving clan entries a
			// colour to return to.
			if (_clanNameColor == null)
			{
				_clanNameColor = _clanName.color;
			}

			// Clan entries set the name, the remembered colour and the standard-based emblem.
			if (character.HasClanInfo)
			{
				var clanInfo = character.ClanInfo;
				_clanName.text = clanInfo.Name;
				_clanName.color = _clanNameColor.Value;
				_clanEmblem.Init(clanInfo.Standard);
			}
			else
			{
				_clanName.text = Localization.Get("LID.Clans.EmptyClan");
				// The grey colour is replaced by the original colour when a later guild
				// entry reuses this item.
				_clanName.color = _notInClanColor;
				_clanEmblem.InitEmpty();
			}
		}
	}
}
