namespace Sh
{
	/// <summary>
	/// Update order, within one kind of time-dependent behaviour, of the behaviours that name their
	/// id; numbers the literal ids of the others leave free.
	/// </summary>
	public enum TimeDependentId
	{
		PremiumState = 15,
		PresentController = 16,
		Portal = 17,
		PveActivityProgress = 18,
	}
}
