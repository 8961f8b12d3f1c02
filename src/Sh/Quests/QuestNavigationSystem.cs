/*
 * HasNavigation, GetNavigation and GetWrongNavigationMessage all pick the element through
 * FindElement, so they agree on which element handles a quest. The wrong-navigation check asks
 * that element even when the quest has its own steps in settings.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.Settings;

namespace Sh.Quests
{
	/// <summary>
	/// A quest's navigation: its own steps from settings, else the first element that knows the
	/// tags of its task.
	/// </summary>
	public class QuestNavigationSystem
	{
		/// <summary>
		/// Order matters: FindElement takes the first element whose HasNavigation accepts the tags,
		/// so an earlier entry wins when two match.
		/// </summary>
		private readonly List<IQuestNavigationElement> _elements = new List<IQuestNavigationElement>
		{
			new QuestNavigationToClanWar(),
			new QuestNavigationToConcretePve(),
			new QuestNavigationToCrusade(),
			new QuestNavigationToCustomizeCastle(),
			new QuestNavigationToGifts(),
			new QuestNavigationToInvasion(),
			new QuestNavigationToJoinClan(),
			new QuestNavigationToObtainUnit(),
			new QuestNavigationToTourney(),
		};

		private static IList<string> GetTags(IQuestInfo questInfo)
		{
			var quest = questInfo.GetQuest();
			// A missing quest or task gives an empty tag list, so elements always get a list to
			// check.
			return quest == null || quest.Task == null ? new List<string>() : (IList<string>) quest.Task.TagsList;
		}

		private IQuestNavigationElement FindElement(IQuestInfo questInfo)
		{
			var tags = GetTags(questInfo);
			return _elements.FirstOrDefault(element => element.HasNavigation(tags));
		}

		public bool HasNavigation(IQuestInfo questInfo)
		{
			var quest = questInfo.GetQuest();
			return quest != null && (quest.NavigationStepsList.Count > 0 || FindElement(questInfo) != null);
		}

		/// <summary>
		/// Null when the player can go there now; else why not.
		/// </summary>
		public string GetWrongNavigationMessage(IQuestInfo questInfo)
		{
			var element = FindElement(questInfo);
			return element != null && element.HasWrongNavigation(questInfo.GetQuest()) ? element.GetWrongNavigationMessage() : null;
		}

		public TutorialStep GetNavigation(IQuestInfo questInfo)
		{
			var quest = questInfo.GetQuest();
			if (quest == null)
			{
				return null;
			}

			if (quest.NavigationStepsList.Count > 0)
			{
				// Steps set on the quest are wrapped in a TutorialStep with all UI shown, and no
				// element is consulted.
				return new TutorialStep(1, TutorialShowUiState.TUTORIAL_UI_ALL, quest.NavigationStepsList, null);
			}

			var element = FindElement(questInfo);
			// Null when no element knows the task's tags.
			return element == null ? null : element.GetNavigation(GetTags(questInfo));
		}
	}
}
