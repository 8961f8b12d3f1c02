namespace Welrevel.Units
{
	class UnitConstructAi : UnitIdlerAi
	{
	}
}
