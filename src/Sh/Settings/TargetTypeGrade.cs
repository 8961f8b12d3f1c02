/*
 * Grades a selection as none, most or least; the default value 0 is NO_GRADE.
 */
namespace Sh.Settings
{
	public enum TargetTypeGrade
	{
		NO_GRADE,
		MOST,
		LEAST
	}
}
