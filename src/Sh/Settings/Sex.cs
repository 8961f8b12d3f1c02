/*
 * Two values, MALE at 1 and FEMALE at 2; the default value 0 is unnamed.
 */
namespace Sh.Settings
{
	public enum Sex
	{
		MALE = 1,
		FEMALE,
	}
}
