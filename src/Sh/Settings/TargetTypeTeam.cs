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
		ANY_TEAM,

		// The same teams as the side relation of a trigger names them.
		OPPONENTS = ENEMY,
		ALLIES = TEAMMATES
	}
}
