namespace Sh.Checkers
{
	/// <summary>
	/// Once the player has accepted this checker's dialog, the owning case counts it as passed.
	/// </summary>
	public abstract class CachedSingleChecker : BaseSingleChecker
	{
		public override bool Check()
		{
			if (OwnerCheckerCase != null && OwnerCheckerCase.IsChecked(this))
			{
				return true;
			}

			return InternalCheck();
		}

		protected void AddThisToCache()
		{
			if (OwnerCheckerCase != null)
			{
				OwnerCheckerCase.SetChecked(this);
			}
		}
	}
}
