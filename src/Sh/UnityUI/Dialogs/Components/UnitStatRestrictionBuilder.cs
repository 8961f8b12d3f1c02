/*
 * Declares a public class that has no fields, properties or methods.
 */
namespace Sh.UnityUI.Dialogs.Components
{
	using Units;
	using Rooms;
	using Settings;

	public class UnitStatRestrictionBuilder
	{

	}
}
