/*
 * Holds a list of rating entries and sorts it by rating, breaking ties by id. After sorting, it
 * can number each entry's Place from 1 in list order. Derived containers fill RatingEntriesList
 * and then call one of the sort methods.
 */
using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Sh
{
	public abstract class RatingTopContainer<TRatingEntry, TDataExtension> where TRatingEntry : RatingTopEntry<TDataExtension>
	{
		protected readonly List<TRatingEntry> RatingEntriesList = new List<TRatingEntry>();

		public virtual List<TRatingEntry> GetRatingEntriesList()
		{
			return RatingEntriesList;
		}
		
		/// <summary>
		/// sign sets the rating order, with 1 for ascending and -1 for descending. idAdditionalSign
		/// flips the id order used for ties. Example with sign -1: ratings 100 vs 80 give -1 *
		/// Sign(20) = -1, so the 100 entry comes first. With a tie, idAdditionalSign 1, and ids 3
		/// vs 5, the result is 1 * -1 * Sign(5 - 3) = -1, so id 3 comes first.
		/// </summary>
		private int SortByRatingAndId(TRatingEntry left, TRatingEntry right, int sign, int idAdditionalSign)
		{
			int res = sign * Math.Sign(left.GetRating() - right.GetRating());
            
			if (res == 0)
				res = idAdditionalSign * sign * Math.Sign(right.GetId() - left.GetId());
			return res;
		}
		
		public void SortAscending(bool recalculatePlaces = true, bool idDescending = true)
		{
			// With idDescending, tied ratings end up with the larger id first. For ids 3 vs 5, the
			// result is 1 * 1 * Sign(2) = 1, so 5 comes first.
			RatingEntriesList.Sort((TRatingEntry left, TRatingEntry right) => SortByRatingAndId(left, right, 1, idDescending ? 1 : -1));
			if (recalculatePlaces)
				RecalculatePlaces();
		}

		public void SortDescending(bool recalculatePlaces = true, bool idAscending = true)
		{
			RatingEntriesList.Sort((TRatingEntry left, TRatingEntry right) => SortByRatingAndId(left, right, -1, idAscending ? 1 : -1));
			if (recalculatePlaces)
				RecalculatePlaces();
		}

		/// <summary>
		/// Places follow the list's current order, so they are only meaningful right after a sort.
		/// Entries with equal ratings still get different places.
		/// </summary>
		protected void RecalculatePlaces()
		{
		    for (int i = 0; i < RatingEntriesList.Count; i++)
		    {
				TRatingEntry entry = RatingEntriesList[i];
			    entry.Place = i + 1;
            }
		}
	}
}
