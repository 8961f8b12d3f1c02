/*
 * Checks whether buying the missing part of a price would fit into storage: the shortfall is taken
 * from the resources context and tested for space. On failure, a yes/no dialog offers a storage
 * upgrade, but only when Game.IsOurNormalLocation() is true. Yes finds the first priced resource
 * whose maximum capacity is below the price. It then leads the player to a matching storage room,
 * or, if no room can be used, to the economy shop with a tutorial step to buy storage.
 */
using System.Linq;
using Sh.LocationState;
using Sh.Rooms;
using Sh.Settings;
using static Sh.Settings.CraftRules.Types;
using Sh.UnityUI;
using Sh.UnityUI.GuiSystem;
using UnityEngine;

namespace Sh.Checkers.Single
{
    public class HasEnoughPlaceForBuyResourcesChecker : SimpleSingleChecker
    {
		private readonly ResourcesCollection _priceToFull;
		private readonly ILocationResourcesContext _resourcesContext;

	    public HasEnoughPlaceForBuyResourcesChecker(ILocationResourcesContext resourcesContext, ResourcesCollection priceToFull)
	    {
		    _resourcesContext = resourcesContext;
		    _priceToFull = priceToFull;
	    }

		protected override bool InternalCheck()
		{
			// Only the missing part is tested. For example, a price of 100 gold with 70 held gives
			// 30 gold that must fit into storage.
			ResourcesCollection resourcesAdd = _resourcesContext.GetInsufficientResources(_priceToFull);
			return _resourcesContext.HasEnoughPlaceForAllResources(resourcesAdd);
		}

		public override string GetNotificationMessage()
	    {
		    return Localization.Get("LID.HasNotCapacity.Description");
	    }

	    public override bool HasDialog()
	    {
		    return Game.IsOurNormalLocation();
	    }

	    public override void ShowDialog(System.Action successCallback)
	    {
		    SimpleDialog dialog = Main.Instance.GuiManager.ShowDialog<SimpleDialog>();
			dialog.InitYesNoDialog(
				Localization.Get("LID.HasNotCapacity.Label"),
				Localization.Get("LID.Window.NeedUpgradeStorage.Description"),
				Localization.Get("LID.Window.NeedUpgradeStorage.Ok"),
				Localization.Get("LID.Window.Button.Cancel"));
			// The success callback is not used here, so the original action is not resumed from
			// this dialog.
			dialog.OnYesNo = ShowResourceRoom;
		}

	    private void ShowResourceRoom(bool yes)
	    {
		    if (yes)
		    {
			    ResourcesCollection maxCapacity = Game.Instance.Location.OurResources.Max;
			    foreach (var resource in _priceToFull)
			    {
				    // A resource is skipped when its capacity already reaches the full price.
				    // Capacity 500 against a price of 400 is skipped, while capacity 300 starts
				    // the upgrade flow, as does a resource with no capacity entry.
				    if (maxCapacity.Contains(resource.Key) && maxCapacity[resource.Key] >= resource.Value)
				    {
					    continue;
				    }

				    ShowWindowFor(resource.Key);
				    // Only the first limiting resource is handled.
				    break;
			    }
		    }
		    else
		    {
			    Main.Instance.GuiManager.TryPerformActionOnActiveDialog<SimpleDialog>(dialog =>
				    dialog.Hide(false));
		    }
	    }

	    private static void ShowWindowFor(ResourceType resourceType)
	    {
		    // Active dialogs are closed before the camera moves or another dialog opens.
		    Main.Instance.GuiManager.CloseActiveDialogs();

			//есть соответствующее помещение, но уровень слишком маленький
		    foreach (RoomBase roomBase in Game.Instance.Location.Rooms)
		    {
			    Settings.Room room = roomBase.Room;
			    // Only storage rooms that have a next grade and store this resource type qualify.
			    if (room.Type != Settings.Room.Types.Type.STORAGE || !DataHelper.HasNextGrade(room))
			    {
				    continue;
			    }
			    StorageArticle storageExtension = room.GetExtension<StorageArticle>(StorageArticle.Ext);
			    if (storageExtension.Storage.ValuesList.All(item => item.Type != resourceType))
			    {
				    continue;
			    }

			    // A room under construction is focused and selected instead of being offered an
			    // upgrade, and the search ends there.
			    if (roomBase.IsUnderConstruction())
			    {
				    Game.Instance.CameraNavigator.TweenTo(roomBase.GetCenter(), 2.0f);
				    Game.Instance.Location.SetState(MainStateSelectedRoom.Create(roomBase));
				    return;
			    }
			    int maxGrade = Game.Instance.Location.Rooms.GetThroneRoomGrade();
			    CheckerCase canUpgradeRoom = CheckerCaseFactory.CreateForCanUpgradeRoom(roomBase, maxGrade);
			    // A room that fails the upgrade check is skipped unless it carries a
			    // RoomEventController component. The first room that remains gets the upgrade
			    // dialog.
			    if (!ComplexChecker.Check(canUpgradeRoom) && roomBase.GetComponent<RoomEventController>() == null)
			    {
				    continue;
			    }

				Game.Instance.Location.SetState(MainStateDefault.Instance);

			    var dialog = Main.Instance.GuiManager.ShowDialog<StorageUpgradeDialog>();
			    dialog.Init(roomBase);
			    return;
		    }

			//нет соответствующего помещения, нужно показать сразу нужный диалог
			IShopGoodEntity goodForStorage = DataHelper.Shop.GetRoomShopGoodForStorage(resourceType);
			if (goodForStorage != null)
		    {
			    Game.Instance.Location.SetState(new MainStateShop(category: CategoryType.ECONOMY_CATEGORY));
			    Main.Instance.Session.Tutorial.ScheduleSubtutorial(
				    Tutorial.TutorialStepBuilder.Create().AddActionBuyShopGood(goodForStorage).Build());
			}
		}
	}
}
