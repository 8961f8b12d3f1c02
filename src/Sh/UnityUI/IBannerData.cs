/*
 * Banner content: the shop good, equipment and simple rewards, text ids, background sprite name
 * and old price.
 */
using System.Collections.Generic;
using Sh.Settings;

namespace Sh.UnityUI
{
	public interface IBannerData
	{
		IShopGoodEntity GetShopGood();

		IEnumerable<EquipmentTemplate> GetEquipmentRewards();

		IEnumerable<Reward> GetSimpleRewards();

		string GetDescriptionLid();

		string GetBackgroundSpriteName();

		string GetDiscountLid();

		ResourcesCollection GetOldPrice();
	}
}
