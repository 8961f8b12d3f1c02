/*
 * Spends resources and diamonds to raise the throne room one grade at a time until it can go no
 * further. Each pass of Execute checks whether the throne's missing upgrade resources fit storage.
 * If they do, it pays for an instant upgrade; if not, it first tries to build new storehouses and
 * then to upgrade existing ones. The Can* methods predict whether another pass can make progress,
 * while the Try* methods act and report success.
 */
using System;
using System.Collections.Generic;
using Sh.Checkers;
using Sh.Rooms;
using Sh.Settings;
using static Sh.Settings.Room.Types;
using Sh.UnityUI;
using Sh.UnityUI.GuiSystem;
using Sh.Utils.Log;
using UnityEngine;
using RoomType = Sh.Settings.Room.Types.Type;

namespace Sh
{
	public class UpgradeThroneToMax
	{
		public static void Execute()
		{
			// Returns silently here, without the dialog that every later exit shows.
			if (Game.IsNotOurNormalLocation())
			{
				return;
			}

			RoomBase throneRoom = Game.Instance.Location.Rooms.GetThroneRoom();

			// The cap of 100 passes bounds the loop even if a pass changes nothing, for example
			// when a storehouse step succeeds without freeing room. The loop also stops when the
			// throne's shortfall does not fit storage and no storehouse can be built or upgraded.
			for (int i = 0; CanContinue(throneRoom) && i < 100; i++)
			{
				// Only the missing part of the upgrade price, not the full price, is checked
				// against storage room.
				ResourcesCollection resourceNeedCollection = Game.Instance.Location.OurResources
					.GetInsufficientResources(ResourcesCollection.CreateFromData(throneRoom.Room.UpgradePrice));
				if (Game.Instance.Location.OurResources.HasEnoughPlaceForAllResources(resourceNeedCollection))
				{
					RoomGradeHelper roomGradeHelper = new RoomGradeHelper(throneRoom);
					// The diamond price is computed from the full upgrade price, the next grade's
					// build time and the owner's throne grade. It must be affordable before
					// InstantGrade is called.
					ResourcesCollection diamondsCost = MoneyUtils.GetDiamondsToInstantUpgrade(
						ResourcesCollection.CreateFromData(throneRoom.Room.UpgradePrice),
						RoomGradeHelper.GetNextGrade(throneRoom).BuildTime,
						Main.Instance.Session.Owner.ThroneRoomGrade);

					if (!Game.Instance.Location.OurResources.HasEnoughResources(diamondsCost))
					{
						ShowFailDialog("Недостаточно алмазов для продолжения праздника!");
						return;
					}

					roomGradeHelper.InstantGrade();
				}
				else
				{
					// Upgrading existing storehouses is attempted only when no storehouse was
					// built in this pass, because the && stops evaluating once TryBuildStorages
					// returns true.
					if (!TryBuildStorages() && !TryUpgradeStorages())
					{
						ShowFailDialog("Невозможно больше ни построить ни улучшить ни одного строения!");
						return;
					}
				}
			}

			// This dialog is reached whenever the loop ends, including when the throne simply has
			// no next grade or the 100-pass cap is hit.
			ShowFailDialog("Невозможно больше ни построить ни улучшить ни одного строения!");
		}

		/// <summary>
		/// Upgrades every storehouse that has a next grade and whose missing upgrade resources fit
		/// storage; a storehouse still under construction is finished with ForceBuild instead.
		/// Returns true if at least one succeeded. A diamond shortfall on any candidate shows the
		/// dialog and returns false, even after earlier upgrades in the same call.
		/// </summary>
		private static bool TryUpgradeStorages()
		{
			bool success = false;
			List<RoomBase> storages = Game.Instance.Location.Rooms.FindAll(item => item.Room.Type == RoomType.STORAGE);
			foreach (var storage in storages)
			{
				if (!DataHelper.HasNextGrade(storage.Room))
				{
					continue;
				}

				ResourcesCollection
					resourceNeedCollection = Game.Instance.Location.OurResources.GetInsufficientResources(
						ResourcesCollection.CreateFromData(storage.Room.UpgradePrice));
				if (!Game.Instance.Location.OurResources.HasEnoughPlaceForAllResources(resourceNeedCollection))
				{
					continue;
				}

				ResourcesCollection diamondsCost = MoneyUtils.GetDiamondsToInstantUpgrade(
					ResourcesCollection.CreateFromData(storage.Room.UpgradePrice),
					RoomGradeHelper.GetNextGrade(storage).BuildTime,
					Main.Instance.Session.Owner.ThroneRoomGrade);

				if (!Game.Instance.Location.OurResources.HasEnoughResources(diamondsCost))
				{
					ShowFailDialog("Недостаточно алмазов для продолжения праздника!");
					success = false;
					break;
				}

				RoomGradeHelper roomGradeHelper = new RoomGradeHelper(storage);
				if (storage.IsUnderConstruction())
				{
					roomGradeHelper.ForceBuild(false);
				}
				else
				{
					roomGradeHelper.InstantGrade();
				}

				success = true;
			}

			return success;
		}

		/// <summary>
		/// Buys and force-builds every storage room in the economy shop category that passes the
		/// availability checker, whose price fits storage and that has a free position. Any
		/// resources missing for the price are bought with diamonds first. The first failure that
		/// shows a dialog stops the loop and returns false.
		/// </summary>
		private static bool TryBuildStorages()
		{
			bool success = false;
			IList<IShopGoodEntity> shopEntities = DataHelper.Shop.GetInCategory(CategoryType.ECONOMY_CATEGORY);
			foreach (var shopEntity in shopEntities)
			{
				if (!(shopEntity is RoomGoodEntity))
				{
					continue;
				}

				RoomGoodEntity roomGoodEntity = (RoomGoodEntity) shopEntity;
				if (!roomGoodEntity.IsRoomOfType(RoomType.STORAGE))
				{
					continue;
				}

				CheckerCase checkerCase = roomGoodEntity.CreateCheckerForRoomAvailable();
				if (!ComplexChecker.Check(checkerCase))
				{
					continue;
				}

				if (!Game.Instance.Location.OurResources.HasEnoughPlaceForAllResources(shopEntity.GetPrice()))
				{
					continue;
				}

				List<Vector3> availablePosition =
					Game.Instance.Location.Rooms.GetPositionsForNewRoom(roomGoodEntity.GetRoom(), false);

				// When there is no free spot, the whole attempt stops with a dialog instead of
				// moving on to the next shop entry.
				if (availablePosition.Count == 0)
				{
					ShowFailDialog("мешают обстаклы, а я их не убираю пока");
					success = false;
					break;
				}

				if (!Game.Instance.Location.OurResources.HasEnoughResources(shopEntity.GetPrice()))
				{
					ResourcesCollection insufficientResources =
						Game.Instance.Location.OurResources.GetInsufficientResources(shopEntity.GetPrice());
					int diamondsCost = MoneyUtils.GetDiamondsToBuyResources(
						insufficientResources,
						Main.Instance.Session.Owner.ThroneRoomGrade);

					if (!Game.Instance.Location.OurResources.HasEnoughResources(
						new ResourcesCollection(ResourceType.DIAMOND, diamondsCost)))
					{
						ShowFailDialog("Недостаточно алмазов для продолжения праздника!");
						success = false;
						break;
					}

					Game.Instance.Location.OurResources.BuyResources(insufficientResources);
				}

				RoomBase roomBase =
					Game.Instance.Location.Rooms.PurchaseNewRoom(roomGoodEntity.GetRoom(), availablePosition[0],
						roomGoodEntity);
				// The price is subtracted by passing its inverted collection to DeltaResources
				// after the room has been placed at the first free position.
				Game.Instance.Location.OurResources.DeltaResources(shopEntity.GetPrice().Invert());

				Game.Instance.Location.SetState(LocationState.MainStateDefault.Instance);

				RoomGradeHelper roomGradeHelper = new RoomGradeHelper(roomBase);

				// The diamonds for the instant build are checked only after the room has already
				// been bought and paid for.
				int diamondsCostInstantBuild = MoneyUtils.GetDiamondsToForce(roomBase.Room.BuildTime,
					ProcessTimeCost.Types.ProcessType.BUILD_PROCESS);
				if (!Game.Instance.Location.OurResources.HasEnoughResources(
					new ResourcesCollection(ResourceType.DIAMOND, diamondsCostInstantBuild)))
				{
					ShowFailDialog("Недостаточно алмазов для продолжения праздника!");
					success = false;
					break;
				}

				roomGradeHelper.ForceBuild(false);

				success = true;
			}

			return success;
		}

		/// <summary>
		/// Keeps going only while the throne has a next grade and either its shortfall fits storage
		/// or at least one storehouse can be upgraded or built; diamond affordability is not checked here.
		/// </summary>
		private static bool CanContinue(RoomBase throne)
		{
			if (!DataHelper.HasNextGrade(throne.Room))
			{
				return false;
			}

			ResourcesCollection throneNeedCollection = Game.Instance.Location.OurResources
				.GetInsufficientResources(ResourcesCollection.CreateFromData(throne.Room.UpgradePrice));
			if (!Game.Instance.Location.OurResources.HasEnoughPlaceForAllResources(throneNeedCollection) &&
				!CanUpgradeAtLeastOneStorage() && !CanBuildAtLeastOneStorage())
			{
				return false;
			}

			return true;
		}

		private static bool CanBuildAtLeastOneStorage()
		{
			IList<IShopGoodEntity> shopEntities = DataHelper.Shop.GetInCategory(CategoryType.ECONOMY_CATEGORY);
			foreach (var shopEntity in shopEntities)
			{
				if (!(shopEntity is RoomGoodEntity))
				{
					continue;
				}

				RoomGoodEntity roomGoodEntity = (RoomGoodEntity) shopEntity;
				if (!roomGoodEntity.IsRoomOfType(RoomType.STORAGE))
				{
					continue;
				}

				// Looks up the throne grade that first allows grade 1 of this room. If that grade
				// is 5 and the throne is at 4, the entry is skipped.
				int availableThroneRoomGrade =
					ThroneRoomSettings.GetFirstValidThroneLevelForUpgradeRoom(roomGoodEntity.GetRoomId(), 1);

				if (availableThroneRoomGrade > Game.Instance.Location.Rooms.GetThroneRoomGrade())
				{
					continue;
				}

				if (Game.Instance.Location.OurResources.HasEnoughPlaceForAllResources(shopEntity.GetPrice()))
				{
					return true;
				}
			}

			return false;
		}

		private static bool CanUpgradeAtLeastOneStorage()
		{
			List<RoomBase> storages = Game.Instance.Location.Rooms.FindAll(item => item.Room.Type == RoomType.STORAGE);
			foreach (var storage in storages)
			{
				if (!DataHelper.HasNextGrade(storage.Room))
				{
					continue;
				}

				// Using Grade + 1 looks up the throne grade needed for the storehouse's next
				// grade. For example, a grade 3 storehouse checks the threshold for grade 4.
				int availableThroneRoomGrade =
					ThroneRoomSettings.GetFirstValidThroneLevelForUpgradeRoom(storage.Room.Id, storage.Room.Grade + 1);

				if (availableThroneRoomGrade > Game.Instance.Location.Rooms.GetThroneRoomGrade())
				{
					continue;
				}

				// Here the full upgrade price must fit storage, not just the missing part.
				if (Game.Instance.Location.OurResources.HasEnoughPlaceForAllResources(
					ResourcesCollection.CreateFromData(storage.Room.UpgradePrice)))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Opens a SimpleDialog as an OK dialog with a fixed title, fixed button text and the given
		/// message. It does not stop the caller, so each caller returns or breaks on its own.
		/// </summary>
		private static void ShowFailDialog(string message)
		{
			SimpleDialog dialog = Main.Instance.GuiManager.ShowDialog<SimpleDialog>();
			dialog.InitOkDialog("Не получилось", message, "Угу");
		}
	}
}
