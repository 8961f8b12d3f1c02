/*
 * Base rating entry. It wraps an extension object and exposes an id and a rating for sorting, plus
 * a 1-based Place that the container assigns.
 */
using JetBrains.Annotations;

namespace Sh {
	public abstract class RatingTopEntry<TDataExtension> {
		public abstract int GetId();
		public abstract int GetRating();
		public TDataExtension Ext { get; private set; }

		public int Place { get; set; }

		protected RatingTopEntry([NotNull] TDataExtension extension) {
			Ext = extension;
		}
	}
}
