namespace Sh.Settings
{
	/// <summary>
	/// NO_TEAM is 0 and so is the default value of a field of this type.
	/// </summary>
	public enum TargetTypeTeam
	{
		NO_TEAM,
		ENEMY,
		TEAMMATES,
		ANY_TEAM
	}
}
