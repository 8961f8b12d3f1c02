using System.Collections.Generic;
using Sh.Settings;

namespace Sh.Quests
{
	/// <summary>
	/// One quest as the quest screens show it: its settings, and for chapter quests its chapter and
	/// its place in its quest line.
	/// </summary>
	public abstract class IQuestInfo
	{
		public abstract IList<int> GetOwnerQuestList();

		public abstract int GetIndexInOwnerQuestList();

		public abstract Chapter GetChapter();

		public abstract Quest GetQuest();
	}
}
