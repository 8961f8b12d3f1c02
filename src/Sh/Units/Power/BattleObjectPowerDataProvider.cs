/*
 * Fills the base power data fields from a BattleObject's inner Unit: its default items, the
 * equipment of each slot in slot order, and stats built with stat and gemstone data.
 */
using System.Linq;
using Sh.ServerInteraction;
using Sh.Settings;
using Sh.Units.Stats;

namespace Sh.Units.Power
{
	public class BattleObjectPowerDataProvider : PowerDataProvider
	{
		public BattleObjectPowerDataProvider (BattleObject unit, IBattleDataProvider dataProvider) : base (dataProvider)
		{
			_defaultItems = unit.Unit.DefaultItemsList;
			_equipments = unit.Unit.SlotsList.Select (item => item.Equipment).ToList ();
			_stats = UnitStats.CreateFromBattleUnit (unit.Unit, dataProvider.StatData, dataProvider.GemstonesData);
		}
	}
}
