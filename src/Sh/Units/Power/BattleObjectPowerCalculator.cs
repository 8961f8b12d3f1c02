/*
 * Power calculator for a BattleObject: its override hands the base calculator a data provider
 * built from the wrapped object and the battle data.
 */
using Sh.ServerInteraction;

namespace Sh.Units.Power
{
	public class BattleObjectPowerCalculator : PowerCalculator
	{
		private readonly BattleObject _unit;

		public BattleObjectPowerCalculator (BattleObject unit, IBattleDataProvider provider) : base (provider)
		{
			_unit = unit;
		}

		protected override PowerDataProvider CreateDataProvider ()
		{
			return new BattleObjectPowerDataProvider (_unit, _battleDataProvider);
		}
	}
}
