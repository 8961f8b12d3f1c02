/*
 * Builds a sorted clan rating top from either of two server responses, the general clan top or the
 * clan war top. Each entry gets an Extension that holds the clan, its position change and the
 * category it came from. The general top ranks clans by the clan's own rating. The war top ranks
 * them by the rating carried in each war entry. Both constructors sort the list in descending
 * order and assign places right away.
 */
using System.Collections.Generic;
using Sh.Clans;
using Sh.ServerInteraction;
using static Sh.UnityUI.ClansRatingPage;

namespace Sh {
	public class RatingTopClanContainer : RatingTopContainer<RatingTopEntry<RatingTopClanContainer.Extension>, RatingTopClanContainer.Extension> {
		public int Locale { get; private set; }

		public RatingTopClanContainer(int locale, IList<ClansTopResponse.Types.TopEntry> topEntries) {
			Locale = locale;
			foreach (ClansTopResponse.Types.TopEntry entry in topEntries) {
				// In the general top, the entry reads its rating from the clan data itself.
				Extension extension = new Extension(entry.PositionDiff, new ClanData(entry.Clan), ClanTopCategoryType.Rating);
				RatingEntriesList.Add(new RatingEntry(extension));
			}
			SortDescending();
		}

		public RatingTopClanContainer(int locale, IList<ClanWarTopResponse.Types.ClanWarTopEntry> topEntries) {
			Locale = locale;
			foreach (ClanWarTopResponse.Types.ClanWarTopEntry entry in topEntries) {
				Extension extension = new Extension(entry.PositionDiff, new ClanData(entry.Clan), ClanTopCategoryType.ClanWars);
				// In the war top, the rating comes from the war entry rather than the clan.
				// ClanRatingEntry keeps it alongside the extension.
				RatingEntriesList.Add(new ClanRatingEntry(extension, entry.Rating));
			}
			SortDescending();
		}

		public class Extension {
			public readonly IClanData Clan;
			public readonly int PositionDelta;
			public readonly ClanTopCategoryType RatingCategory;

			public Extension(int positionDelta, IClanData clan, ClanTopCategoryType category) {
				Clan = clan;
				PositionDelta = positionDelta;
				RatingCategory = category;
			}
		}

		public class RatingEntry : RatingTopEntry<Extension> {
			public RatingEntry(Extension extension) : base(extension) { }

			public override int GetId() {
				return Ext.Clan.Id;
			}

			public override int GetRating() {
				return Ext.Clan.Rating;
			}
		}

		/// <summary>
		/// The Extension is shared with RatingEntry, but this entry overrides the rating with a
		/// stored value.
		/// </summary>
		public class ClanRatingEntry : RatingTopEntry<Extension> {
			private readonly int _clanRating;

			public ClanRatingEntry(Extension extension, int clanRating) : base(extension) {
				_clanRating = clanRating;
			}

			public override int GetId() {
				return Ext.Clan.Id;
			}

			public override int GetRating() {
				return _clanRating;
			}
		}
	}
}
