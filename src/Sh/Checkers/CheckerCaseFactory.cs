using System;
using System.Collections.Generic;
using System.Linq;
using Sh.Checkers.Single;
using Sh.Crusade;
using Sh.Rooms;
using Sh.Rooms.SpellFactory;
using Sh.Settings;
using Sh.Units.Stats;
using static Sh.Settings.CraftRules.Types;

namespace Sh.Checkers
{
	/// <summary>
	/// The checker cases the game's actions run before they start, each a fixed list of single
	/// checkers in the order they are asked.
	/// </summary>
	public static class CheckerCaseFactory
	{
		public static CheckerCase CreateForHasEnoughResources(ResourcesCollection price, Action restoreDialogCallback = null)
		{
			return CreateForHasEnoughResources(LocationResourcesContext.Instance, price, restoreDialogCallback);
		}

		public static CheckerCase CreateForHasEnoughResources(ILocationResourcesContext context, ResourcesCollection price, Action restoreDialogCallback)
		{
			return new CheckerCase(new List<BaseSingleChecker>
			{
				new HasEnoughResourcesChecker(context, price, restoreDialogCallback)
			});
		}

		/// <summary>
		/// Buying for diamonds: the diamonds must be held and the bought resources must fit.
		/// </summary>
		public static CheckerCase CreateForBuyResources(ILocationResourcesContext context, ResourcesCollection diamonds,
			ResourcesCollection priceToFull, Action restoreDialogCallback)
		{
			return new CheckerCase(new List<BaseSingleChecker>
			{
				new HasEnoughResourcesChecker(context, diamonds, restoreDialogCallback),
				new HasEnoughPlaceForBuyResourcesChecker(context, priceToFull)
			});
		}

		public static CheckerCase CreateForChangePvpOpponent(ResourcesCollection price)
		{
			return CreateForHasEnoughResources(price);
		}

		public static CheckerCase CreateForCancelTourney(ResourcesCollection reward)
		{
			return new CheckerCase(new List<BaseSingleChecker>
			{
				new HasEnoughPlaceForNewResourcesChecker(reward, new HasEnoughPlaceForNewResourcesChecker.DialogCaptions())
			});
		}

		public static CheckerCase CreateForOpenChest(Chest chest)
		{
			return new CheckerCase(new List<BaseSingleChecker>
			{
				new HasEnoughPlaceChestRewardsChecker(chest)
			});
		}

		public static CheckerCase CreateForStartCraft(WorkshopRoomStateHolder workshop, CraftElement craftElement)
		{
			return new CheckerCase(new List<BaseSingleChecker>
			{
				new HasEnoughPiecesForCraftChecker(workshop, craftElement),
				new HasEnoughResourcesChecker(LocationResourcesContext.Instance,
					ResourcesCollection.CreateFromData(craftElement.CraftResources), null)
			});
		}

		public static CheckerCase CreateForCanUpgradeRoom(RoomBase room, int requiredThroneGrade)
		{
			return new CheckerCase(new List<BaseSingleChecker>
			{
				new ThroneRoomGradeChecker(requiredThroneGrade),
				new SpecificRoomUpgradeLogicChecker(room)
			});
		}

		public static CheckerCase CreateForRoomAvailableCheck(Room room, RoomGood roomGood)
		{
			return new CheckerCase(new List<BaseSingleChecker>
			{
				new RoomCountLimitChecker(room),
				new HasFreeSpaceChecker(room)
			});
		}

		public static CheckerCase CreateForBuildRoom(IShopGoodEntity shopGood, Room room, RoomGood roomGood)
		{
			return new CheckerCase(new List<BaseSingleChecker>
			{
				new RoomCountLimitChecker(room),
				new HasFreeSpaceChecker(room),
				new HasFreeWorkersChecker(),
				new HasEnoughResourcesChecker(LocationResourcesContext.Instance, shopGood.GetPrice(), null)
			});
		}

		public static CheckerCase CreateForGoToPvp(List<UnitStats> attackerUnitStats, int attackerMaxSquadSize, ResourcesCollection price)
		{
			return CreateForHasEnoughResources(price);
		}

		/// <summary>
		/// Before a battle from the map: ready spells of the spell factory should fill its free
		/// battle slots. beforeDialog hides what is open; onDecline brings it back.
		/// </summary>
		public static CheckerCase CreateForAllReadySpellsInUse(Action beforeDialog, Action onDecline)
		{
			return new CheckerCase(new List<BaseSingleChecker>
			{
				new AllReadySpellsInUseChecker(() =>
				{
					RoomBase room = Game.Instance.Location.Rooms.GetRoomByType(Room.Types.Type.SPELL_FACTORY);
					SpellFactoryRoom spellFactory = room != null ? room.GetSpellFactory() : null;
					return spellFactory != null && spellFactory.HasFreeSlots() && spellFactory.GetReadySpells().Any();
				}, beforeDialog, onDecline)
			});
		}

		/// <summary>
		/// Before a crusade battle: reserve spells should fill the squad's free spell slots.
		/// onDecline shows the squad's spells.
		/// </summary>
		public static CheckerCase CreateForGoToCrusadeBattle(CrusadeUnitsManager units, CrusadeSpellsManager spells, Action onDecline)
		{
			return new CheckerCase(new List<BaseSingleChecker>
			{
				new AllReadySpellsInUseChecker(() =>
					spells.GetActiveCrusadeSpells().Count < spells.PreparedSpellSlotCount + spells.PurchasedSpellSlotCount
					&& spells.GetReserveCrusadeSpells().Count > 0, null, onDecline)
			});
		}
	}
}
