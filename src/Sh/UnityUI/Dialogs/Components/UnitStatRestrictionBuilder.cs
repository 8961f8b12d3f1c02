namespace Sh.UnityUI.Dialogs.Components
{
	using DataModels;
	using Units;
	using Rooms;
	using Settings;
	using Sh.DataModels;

	public class UnitStatRestrictionBuilder
	{

	}
}
