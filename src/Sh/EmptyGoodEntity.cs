using Sh.Data;

namespace Sh
{
	/// <summary>
	/// Stands for a settings good of an unknown type: never visible, never bought.
	/// </summary>
	public class EmptyGoodEntity : FakeShopGoodForSearchById
	{
		public static readonly EmptyGoodEntity Instance = new EmptyGoodEntity();
	}
}
