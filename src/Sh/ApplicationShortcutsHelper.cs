/*
 * Reacts to app shortcut strings by opening the travel map, collecting room resources or showing
 * daily quests. Launch-game and unrecognized types do nothing. Each action waits until the game is
 * ready: map opening waits for the travel-map data event, and the other two are queued to run
 * after the location loads. Their coroutines wait one frame before acting.
 */
using System.Collections;
using Sh.BattleMap;
using Sh.Rooms;
using Sh.ServerInteraction;
using Sh.ServerInteraction.Commands;
using Sh.Tutorial;
using Sh.UnityUI;

namespace Sh
{
	public class ApplicationShortcutsHelper : UnityEngine.MonoBehaviour
	{
		const string ShortcutTypeLaunchGame = "ShortcutLaunchGame";
		const string ShortcutTypeOpenPveMap = "ShortcutOpenPveMap";
		const string ShortcutTypeCollectResources = "ShortcutTypeCollectResources";
		const string ShortcutTypeOpenDailyQuests = "ShortcutOpenDailyQuests";

		public void ShortcutPressed(string shortcutType)
		{
			switch (shortcutType)
			{
				case ShortcutTypeOpenPveMap:
					// If the game or map isn't ready, the handler is subscribed to the data event.
					// It is removed first, so repeated presses still leave only one subscription.
					if (Game.Instance == null || !ServerConnector.Instance.IsOnline() || Main.Instance.Session.TravelMap == null)
					{
						TravelMapCommand.OnTravelMapDataInitialized -= OpenMapOnSuitableZone;
						TravelMapCommand.OnTravelMapDataInitialized += OpenMapOnSuitableZone;
					}
					else
					{
						OpenMapOnSuitableZone();
					}
					break;				
				
				case ShortcutTypeCollectResources:
					AfterLocationLoadedCommands.Do(CollectAllResources);
					break;
				
				case ShortcutTypeOpenDailyQuests:
					AfterLocationLoadedCommands.Do(OpenDailyQuests);
					break;
			}
		}

		static void OpenDailyQuests()
		{
			if (Main.Instance.GuiManager.HasActiveDialogs())
			{
				Main.Instance.GuiManager.CloseActiveDialogs();
			}
			
			QuestDialog questDialog = Main.Instance.GuiManager.ShowDialog<QuestDialog>();
			// Runs the coroutine on the dialog itself, so it stops if the dialog's object is
			// destroyed.
			questDialog.StartCoroutine(OpenDailyQuestsDelayed(questDialog));
		}

		static IEnumerator OpenDailyQuestsDelayed(QuestDialog questDialog)
		{
			// Waits one frame after the dialog is shown before switching it to daily quests.
			yield return null;
			
			// The tutorial view and scheduled tutorial entries are cleared only outside the main
			// tutorial.
			if (Main.Instance != null && Main.Instance.Session != null && !Main.Instance.Session.Tutorial.IsUnderMainTutorial())
			{
				Main.Instance.GuiManager.TutorialGui.StopTutorialView();
				ScheduledTutorialEntity.ClearAll();
			}
			
			questDialog.ShowDailyQuests();
		}

		static void CollectAllResources()
		{
			Main.Instance.StartCoroutine(CollectAllResourcesDelayed());
		}

		static IEnumerator CollectAllResourcesDelayed()
		{
			yield return null;

			// Re-checked after the one-frame wait, because the location may be gone by then.
			if (Game.Instance == null || Game.Instance.Location == null)
				yield break;
			
			RoomsManager roomsManager = Game.Instance.Location.Rooms;
			foreach (RoomBase room in roomsManager)
			{
				roomsManager.TryCollectResources(room);
			}
		}		

		static void OpenMapOnSuitableZone()
		{
			// Unsubscribes itself, so an event-triggered open happens once per press.
			TravelMapCommand.OnTravelMapDataInitialized -= OpenMapOnSuitableZone;
			
			if (Main.Instance.GuiManager.HasActiveDialogs())
			{
				Main.Instance.GuiManager.CloseActiveDialogs();
			}

			if (Main.Instance.Session != null && !Main.Instance.Session.Tutorial.IsUnderMainTutorial())
			{
				Main.Instance.GuiManager.TutorialGui.StopTutorialView();
				ScheduledTutorialEntity.ClearAll();
			}
			
			BattleMapController travelMapController = Main.Instance.Session.TravelMap;
			if (travelMapController == null)
				return;
			
			int zoneId = travelMapController.GetMaxAvailableDefaultTravelZoneId();
			// A positive zone ID opens that zone's map; zero or below falls back to the global
			// map.
			if (zoneId > 0)
			{
				travelMapController.ShowZoneMap(zoneId);
			}
			else
			{
				travelMapController.ShowGlobalMap();
			}
		}

		public static void InitShortcuts()
		{
		}
	}
}
