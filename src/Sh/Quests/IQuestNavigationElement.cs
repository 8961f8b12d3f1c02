using System.Collections.Generic;
using Sh.Settings;

namespace Sh.Quests
{
	/// <summary>
	/// Guides the player to where a quest's task is done, for the quests whose task tags it knows.
	/// </summary>
	public abstract class IQuestNavigationElement
	{
		public abstract bool HasNavigation(IList<string> tags);

		public abstract bool HasWrongNavigation(Quest quest);

		public abstract string GetWrongNavigationMessage();

		public abstract TutorialStep GetNavigation(IList<string> tags);
	}
}
