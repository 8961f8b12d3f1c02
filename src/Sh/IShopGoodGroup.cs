using System.Collections.Generic;

namespace Sh
{
	/// <summary>
	/// Several shop goods shown in the shop as one entry.
	/// </summary>
	public interface IShopGoodGroup
	{
		IList<IShopGoodEntity> GetShopGoods();
	}
}
