/*
 * Gives UnitIdlerAi's idle walking and leisure animations a separate component type, unchanged.
 */
namespace Sh.Units
{
	/// <summary>
	/// GetComponent&lt;UnitIdlerAi&gt;() also finds this subclass, so its idle end point counts as
	/// taken for other units.
	/// </summary>
	class UnitConstructAi : UnitIdlerAi
	{
	}
}
