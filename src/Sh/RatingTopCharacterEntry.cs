/*
 * Rating entry for a character. It uses the character's id for tie-breaking and the character's
 * rating for ordering.
 */
using JetBrains.Annotations;

namespace Sh {
	public class RatingTopCharacterEntry<TDataExtension> : RatingTopEntry<TDataExtension> where TDataExtension : RatingTopCharacterDataExtension {
		public RatingTopCharacterEntry([NotNull] TDataExtension extension) : base(extension) { }

		public override int GetId() {
			return Ext.Character.Id;
		}

		public override int GetRating() {
			return Ext.Character.Rating;
		}
	}
}
