/*
 * Three reasons a tutorial stops, numbered 0 to 2 in declaration order.
 */
namespace Sh.Tutorial
{
	public enum StopTutorialReason
	{
		DestroyLocation,
		VeryImportantDialog,
		EndTutorial,
	}
}
