/*
 * Chooses which click-activity component on a unit is active and makes only that one visible.
 */
using System.Collections.Generic;
using System.Linq;
using Sh.Units;

namespace Units
{
	public static class ClickActivityHolderHelper
	{
		public static IClickActivityHolder GetActiveActivityHolder(Unit unit)
		{
			// Holders are sorted by ascending priority number, so a lower value wins. The first
			// holder that reports an activity is returned, or null if none does.
			List<IClickActivityHolder> holders = unit.gameObject.GetComponents<IClickActivityHolder>()
				.OrderBy(x => (int) x.GetPriority())
				.ToList();
			foreach (IClickActivityHolder holder in holders)
			{
				if (holder.HasClickActivity())
				{
					return holder;
				}
			}

			return null;
		}

		public static void OnActivityHoldersChanged(Unit unit)
		{
			List<IClickActivityHolder> holders = unit.gameObject.GetComponents<IClickActivityHolder>().ToList();
			// Hiding every holder first means that at most one stays visible afterward.
			foreach (IClickActivityHolder holder in holders)
			{
				holder.SetVisible(false);
			}

			IClickActivityHolder activeHolder = GetActiveActivityHolder(unit);
			if (activeHolder != null)
			{
				activeHolder.SetVisible(true);
			}
		}
	}
}
