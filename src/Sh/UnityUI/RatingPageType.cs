/*
 * Rating pages: top at 0 and friends at 1.
 */
namespace Sh.UnityUI
{
    public enum RatingPageType
    {
        TopRating,
        FriendsRating
    }
}
