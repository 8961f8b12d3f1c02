/*
 * Builds the list of character rating entries from a server payload of characters and their clans,
 * and fills it only when it is first read. The constructor pairs each character with its clan in
 * an extension, using a null clan when the character's clan id is not in the clan list. Derived
 * constructors may adjust these extensions. The first call to GetRatingEntriesList then turns each
 * extension into an entry through CreateRatingEntry and sorts the list once.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Sh.Clans;
using Sh.ServerInteraction;

namespace Sh {
	public abstract class RatingTopCharacterContainer<TRatingEntry, TDataExtension> : RatingTopContainer<TRatingEntry, TDataExtension> where TRatingEntry : RatingTopEntry<TDataExtension> where TDataExtension : RatingTopCharacterDataExtension, new() {
		private bool _init;
		protected readonly List<TDataExtension> ExtensionsList = new List<TDataExtension>();

		protected RatingTopCharacterContainer([NotNull] CharactersWithClansInfo characters) {
			// ToDictionary throws if the clan list holds the same clan id twice.
			Dictionary<int, IClanData> clanByIdDict = characters.ClanInfoList.ToDictionary(clanInfo => clanInfo.Id, clanInfo => (IClanData) new ClanData(clanInfo));
			foreach (CharactersWithClansInfo.Types.CharacterWithClan characterWithClan in characters.CharactersList) {
				TDataExtension extension = new TDataExtension {
					Character = characterWithClan.Character,
					ClanData = !clanByIdDict.ContainsKey(characterWithClan.ClanId) ? null : clanByIdDict[characterWithClan.ClanId]
				};
				ExtensionsList.Add(extension);
			}
		}

		protected abstract TRatingEntry CreateRatingEntry([NotNull] TDataExtension extension);

		protected virtual void DefaultSort() {
			SortDescending();
		}

		public override List<TRatingEntry> GetRatingEntriesList() {
			// Entries are built only on the first call. Later calls return the same list, so
			// changes made to extensions after that are not picked up.
			if (_init) {
				return RatingEntriesList;
			}
			_init = true;
			foreach (TDataExtension extension in ExtensionsList) {
				RatingEntriesList.Add(CreateRatingEntry(extension));
			}
			DefaultSort();
			return RatingEntriesList;
		}
	}
}
