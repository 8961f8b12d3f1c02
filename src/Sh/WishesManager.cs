/*
 * Tracks timed wishes tied to units and settles them by server time. AddWishes stores entries
 * without duplicates. Each UpdateGameTime, while online, first reports wishes past their end as
 * failed, applies their fines and drops them. It then raises newly active wishes once through
 * WishAdded. WishSuccess reports a wish, gives its rewards and drops it. PrepareDeportation hides
 * a unit's wishes from both passes until CompleteDeportation removes them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Utils;
using Sh.Utils.Log;

namespace Sh
{
	public class WishesManager : ITimeDependentBehaviour
	{
		/// <summary>
		/// _allWishEntriesList holds every known wish, and _usedWishEntriesList is the subset
		/// already raised through WishAdded, so that each wish is raised only once.
		/// </summary>
		private readonly List<WishEntry> _allWishEntriesList = new List<WishEntry>();
		private readonly List<WishEntry> _usedWishEntriesList = new List<WishEntry>();
		private readonly HashSet<int> _waitingForResponseDepartedUnits = new HashSet<int>();

		/// <summary>
		/// This shared empty result is returned by the getters when nothing matches. Callers must
		/// not add to it, or later calls would return those items.
		/// </summary>
		private readonly List<WishEntry> _emptyWishesList = new List<WishEntry>();

		public event Action<WishEntry> WishAdded;
		public event Action<int> UnitDeparted;

		public TimeDependentType GetTimeDependentType()
		{
			return TimeDependentType.SessionBehaviour;
		}

		public int GetTimeDependentId()
		{
			return 3;
		}

		public void AddWishes(IList<WishEntry> newWishes)
		{
			for (int i = 0; i < newWishes.Count; i++)
			{
				WishEntry wish = newWishes[i];

				// Duplicates are matched on unit, wish id, start time and duration. The same wish
				// sent again is ignored, but a new start time for that wish is kept as a separate
				// entry.
				bool sameContainWish = _allWishEntriesList.Any(w => w.UnitId == wish.UnitId &&
				                                                    w.WishId == wish.WishId &&
				                                                    w.StartTime == wish.StartTime &&
				                                                    w.Duration == wish.Duration);
				if (sameContainWish)
				{
					continue;
				}

				_allWishEntriesList.Add(wish);
			}
		}

		public void PrepareDeportation(int unitId)
		{
			_waitingForResponseDepartedUnits.Add(unitId);
			UnitDeparted?.Invoke(unitId);
		}

		public void CompleteDeportation(int unitId)
		{
			_allWishEntriesList.RemoveAll(wish => wish.UnitId == unitId);
			_usedWishEntriesList.RemoveAll(wish => wish.UnitId == unitId);
			_waitingForResponseDepartedUnits.Remove(unitId);
		}

		private void RemoveWishEntry(WishEntry wishEntry)
		{
			_allWishEntriesList.Remove(wishEntry);
			_usedWishEntriesList.Remove(wishEntry);
		}

		public void Dispose()
		{
			_allWishEntriesList.Clear();
			_usedWishEntriesList.Clear();
			_waitingForResponseDepartedUnits.Clear();
		}

		private static bool IsWishEntryActive(WishEntry wishEntry)
		{
			// A wish is active during the half-open span [StartTime, StartTime + Duration). With
			// start 100 and duration 50, it is active from 100 through 149 and failed from 150, so
			// it is never both at once; before 100 it is neither and just waits.
			return GameTime.ServerTime >= wishEntry.StartTime && GameTime.ServerTime < (wishEntry.StartTime + wishEntry.Duration);
		}

		private bool IsWishEntryFail(WishEntry wishEntry)
		{
			return GameTime.ServerTime >= (wishEntry.StartTime + wishEntry.Duration);
		}

		public List<WishEntry> GetActiveWishes()
		{
			return _allWishEntriesList.Where(IsWishEntryActive).ToList();
		}

		private List<WishEntry> GetFailedWishes()
		{
			List<WishEntry> failWishEntries = null;
			for (int i = 0; i < _allWishEntriesList.Count; i++)
			{
				WishEntry wishEntry = _allWishEntriesList[i];
				if (!IsWishEntryFail(wishEntry))
				{
					continue;
				}

				// Wishes of units waiting for deportation are never failed, so no fail is sent and
				// no fines are applied for them.
				if (_waitingForResponseDepartedUnits.Contains(wishEntry.UnitId))
				{
					continue;
				}

				if (failWishEntries == null)
				{
					failWishEntries = new List<WishEntry>();
				}

				failWishEntries.Add(wishEntry);

			}

			return failWishEntries ?? _emptyWishesList;
		}

		private List<WishEntry> GetNewWishes()
		{
			List<WishEntry> newWishEntries = null;
			for (int i = 0; i < _allWishEntriesList.Count; i++)
			{
				WishEntry wishEntry = _allWishEntriesList[i];
				if (_waitingForResponseDepartedUnits.Contains(wishEntry.UnitId))
				{
					continue;
				}

				if (_usedWishEntriesList.Contains(wishEntry))
				{
					continue;
				}

				if (!IsWishEntryActive(wishEntry))
				{
					continue;
				}
				if (newWishEntries == null)
				{
					newWishEntries = new List<WishEntry>();
				}

				newWishEntries.Add(wishEntry);
			}

			return newWishEntries ?? _emptyWishesList;
		}

		public void WishSuccess(WishEntry wishEntry)
		{
			Logger.LogFormat("Success wish (WishesManager): (currentTime: {0}, wishId={1}, unitId={2}, startTime={3}, duration={4}, endTime={5})", 
				GameTime.ServerTime,
				wishEntry.WishId,
				wishEntry.UnitId,
				wishEntry.StartTime,
				wishEntry.Duration,
				wishEntry.StartTime + wishEntry.Duration);

			WishCommands.SendSuccess(wishEntry.UnitId);
			// The success command is sent in any location, but rewards are given only when
			// Game.IsOurNormalLocation() holds. Fines for failed wishes follow the same rule.
			if (Game.IsOurNormalLocation())
			{
				RewardsManager.GiveWithoutCheck(wishEntry.RewardsList);
			}
			RemoveWishEntry(wishEntry);
		}

		public void UpdateGameTime()
		{
			if (!ServerConnector.Instance.IsOnline())
			{
				return;
			}

			// Failures are handled before new wishes. A wish that has already ended is not active,
			// so it is failed without ever being raised.
			ProcessFailedWishes();
			ProcessNewWishes();
		}


		private void ProcessFailedWishes()
		{
			IList<WishEntry> failedWishes = GetFailedWishes();
			for (int i = 0; i < failedWishes.Count; i++)
			{
				WishEntry failWish = failedWishes[i];
				Logger.LogFormat("Failed wish (WishesManager): (currentTime: {0}, wishId={1}, unitId={2}, startTime={3}, duration={4}, endTime={5})", 
					GameTime.ServerTime,
					failWish.WishId,
					failWish.UnitId,
					failWish.StartTime,
					failWish.Duration,
					failWish.StartTime + failWish.Duration);

				WishCommands.SendFail(failWish.UnitId, failWish.StartTime);
				if (Game.IsOurNormalLocation())
				{
					RewardsManager.GiveWithoutCheck(failWish.FinesList);
				}

				RemoveWishEntry(failWish);
			}
		}

		private void ProcessNewWishes()
		{
			List<WishEntry> newWishes = GetNewWishes();
			for (int i = 0; i < newWishes.Count; i++)
			{
				WishEntry newWish = newWishes[i];
				// The check is repeated for each wish because a WishAdded handler may call
				// PrepareDeportation during this loop. Any later wishes of that unit are then
				// skipped.
				if (_waitingForResponseDepartedUnits.Contains(newWish.UnitId))
				{
					continue;
				}

				_usedWishEntriesList.Add(newWish);
				WishAdded?.Invoke(newWish);
			}
		}
	}
}
