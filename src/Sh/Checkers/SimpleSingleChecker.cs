/*
 * Base for checkers whose Check returns InternalCheck's result directly.
 */
namespace Sh.Checkers
{
	public abstract class SimpleSingleChecker : BaseSingleChecker
	{
		public override bool Check()
		{
			return InternalCheck();
		}
	}
}
