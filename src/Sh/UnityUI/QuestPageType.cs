/*
 * Quest pages for daily, chapter and news feed, numbered 0 to 2.
 */
namespace Sh.UnityUI
{
	public enum QuestPageType
	{
		DailyQuestPage,
		ChapterQuestPage,
		NewsFeedPage
	}
}
