/*
 * Character rating top that also records how far each character moved in the top. The constructor
 * joins the server's top entries to the base class's extensions by character id and stores each
 * movement as PositionDelta. Entries report the character's own rating.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.ServerInteraction;

namespace Sh {
	public class RatingTopCharacterContainerDefault : RatingTopCharacterContainer<RatingTopCharacterContainerDefault.RatingEntry, RatingTopCharacterContainerDefault.Extension> {
		public readonly string Locale;

		public RatingTopCharacterContainerDefault(string locale, CharactersWithClansInfo characters, IList<PlayersTopResponse.Types.TopEntry> topEntries) : base(characters) {
			Locale = locale;
			// ToDictionary throws if two top entries share a CharacterId.
			Dictionary<int, int> positionDiffInTopDict = topEntries.ToDictionary(entry => entry.CharacterId, entry => entry.PositionDiff);
			foreach (Extension extension in ExtensionsList) {
				// A character with no matching top entry gets a delta of 0, the same value as a
				// character whose place did not change.
				extension.PositionDelta = !positionDiffInTopDict.ContainsKey(extension.Character.Id) ? 0 : positionDiffInTopDict[extension.Character.Id];
			}
		}

		protected override RatingEntry CreateRatingEntry(Extension extension) {
			return new RatingEntry(extension);
		}

		public class Extension : RatingTopCharacterDataExtension {
			public int PositionDelta;
		}

		public class RatingEntry : RatingTopCharacterEntry<Extension> {
			public RatingEntry(Extension extension) : base(extension) { }

			public override int GetRating() {
				return Ext.Character.Rating;
			}
		}
	}
}
