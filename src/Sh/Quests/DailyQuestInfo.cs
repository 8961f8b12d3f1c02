/*
 * Wraps a daily quest definition, looked up by the entry's id, for code that works through
 * IQuestInfo. Daily quests have no chapter or list, so only GetQuest returns a value.
 */
using System;
using System.Collections.Generic;
using Sh.ServerInteraction;
using Sh.Settings;

namespace Sh.Quests
{
    public class DailyQuestInfo : IQuestInfo
    {
        private readonly Quest _quest;

        private DailyQuestInfo(Quest quest)
        {
            _quest = quest;
        }

        public static DailyQuestInfo Create(QuestEntry questEntry)
        {
            return new DailyQuestInfo(DataHelper.Quests.GetQuest(questEntry.Id));
        }

        /// <summary>
        /// Throws, so callers that need a list position, such as the chapter ordering, must not
        /// receive daily infos.
        /// </summary>
        public override IList<int> GetOwnerQuestList()
        {
            throw new Exception("daily quest has not index");
        }

        public override int GetIndexInOwnerQuestList()
        {
            throw new Exception("daily quest has not index");
        }

        public override Chapter GetChapter()
        {
            throw new Exception("daily quest has not chapter");
        }

        public override Quest GetQuest()
        {
            return _quest;
        }
    }
}
