using System.Collections.Generic;
using System.Linq;
using Sh.ServerInteraction;
using Sh.Settings;

namespace Sh.Quests
{
	/// <summary>
	/// A quest of a chapter: it belongs to one quest line of the chapter, where the next quest
	/// follows it once its reward is collected.
	/// </summary>
	public class ChapterQuestInfo : IQuestInfo
	{
		private readonly Chapter _chapter;
		private readonly Quest _quest;
		private readonly IList<int> _ownerQuestList;
		private readonly int _index;

		private ChapterQuestInfo(Chapter chapter, Quest quest)
		{
			_chapter = chapter;
			_quest = quest;
			_ownerQuestList = new List<int>();
			_index = -1;
			if (chapter == null || quest == null)
			{
				return;
			}

			foreach (var questList in chapter.QuestListsList)
			{
				var index = questList.QuestsList.IndexOf(quest.Id);
				if (index >= 0)
				{
					_ownerQuestList = questList.QuestsList;
					_index = index;
					return;
				}
			}
		}

		public static ChapterQuestInfo Create(Chapter chapter, Quest quest)
		{
			return new ChapterQuestInfo(chapter, quest);
		}

		/// <summary>
		/// A live entry of the server's quest state belongs to the current chapter.
		/// </summary>
		public static ChapterQuestInfo CreateWithQuestEntry(QuestEntry questEntry)
		{
			return Create(Game.Instance.Location.Quests.ChapterQuests.CurrentChapter, DataHelper.Quests.GetQuest(questEntry.Id));
		}

		/// <summary>
		/// The quest the chapter page shows first: the first of the current chapter's live quests
		/// in the screen's order; when there is none, the chapter without a quest (its reward waits),
		/// or neither when every chapter is done.
		/// </summary>
		public static ChapterQuestInfo CreateDefault()
		{
			return Game.Instance.Location.Quests.ChapterQuests.GetSortedQuestInfoList(true).FirstOrDefault() as ChapterQuestInfo
				?? Create(Game.Instance.Location.Quests.ChapterQuests.CurrentChapter, null);
		}

		/// <summary>
		/// The quest after this one in its quest line; after the last one (or without a quest),
		/// the default quest.
		/// </summary>
		public static ChapterQuestInfo CreateNextDefaultQuestInfo(ChapterQuestInfo questInfo)
		{
			if (questInfo != null && questInfo._index >= 0 && questInfo._index < questInfo._ownerQuestList.Count - 1)
			{
				var next = DataHelper.Quests.GetQuest(questInfo._ownerQuestList[questInfo._index + 1]);
				if (next != null)
				{
					return Create(questInfo._chapter, next);
				}
			}

			return CreateDefault();
		}

		public override IList<int> GetOwnerQuestList()
		{
			return _ownerQuestList;
		}

		public override int GetIndexInOwnerQuestList()
		{
			return _index;
		}

		public override Chapter GetChapter()
		{
			return _chapter;
		}

		public override Quest GetQuest()
		{
			return _quest;
		}
	}
}
